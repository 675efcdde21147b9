// Stand-in for SQL Server: reads request payloads (LOGIN7 strings, RPC calls and their TYPE_INFO/values).
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class RpcCall
    {
        public string ProcName = "";
        public List<RpcParam> Params = new List<RpcParam>();
    }

    /// <summary>Little-endian cursor over one request message's payload.</summary>
    public sealed class TdsReader
    {
        static readonly string[] ProcIds = { "", "sp_cursor", "sp_cursoropen", "sp_cursorprepare", "sp_cursorexecute",
            "sp_cursorprepexec", "sp_cursorunprepare", "sp_cursorfetch", "sp_cursoroption", "sp_cursorclose",
            "sp_executesql", "sp_prepare", "sp_execute", "sp_prepexec", "sp_prepexecrpc", "sp_unprepare" };
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        static readonly Encoding Ansi;
        static TdsReader()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(1252);   // the code page of the collation sent at login
        }

        readonly byte[] b;
        public int Pos;
        public TdsReader(byte[] payload, int pos = 0) { b = payload; Pos = pos; }
        public bool More => Pos < b.Length;

        public byte Byte() => b[Pos++];
        public ushort UShort() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
        public int Int() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
        public long Long() { var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
        public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }
        public string Rest() => Ucs2((b.Length - Pos) / 2);

        /// <summary>ALL_HEADERS (SQLBatch, RPC, TM_REQUEST): skipped.</summary>
        public void AllHeaders()
        {
            int start = Pos, total = Int();
            Pos = start + total;
        }

        /// <summary>One RPC request: one or more calls separated by the batch flag.</summary>
        public List<RpcCall> RpcCalls()
        {
            var calls = new List<RpcCall>();
            while (More)
            {
                var call = new RpcCall();
                ushort nameLen = UShort();
                if (nameLen == 0xFFFF) { int id = UShort(); call.ProcName = id < ProcIds.Length ? ProcIds[id] : "procid" + id; }
                else call.ProcName = Ucs2(nameLen);
                UShort();                                    // option flags
                calls.Add(call);
                while (More)
                {
                    byte next = b[Pos];
                    if (next == 0xFF || next == 0x80 || next == 0xFE) { Pos++; break; }   // batch / no-exec flag
                    call.Params.Add(Param());
                }
            }
            return calls;
        }

        RpcParam Param()
        {
            var p = new RpcParam();
            p.Name = Ucs2(Byte());
            p.IsOutput = (Byte() & 0x01) != 0;
            var c = p.Type;
            byte t = Byte();
            switch (t)
            {
                // fixed-length types (the client sends the nullable forms, these are here for completeness)
                case 0x30: c.Type = SqlType.TinyInt; p.Value = Byte(); break;
                case 0x32: c.Type = SqlType.Bit; p.Value = Byte() != 0; break;
                case 0x34: c.Type = SqlType.SmallInt; p.Value = (short)UShort(); break;
                case 0x38: c.Type = SqlType.Int; p.Value = Int(); break;
                case 0x7F: c.Type = SqlType.BigInt; p.Value = Long(); break;
                case 0x3B: c.Type = SqlType.Real; p.Value = BitConverter.Int32BitsToSingle(Int()); break;
                case 0x3E: c.Type = SqlType.Float; p.Value = BitConverter.Int64BitsToDouble(Long()); break;
                case 0x3C: c.Type = SqlType.Money; p.Value = Money(8); break;
                case 0x7A: c.Type = SqlType.Money; p.Value = Money(4); break;
                case 0x3D: c.Type = SqlType.DateTime; p.Value = DateTimeValue(8); break;
                case 0x3A: c.Type = SqlType.DateTime; p.Value = DateTimeValue(4); break;

                case 0x26:                                   // INTN
                    {
                        int max = Byte(); int len = Byte();
                        c.Type = max switch { 1 => SqlType.TinyInt, 2 => SqlType.SmallInt, 8 => SqlType.BigInt, _ => SqlType.Int };
                        p.Value = len switch { 0 => null, 1 => Byte(), 2 => (short)UShort(), 4 => Int(), _ => (object)Long() };
                        break;
                    }
                case 0x68: Byte(); c.Type = SqlType.Bit; p.Value = Byte() == 0 ? null : Byte() != 0; break;
                case 0x6A: case 0x6C:                        // DECIMALN / NUMERICN
                    {
                        Byte(); c.Type = SqlType.Decimal; c.Precision = Byte(); c.Scale = Byte();
                        int len = Byte();
                        if (len == 0) break;
                        bool positive = Byte() == 1;
                        var mag = new byte[16];
                        Buffer.BlockCopy(b, Pos, mag, 0, len - 1); Pos += len - 1;
                        var d = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), !positive, c.Scale);
                        if (BitConverter.ToInt32(mag, 12) != 0) throw new OverflowException("decimal parameter " + p.Name + " exceeds 28 digits");
                        p.Value = d;
                        break;
                    }
                case 0x6D:                                   // FLTN
                    {
                        int max = Byte(); int len = Byte();
                        c.Type = max == 4 ? SqlType.Real : SqlType.Float;
                        p.Value = len switch { 0 => null, 4 => BitConverter.Int32BitsToSingle(Int()), _ => (object)BitConverter.Int64BitsToDouble(Long()) };
                        break;
                    }
                case 0x6E: { Byte(); int len = Byte(); c.Type = SqlType.Money; p.Value = len == 0 ? null : Money(len); break; }
                case 0x6F: { Byte(); int len = Byte(); c.Type = SqlType.DateTime; p.Value = len == 0 ? null : DateTimeValue(len); break; }
                case 0x28: { c.Type = SqlType.Date; int len = Byte(); p.Value = len == 0 ? null : DateTime.MinValue.AddDays(Days3()); break; }
                case 0x29: { c.Type = SqlType.Time; c.Scale = Byte(); int len = Byte(); p.Value = len == 0 ? null : Time(len, c.Scale); break; }
                case 0x2A:                                   // DATETIME2N
                    {
                        c.Type = SqlType.DateTime2; c.Scale = Byte(); int len = Byte();
                        if (len == 0) break;
                        var time = Time(len - 3, c.Scale);
                        p.Value = DateTime.MinValue.AddDays(Days3()) + time;
                        break;
                    }
                case 0x2B:                                   // DATETIMEOFFSETN: UTC date/time + offset minutes
                    {
                        c.Type = SqlType.DateTimeOffset; c.Scale = Byte(); int len = Byte();
                        if (len == 0) break;
                        var time = Time(len - 5, c.Scale);
                        var utc = DateTime.MinValue.AddDays(Days3()) + time;
                        var off = TimeSpan.FromMinutes((short)UShort());
                        p.Value = new DateTimeOffset(utc + off, off);
                        break;
                    }
                case 0x24: { Byte(); c.Type = SqlType.UniqueIdentifier; int len = Byte(); p.Value = len == 0 ? null : new Guid(Bytes(16)); break; }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:  // NVARCHAR / NCHAR / VARCHAR / CHAR
                    {
                        bool unicode = t == 0xE7 || t == 0xEF;
                        int max = UShort(); Bytes(5);        // collation
                        c.Type = SqlType.NVarChar;
                        c.MaxLength = max == 0xFFFF ? -1 : unicode ? max / 2 : max;
                        byte[]? data;
                        if (max == 0xFFFF) data = Plp();
                        else { int len = UShort(); data = len == 0xFFFF ? null : Bytes(len); }
                        p.Value = data == null ? null : (unicode ? Encoding.Unicode : Ansi).GetString(data);
                        break;
                    }
                case 0x63: case 0x23:                        // NTEXT / TEXT: LONGLEN maxlen, collation, LONGLEN value
                    {
                        Int(); Bytes(5); c.Type = SqlType.NVarChar; c.MaxLength = -1;
                        int len = Int();
                        p.Value = len == -1 ? null : (t == 0x63 ? Encoding.Unicode : Ansi).GetString(Bytes(len));
                        break;
                    }
                case 0x22:                                   // IMAGE
                    { Int(); c.Type = SqlType.VarBinary; c.MaxLength = -1; int len = Int(); p.Value = len == -1 ? null : Bytes(len); break; }
                case 0xA5: case 0xAD:                        // VARBINARY / BINARY
                    {
                        int max = UShort(); c.Type = SqlType.VarBinary; c.MaxLength = max == 0xFFFF ? -1 : max;
                        if (max == 0xFFFF) p.Value = Plp();
                        else { int len = UShort(); p.Value = len == 0xFFFF ? null : Bytes(len); }
                        break;
                    }
                default: throw new NotSupportedException($"parameter {p.Name}: TDS type 0x{t:X2} is not supported by the stand-in");
            }
            return p;
        }

        byte[]? Plp()
        {
            ulong total = (ulong)Long();
            if (total == ulong.MaxValue) return null;
            var ms = new System.IO.MemoryStream();
            for (int n; (n = Int()) != 0;) ms.Write(Bytes(n), 0, n);
            return ms.ToArray();
        }

        decimal Money(int len) => len == 4 ? Int() / 10000m : (((long)Int() << 32) | (uint)Int()) / 10000m;

        DateTime DateTimeValue(int len)
        {
            if (len == 4) { int days = UShort(), mins = UShort(); return Base1900.AddDays(days).AddMinutes(mins); }
            int d = Int(); uint ticks = (uint)Int();
            return Base1900.AddDays(d).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0)));
        }

        int Days3() { int v = b[Pos] | b[Pos + 1] << 8 | b[Pos + 2] << 16; Pos += 3; return v; }

        TimeSpan Time(int len, int scale)
        {
            long v = 0;
            for (int i = 0; i < len; i++) v |= (long)b[Pos + i] << (8 * i);
            Pos += len;
            for (int i = scale; i < 7; i++) v *= 10;
            return TimeSpan.FromTicks(v);
        }
    }
}
