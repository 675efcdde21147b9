// Stand-in for SQL Server: entry point. Listens on 127.0.0.1 and serves each TDS connection on its own thread.
// Usage: SqlServerStandIn [--port 14330] [--pg "Host=127.0.0.1;Port=5432;Username=...;Password=..."] [--init Database=script.sql]
// --init creates that database from the T-SQL script (batches split on GO) when it does not exist yet.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 14330;
            string pg = Environment.GetEnvironmentVariable("STANDIN_PG") ?? "Host=127.0.0.1;Username=standin;Password=standin";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--pg") pg = args[i + 1];
                else if (args[i] == "--init") { var parts = args[i + 1].Split('=', 2); Init(pg, parts[0], parts[1]); }
                else { Console.Error.WriteLine("unknown argument " + args[i]); return 2; }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var t = new Thread(() => new TdsConnection(client.GetStream(), () => new PgSession(pg)).Run()) { IsBackground = true };
                t.Start();
            }
        }

        static void Init(string pg, string database, string script)
        {
            using var session = new PgSession(pg);
            session.Open("master");
            var exists = session.ExecuteBatch("SELECT db_id(N'" + database.Replace("'", "''") + "')").OfType<RowsResult>().First().Rows[0][0] != null;
            if (exists) return;
            session.ExecuteBatch("CREATE DATABASE [" + database + "]").ToList();
            using var db = new PgSession(pg);
            db.Open(database);
            foreach (var batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                foreach (var error in db.ExecuteBatch(batch).OfType<ErrorResult>())
                    Console.Error.WriteLine($"{script}: {error.Message}");
        }
    }
}
