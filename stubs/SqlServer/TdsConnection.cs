// Stand-in for SQL Server: one TDS 7.4 client connection (packets, PRELOGIN, LOGIN7, SQLBatch, RPC, TM_REQUEST).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsConnection
    {
        const byte PktBatch = 0x01, PktRpc = 0x03, PktReply = 0x04, PktAttention = 0x06, PktLogin7 = 0x10, PktTm = 0x0E, PktPrelogin = 0x12;

        readonly Stream stream;
        readonly Func<ISqlSession> newSession;
        ISqlSession? session;
        int packetSize = 4096;
        long descriptor;          // current transaction descriptor sent in ENVCHANGE 8 (0 = none)
        long nextDescriptor;

        public TdsConnection(Stream stream, Func<ISqlSession> newSession) { this.stream = stream; this.newSession = newSession; }

        /// <summary>Serves requests until the client closes the socket.</summary>
        public void Run()
        {
            try
            {
                while (ReadMessage(out byte type, out byte status, out byte[] payload))
                {
                    var w = new TdsWriter();
                    switch (type)
                    {
                        case PktPrelogin: WritePacket(PreloginReply(), PktReply); continue;
                        case PktLogin7: Login(payload, w); break;
                        case PktAttention: w.DoneToken(TdsWriter.Done, TdsWriter.DoneAttn, 0, 0); break;
                        default:
                            if (session == null) throw new IOException("request before LOGIN7");
                            Request(type, status, payload, w);
                            break;
                    }
                    WritePacket(w.ToArray(), PktReply);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("connection: " + e); }   // a broken message ends this connection only
            finally
            {
                try { session?.Dispose(); } catch (Exception e) { Console.Error.WriteLine("session dispose: " + e.Message); }
                stream.Dispose();
            }
        }

        // ---- packets ------------------------------------------------------------------------------

        /// <summary>Reads packets until EOM (status bit 0x01; 0x04 on non-final packets is ignored).</summary>
        bool ReadMessage(out byte type, out byte firstStatus, out byte[] payload)
        {
            type = 0; firstStatus = 0; payload = Array.Empty<byte>();
            var ms = new MemoryStream();
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExact(header, 8)) { if (first) return false; throw new EndOfStreamException(); }
                int len = header[2] << 8 | header[3];
                if (len < 8) throw new IOException("bad packet length");
                var body = new byte[len - 8];
                if (!ReadExact(body, body.Length)) throw new EndOfStreamException();
                if (first) { type = header[0]; firstStatus = header[1]; first = false; }
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            payload = ms.ToArray();
            return true;
        }

        bool ReadExact(byte[] buf, int n)
        {
            for (int got = 0; got < n;)
            {
                int r = stream.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void WritePacket(byte[] data, byte type)
        {
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                var pkt = new byte[n + 8];
                pkt[0] = type; pkt[1] = (byte)(last ? 0x01 : 0x00);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[6] = id++;
                Buffer.BlockCopy(data, off, pkt, 8, n);
                stream.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < data.Length);
            stream.Flush();
        }

        // ---- login ----------------------------------------------------------------------------------

        static byte[] PreloginReply() => new byte[] {
            0x00, 0x00, 0x1A, 0x00, 0x06,   // VERSION at 26, 6 bytes
            0x01, 0x00, 0x20, 0x00, 0x01,   // ENCRYPTION at 32
            0x02, 0x00, 0x21, 0x00, 0x01,   // INSTOPT at 33
            0x03, 0x00, 0x22, 0x00, 0x00,   // THREADID, empty
            0x04, 0x00, 0x22, 0x00, 0x01,   // MARS at 34
            0xFF,
            0x0D, 0x00, 0x0F, 0xA1, 0x00, 0x00,  // 13.0.4001
            0x02,                            // ENCRYPT_NOT_SUP: no TLS
            0x00,                            // instance ok
            0x00 };                          // MARS off

        void Login(byte[] p, TdsWriter w)
        {
            var r = new TdsReader(p);
            int requested = BitConverter.ToInt32(p, 8);
            string database = Field(r, 68);
            try
            {
                session ??= newSession();
                session.Open(database);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("login: " + e);
                w.Error(new ErrorResult { Number = 18456, Severity = 14, Message = "Login failed: " + e.Message });
                w.DoneToken(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
                return;
            }
            w.EnvChange(7, TdsWriter.Collation, Array.Empty<byte>());
            w.EnvChange(1, session.Database, "master");
            int size = requested < 512 || requested > 32767 ? 4096 : requested;
            w.EnvChange(4, size.ToString(), "4096");
            w.LoginAck();
            w.DoneToken(TdsWriter.Done, 0, 0, 0);
            packetSize = size;
        }

        static string Field(TdsReader r, int at)
        {
            r.Pos = at; int off = r.UShort(), len = r.UShort();
            r.Pos = off; return r.Ucs2(len);
        }

        // ---- requests ---------------------------------------------------------------------------------

        void Request(byte type, byte status, byte[] payload, TdsWriter w)
        {
            var s = session!;
            try
            {
                if ((status & 0x18) != 0) { descriptor = 0; s.Reset(); }   // RESETCONNECTION / RESETCONNECTIONSKIPTRAN
                var r = new TdsReader(payload);
                if (type == PktBatch || type == PktRpc || type == PktTm) r.AllHeaders();
                switch (type)
                {
                    case PktBatch:
                        WriteResults(w, Collect(() => s.ExecuteBatch(r.Rest())), rpc: false, last: true);
                        break;
                    case PktRpc:
                        {
                            var calls = r.RpcCalls();
                            for (int i = 0; i < calls.Count; i++)
                            {
                                var call = calls[i];
                                WriteResults(w, Collect(() => s.ExecuteRpc(call.ProcName, call.Params)), rpc: true, last: i == calls.Count - 1);
                            }
                            break;
                        }
                    case PktTm: Transaction(r, w); break;
                    default: throw new NotSupportedException($"TDS packet type 0x{type:X2} is not supported by the stand-in");
                }
            }
            catch (Exception e)
            {
                // a request that could not be decoded or encoded: the whole reply becomes one error
                Console.Error.WriteLine("request: " + e);
                w.Clear();
                w.Error(new ErrorResult { Message = e.Message });
                SyncTransaction(w);
                w.DoneToken(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
            }
        }

        /// <summary>Runs the session's lazy results; an exception ends them with an ErrorResult.</summary>
        static List<SqlResult> Collect(Func<IEnumerable<SqlResult>> run)
        {
            var list = new List<SqlResult>();
            try
            {
                foreach (var x in run()) list.Add(x);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("session: " + e.Message);
                list.Add(new ErrorResult { Message = e.Message });
            }
            return list;
        }

        /// <summary>
        /// Batch: every item ends with DONE (MORE between items). RPC: items end with DONEINPROC,
        /// then RETURNSTATUS/RETURNVALUE and a closing DONEPROC (no COUNT, so row counts add up exactly).
        /// </summary>
        void WriteResults(TdsWriter w, List<SqlResult> results, bool rpc, bool last)
        {
            byte itemDone = rpc ? TdsWriter.DoneInProc : TdsWriter.Done;
            var items = results.FindAll(x => !(x is ProcEndResult));
            var end = results.Find(x => x is ProcEndResult) as ProcEndResult;
            bool error = false, sync = last && SyncNeeded;
            bool separateEnd = rpc || items.Count == 0 || sync;   // otherwise the last item's DONE ends the reply
            for (int i = 0; i < items.Count; i++)
            {
                bool more = !last || separateEnd || i < items.Count - 1;
                ushort moreFlag = more ? TdsWriter.DoneMore : (ushort)0;
                switch (items[i])
                {
                    case RowsResult rows:
                        w.ColMetadata(rows.Columns);
                        foreach (var row in rows.Rows) w.Row(rows.Columns, row);
                        w.DoneToken(itemDone, (ushort)(TdsWriter.DoneCount | moreFlag), TdsWriter.CmdSelect, rows.Rows.Count);
                        break;
                    case CountResult count:
                        w.DoneToken(itemDone, (ushort)((count.HasCount ? TdsWriter.DoneCount : 0) | moreFlag), TdsWriter.CmdDml, count.HasCount ? count.RowCount : 0);
                        break;
                    case ErrorResult err:
                        error = true;
                        w.Error(err);
                        w.DoneToken(itemDone, (ushort)(TdsWriter.DoneError | moreFlag), 0, 0);
                        break;
                }
            }
            if (rpc && end != null)
            {
                w.ReturnStatus(end.ReturnStatus);
                int ordinal = 0;
                foreach (var (param, value) in end.Outputs) w.ReturnValue(++ordinal, param, value);
            }
            if (sync) SyncTransaction(w);
            if (separateEnd)
                w.DoneToken(rpc ? TdsWriter.DoneProc : TdsWriter.Done, (ushort)((error ? TdsWriter.DoneError : 0) | (last ? 0 : TdsWriter.DoneMore)),
                    rpc ? TdsWriter.CmdExec : (ushort)0, 0);
        }

        bool SyncNeeded => session != null && session.InTransaction != (descriptor != 0);

        /// <summary>Tells the client about transactions begun or ended by T-SQL text or by an error (ENVCHANGE 8/10).</summary>
        void SyncTransaction(TdsWriter w)
        {
            if (!SyncNeeded) return;
            if (descriptor == 0) { descriptor = ++nextDescriptor; w.EnvChange(8, BitConverter.GetBytes(descriptor), Array.Empty<byte>()); }
            else { w.EnvChange(10, Array.Empty<byte>(), BitConverter.GetBytes(descriptor)); descriptor = 0; }
        }

        /// <summary>TM_REQUEST: begin (5), commit (7), rollback (8); names carry a length byte counting bytes.</summary>
        void Transaction(TdsReader r, TdsWriter w)
        {
            var s = session!;
            ushort req = r.UShort();
            switch (req)
            {
                case 5:
                    r.Byte();                                   // isolation level
                    r.Bytes(r.Byte());                          // name
                    s.BeginTransaction();
                    descriptor = ++nextDescriptor;
                    w.EnvChange(8, BitConverter.GetBytes(descriptor), Array.Empty<byte>());
                    break;
                case 7: case 8:
                    {
                        int nameLen = r.Byte();
                        if (nameLen != 0) throw new NotSupportedException("savepoints are not supported by the stand-in");
                        if (req == 7) s.CommitTransaction(); else if (s.InTransaction) s.RollbackTransaction();   // already ended by an error: nothing to undo
                        var old = BitConverter.GetBytes(descriptor);
                        descriptor = 0;
                        w.EnvChange((byte)(req == 7 ? 9 : 10), Array.Empty<byte>(), old);
                        break;
                    }
                default: throw new NotSupportedException("TM_REQUEST type " + req + " is not supported by the stand-in");
            }
            w.DoneToken(TdsWriter.Done, 0, 0, 0);
        }
    }
}
