// Stand-in for the outside SMTP servers (smtp.gmail.com and the mailSettings host): a plain SMTP
// receiver on 127.0.0.1 that writes each message it gets to the pickup folder as <time>-<guid>.eml,
// like IIS's pickup directory: X-Sender and X-Receiver lines (envelope, so Bcc shows), then the
// message as sent. Nothing is relayed. No STARTTLS and no AUTH are offered.
// Usage: SmtpStandIn [--port 2525] [--dir <folder>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 2525;
            string dir = Path.Combine(Directory.GetCurrentDirectory(), "mail");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--dir") dir = Path.GetFullPath(args[i + 1]);
                else { Console.Error.WriteLine("unknown argument " + args[i]); return 2; }
            }
            Directory.CreateDirectory(dir);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SMTP stand-in listening on 127.0.0.1:{port}, writing to {dir}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, dir)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client, string dir)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    var latin1 = Encoding.Latin1; // bytes pass through unchanged
                    var reader = new StreamReader(stream, latin1);
                    var writer = new StreamWriter(stream, latin1) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 127.0.0.1 SMTP stand-in");
                    string? from = null;
                    var to = new List<string>();
                    string? line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                        if (verb == "EHLO") { writer.WriteLine("250-127.0.0.1"); writer.WriteLine("250 8BITMIME"); }
                        else if (verb == "HELO") writer.WriteLine("250 127.0.0.1");
                        else if (verb == "MAIL") { from = Address(line); to.Clear(); writer.WriteLine("250 OK"); }
                        else if (verb == "RCPT") { to.Add(Address(line)); writer.WriteLine("250 OK"); }
                        else if (verb == "DATA")
                        {
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            var message = new StringBuilder();
                            message.Append("X-Sender: ").Append(from).Append("\r\n");
                            foreach (var r in to) message.Append("X-Receiver: ").Append(r).Append("\r\n");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                            string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml";
                            string tmp = Path.Combine(dir, name + ".tmp");
                            File.WriteAllText(tmp, message.ToString(), latin1);
                            File.Move(tmp, Path.Combine(dir, name));
                            Console.WriteLine($"{name}: from {from} to {string.Join(", ", to)}");
                            writer.WriteLine("250 OK queued as " + name);
                        }
                        else if (verb == "RSET") { from = null; to.Clear(); writer.WriteLine("250 OK"); }
                        else if (verb == "NOOP") writer.WriteLine("250 OK");
                        else if (verb == "QUIT") { writer.WriteLine("221 Bye"); break; }
                        else writer.WriteLine("502 Command not implemented");
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>The address inside the angle brackets of MAIL FROM:&lt;…&gt; / RCPT TO:&lt;…&gt;.</summary>
        static string Address(string line)
        {
            int open = line.IndexOf('<'), close = line.LastIndexOf('>');
            return open >= 0 && close > open ? line.Substring(open + 1, close - open - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
        }
    }
}
