// Stand-in for SQL Server: TDS token encoding (ENVCHANGE, LOGINACK, COLMETADATA, ROW, DONE*, ERROR, RETURNVALUE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>Builds one response message's tokens in memory (results are materialised anyway).</summary>
    public sealed class TdsWriter
    {
        public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        public const ushort CmdSelect = 0xC1, CmdDml = 0xC3, CmdExec = 0xE0;
        /// <summary>LCID 0x0409, SQL_Latin1_General_CP1_CI_AS (sort id 52): code page 1252.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1), Base0001 = DateTime.MinValue;

        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        public TdsWriter() { w = new BinaryWriter(ms, Encoding.Unicode); }
        public byte[] ToArray() => ms.ToArray();
        public void Clear() => ms.SetLength(0);

        public void Byte(byte b) => w.Write(b);
        public void UShort(int v) => w.Write((ushort)v);
        public void Int(int v) => w.Write(v);
        public void Long(long v) => w.Write(v);
        public void Raw(byte[] b) => w.Write(b);
        void Ucs2(string s) => w.Write(Encoding.Unicode.GetBytes(s));
        public void BVarChar(string s) { if (s.Length > 255) s = s.Substring(0, 255); Byte((byte)s.Length); Ucs2(s); }
        public void UsVarChar(string s) { if (s.Length > 65535) s = s.Substring(0, 65535); UShort(s.Length); Ucs2(s); }

        // ---- token envelopes ------------------------------------------------------------------

        /// <summary>ENVCHANGE with string values (1 database, 4 packet size...).</summary>
        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(type); BVarChar(newValue); BVarChar(oldValue);
        }

        /// <summary>ENVCHANGE with binary values (7 collation, 8/9/10 transaction descriptors).</summary>
        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
            Byte(type); Byte((byte)newValue.Length); Raw(newValue); Byte((byte)oldValue.Length); Raw(oldValue);
        }

        public void LoginAck()
        {
            const string prog = "Microsoft SQL Server";
            Byte(0xAD); UShort(1 + 4 + 1 + prog.Length * 2 + 4);
            Byte(1); Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });   // TDS 7.4, big-endian
            BVarChar(prog); Raw(new byte[] { 13, 0, 0x0F, 0xA1 });  // 13.0.4001
        }

        public void DoneToken(byte token, ushort status, ushort curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void Error(ErrorResult e)
        {
            string msg = e.Message ?? "", proc = e.Procedure ?? "";
            if (msg.Length > 65535) msg = msg.Substring(0, 65535);
            if (proc.Length > 255) proc = proc.Substring(0, 255);
            const string server = "standin";
            Byte(0xAA); UShort(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + proc.Length * 2 + 4);
            Int(e.Number); Byte(e.State); Byte(e.Severity); UsVarChar(msg); BVarChar(server); BVarChar(proc); Int(e.Line);
        }

        public void ReturnStatus(int v) { Byte(0x79); Int(v); }

        public void ColMetadata(List<ColumnInfo> cols)
        {
            Byte(0x81); UShort(cols.Count);
            foreach (var c in cols)
            {
                Int(0);                                   // UserType
                UShort(0x0001);                           // nullable
                TypeInfo(c);
                BVarChar(c.Name ?? "");
            }
        }

        public void Row(List<ColumnInfo> cols, object?[] row)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i], i < row.Length ? row[i] : null);
        }

        public void ReturnValue(int ordinal, RpcParam p, object? value)
        {
            Byte(0xAC); UShort(ordinal); BVarChar(p.Name); Byte(0x01);
            Int(0); UShort(0x0001);
            TypeInfo(p.Type); Value(p.Type, value);
        }

        // ---- TYPE_INFO and values ---------------------------------------------------------------

        static bool IsPlp(ColumnInfo c) => c.Type == SqlType.NVarChar ? (c.MaxLength <= 0 || c.MaxLength > 4000) : (c.MaxLength <= 0 || c.MaxLength > 8000);

        static int IntSize(SqlType t) => t switch { SqlType.BigInt => 8, SqlType.SmallInt => 2, SqlType.TinyInt => 1, _ => 4 };

        void TypeInfo(ColumnInfo c)
        {
            switch (c.Type)
            {
                case SqlType.Int: case SqlType.BigInt: case SqlType.SmallInt: case SqlType.TinyInt:
                    Byte(0x26); Byte((byte)IntSize(c.Type)); break;
                case SqlType.Bit: Byte(0x68); Byte(1); break;
                case SqlType.Decimal: Byte(0x6A); Byte(17); Byte(c.Precision == 0 ? (byte)38 : c.Precision); Byte(c.Scale); break;
                case SqlType.Float: Byte(0x6D); Byte(8); break;
                case SqlType.Real: Byte(0x6D); Byte(4); break;
                case SqlType.Money: Byte(0x6E); Byte(8); break;
                case SqlType.DateTime: Byte(0x6F); Byte(8); break;
                case SqlType.DateTime2: Byte(0x2A); Byte(7); break;
                case SqlType.Date: Byte(0x28); break;
                case SqlType.Time: Byte(0x29); Byte(7); break;
                case SqlType.DateTimeOffset: Byte(0x2B); Byte(7); break;
                case SqlType.NVarChar: Byte(0xE7); UShort(IsPlp(c) ? 0xFFFF : c.MaxLength * 2); Raw(Collation); break;
                case SqlType.VarBinary: Byte(0xA5); UShort(IsPlp(c) ? 0xFFFF : c.MaxLength); break;
                case SqlType.UniqueIdentifier: Byte(0x24); Byte(16); break;
                default: throw new NotSupportedException("type " + c.Type);
            }
        }

        void Value(ColumnInfo c, object? v)
        {
            if (v is DBNull) v = null;
            var inv = CultureInfo.InvariantCulture;
            switch (c.Type)
            {
                case SqlType.Int: case SqlType.BigInt: case SqlType.SmallInt: case SqlType.TinyInt:
                    if (v == null) { Byte(0); break; }
                    int n = IntSize(c.Type); Byte((byte)n);
                    if (n == 8) Long(Convert.ToInt64(v, inv));
                    else if (n == 4) Int(Convert.ToInt32(v, inv));
                    else if (n == 2) w.Write(Convert.ToInt16(v, inv));
                    else Byte(Convert.ToByte(v, inv));
                    break;
                case SqlType.Bit:
                    if (v == null) { Byte(0); break; }
                    Byte(1); Byte(Convert.ToBoolean(v, inv) ? (byte)1 : (byte)0); break;
                case SqlType.Decimal:
                    if (v == null) { Byte(0); break; }
                    Byte(17); DecimalValue(Convert.ToDecimal(v, inv), c.Scale); break;
                case SqlType.Float:
                    if (v == null) { Byte(0); break; }
                    Byte(8); w.Write(Convert.ToDouble(v, inv)); break;
                case SqlType.Real:
                    if (v == null) { Byte(0); break; }
                    Byte(4); w.Write(Convert.ToSingle(v, inv)); break;
                case SqlType.Money:
                    if (v == null) { Byte(0); break; }
                    long m = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m);
                    Byte(8); Int((int)(m >> 32)); Int((int)m); break;
                case SqlType.DateTime:
                    if (v == null) { Byte(0); break; }
                    {
                        var d = ToDateTime(v);
                        int days = (int)Math.Floor((d.Date - Base1900).TotalDays);
                        long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        Byte(8); Int(days); Int((int)(uint)ticks);
                    }
                    break;
                case SqlType.DateTime2:
                    if (v == null) { Byte(0); break; }
                    { var d = ToDateTime(v); Byte(8); Time5(d.TimeOfDay); Days3(d); }
                    break;
                case SqlType.Date:
                    if (v == null) { Byte(0); break; }
                    Byte(3); Days3(ToDateTime(v)); break;
                case SqlType.Time:
                    if (v == null) { Byte(0); break; }
                    Byte(5); Time5(v is TimeSpan ts ? ts : ToDateTime(v).TimeOfDay); break;
                case SqlType.DateTimeOffset:
                    if (v == null) { Byte(0); break; }
                    {
                        var o = v is DateTimeOffset dto ? dto : new DateTimeOffset(DateTime.SpecifyKind(ToDateTime(v), DateTimeKind.Utc));
                        var u = o.UtcDateTime;
                        Byte(10); Time5(u.TimeOfDay); Days3(u); w.Write((short)o.Offset.TotalMinutes);
                    }
                    break;
                case SqlType.NVarChar:
                    {
                        string? s = v == null ? null : v is string str ? str : v is Guid g ? g.ToString().ToUpperInvariant()
                            : v is byte[] bs ? Convert.ToHexString(bs) : Convert.ToString(v, inv);
                        byte[]? b = s == null ? null : Encoding.Unicode.GetBytes(s);
                        if (IsPlp(c)) Plp(b);
                        else if (b == null) UShort(0xFFFF);
                        else { UShort(b.Length); Raw(b); }
                    }
                    break;
                case SqlType.VarBinary:
                    {
                        byte[]? b = v == null ? null : v as byte[] ?? throw new InvalidCastException("varbinary value of type " + v.GetType().Name);
                        if (IsPlp(c)) Plp(b);
                        else if (b == null) UShort(0xFFFF);
                        else { UShort(b.Length); Raw(b); }
                    }
                    break;
                case SqlType.UniqueIdentifier:
                    if (v == null) { Byte(0); break; }
                    Byte(16); Raw(v is Guid gg ? gg.ToByteArray() : Guid.Parse(v.ToString()!).ToByteArray()); break;
                default: throw new NotSupportedException("type " + c.Type);
            }
        }

        static DateTime ToDateTime(object v) => v switch
        {
            DateTime d => d,
            DateTimeOffset o => o.DateTime,
            DateOnly d => d.ToDateTime(TimeOnly.MinValue),
            _ => Convert.ToDateTime(v, CultureInfo.InvariantCulture)
        };

        void Time5(TimeSpan t) { long x = t.Ticks; for (int i = 0; i < 5; i++) { Byte((byte)x); x >>= 8; } }
        void Days3(DateTime d) { int x = (int)(d.Date - Base0001).TotalDays; Byte((byte)x); Byte((byte)(x >> 8)); Byte((byte)(x >> 16)); }

        void Plp(byte[]? b)
        {
            if (b == null) { Long(-1); return; }
            Long(b.Length);
            if (b.Length > 0) { Int(b.Length); Raw(b); }
            Int(0);
        }

        /// <summary>Sign byte + 16-byte little-endian magnitude, rescaled to the column's scale.</summary>
        void DecimalValue(decimal d, byte scale)
        {
            int[] bits = decimal.GetBits(d);
            int s = (bits[3] >> 16) & 0xFF;
            var mag = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
            if (s < scale) mag *= BigInteger.Pow(10, scale - s);
            else if (s > scale)
            {
                var div = BigInteger.Pow(10, s - scale);
                var q = BigInteger.DivRem(mag, div, out var r);
                if (r * 2 >= div) q += 1;                 // round half away from zero
                mag = q;
            }
            Byte(d < 0 && !mag.IsZero ? (byte)0 : (byte)1);
            var m = mag.ToByteArray(isUnsigned: true, isBigEndian: false);
            var buf = new byte[16];
            Array.Copy(m, buf, Math.Min(m.Length, 16));
            Raw(buf);
        }
    }
}
