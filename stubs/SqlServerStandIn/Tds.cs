// SQL Server stand-in: the TDS 7.x wire format (packets, tokens, data types) as the program's SqlClient uses it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One client message: the payload of its packets up to the end-of-message flag.</summary>
    class TdsMessage
    {
        public byte Type;
        public byte Status;
        public byte[] Data;
        public const byte SqlBatch = 1, Rpc = 3, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        public bool ResetConnection { get { return (Status & 0x08) != 0; } }

        public static TdsMessage Read(Stream s, int firstByte = -1)
        {
            var body = new MemoryStream();
            var header = new byte[8];
            TdsMessage m = null;
            while (true)
            {
                if (firstByte >= 0)
                {
                    header[0] = (byte)firstByte; firstByte = -1;
                    if (!ReadFully(s, header, 7, 1)) return null;
                }
                else if (!ReadFully(s, header, 8)) return null;
                int len = (header[2] << 8) | header[3];
                var part = new byte[len - 8];
                if (!ReadFully(s, part, part.Length)) return null;
                if (m == null) m = new TdsMessage { Type = header[0], Status = header[1] };
                body.Write(part, 0, part.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            m.Data = body.ToArray();
            return m;
        }

        public static bool ReadFully(Stream s, byte[] buf, int count, int off = 0)
        {
            count += off;
            while (off < count)
            {
                int n = s.Read(buf, off, count - off);
                if (n <= 0) return false;
                off += n;
            }
            return true;
        }
    }

    /// <summary>Reads the little-endian fields of a client message.</summary>
    class TdsReader
    {
        public readonly byte[] Buf;
        public int Pos;
        public TdsReader(byte[] buf, int pos = 0) { Buf = buf; Pos = pos; }
        public bool AtEnd { get { return Pos >= Buf.Length; } }
        public byte Byte() { return Buf[Pos++]; }
        public ushort UShort() { var v = BitConverter.ToUInt16(Buf, Pos); Pos += 2; return v; }
        public short Short() { var v = BitConverter.ToInt16(Buf, Pos); Pos += 2; return v; }
        public int Int() { var v = BitConverter.ToInt32(Buf, Pos); Pos += 4; return v; }
        public uint UInt() { var v = BitConverter.ToUInt32(Buf, Pos); Pos += 4; return v; }
        public long Long() { var v = BitConverter.ToInt64(Buf, Pos); Pos += 8; return v; }
        public ulong ULong() { var v = BitConverter.ToUInt64(Buf, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(Buf, Pos, b, 0, n); Pos += n; return b; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(Buf, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() { return Unicode(Byte()); }
        public string USVarChar() { return Unicode(UShort()); }

        /// <summary>Skips the ALL_HEADERS block (TDS 7.2+) at the start of batch, RPC and TM requests.</summary>
        public void SkipAllHeaders()
        {
            int total = BitConverter.ToInt32(Buf, Pos);
            if (total >= 4 && total <= Buf.Length - Pos) Pos += total;
        }
    }

    /// <summary>A value type as TDS describes it: the type byte with its length, precision and scale.</summary>
    class TdsType
    {
        public byte Code;        // TDS type byte
        public int MaxLength;    // bytes; 0xFFFF = (max), sent as PLP
        public byte Precision, Scale;
        public byte[] Collation;
        public bool IsPlp { get { return MaxLength == 0xFFFF && (Code == NVarChar || Code == BigVarChar || Code == BigVarBin); } }

        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, Guid = 0x24,
            DecimalN = 0x6A, NumericN = 0x6C, NVarChar = 0xE7, NChar = 0xEF, BigVarChar = 0xA7, BigChar = 0xAF,
            BigVarBin = 0xA5, BigBinary = 0xAD, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B,
            Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, DateTim4 = 0x3A, Flt4 = 0x3B, Money = 0x3C,
            DateTime = 0x3D, Flt8 = 0x3E, Money4 = 0x7A, Int8 = 0x7F, Text = 0x23, NText = 0x63, Image = 0x22,
            Xml = 0xF1, Null = 0x1F, Variant = 0x62;

        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        public static TdsType Int(int size) { return new TdsType { Code = IntN, MaxLength = size }; }
        public static TdsType Bool() { return new TdsType { Code = BitN, MaxLength = 1 }; }
        public static TdsType Float(int size) { return new TdsType { Code = FltN, MaxLength = size }; }
        public static TdsType Decimal(byte p, byte s) { return new TdsType { Code = DecimalN, MaxLength = 17, Precision = p, Scale = s }; }
        public static TdsType String(int maxChars) { return new TdsType { Code = NVarChar, MaxLength = maxChars > 4000 || maxChars <= 0 ? 0xFFFF : maxChars * 2, Collation = DefaultCollation }; }
        public static TdsType Binary(int max) { return new TdsType { Code = BigVarBin, MaxLength = max > 8000 || max <= 0 ? 0xFFFF : max }; }
        public static TdsType Uuid() { return new TdsType { Code = Guid, MaxLength = 16 }; }
        public static TdsType DateTime2() { return new TdsType { Code = DateTime2N, Scale = 7 }; }
        public static TdsType DateOnly() { return new TdsType { Code = DateN }; }
        public static TdsType TimeOnly() { return new TdsType { Code = TimeN, Scale = 7 }; }

        /// <summary>Reads a TYPE_INFO as the client sends it in an RPC parameter.</summary>
        public static TdsType ReadInfo(TdsReader r)
        {
            var t = new TdsType { Code = r.Byte() };
            switch (t.Code)
            {
                case Int1: t.MaxLength = 1; break;
                case Bit: t.MaxLength = 1; break;
                case Int2: t.MaxLength = 2; break;
                case Int4: case DateTim4: case Flt4: case Money4: t.MaxLength = 4; break;
                case Int8: case DateTime: case Flt8: case Money: t.MaxLength = 8; break;
                case Null: break;
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid: t.MaxLength = r.Byte(); break;
                case DecimalN: case NumericN: case 0x37: case 0x3F: t.MaxLength = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
                case DateN: break;
                case TimeN: case DateTime2N: case DateTimeOffsetN: t.Scale = r.Byte(); break;
                case NVarChar: case NChar: case BigVarChar: case BigChar: t.MaxLength = r.UShort(); t.Collation = r.Bytes(5); break;
                case BigVarBin: case BigBinary: t.MaxLength = r.UShort(); break;
                case Text: case NText: t.MaxLength = r.Int(); t.Collation = r.Bytes(5); break;
                case Image: t.MaxLength = r.Int(); break;
                case Xml: if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.USVarChar(); } t.MaxLength = 0xFFFF; break;
                case Variant: t.MaxLength = r.Int(); break;
                // Any type code not listed throws NotSupportedException here, including
                // table-valued and CLR user-defined parameters, which SQL Server accepts in an RPC
                // request.
                default: throw new NotSupportedException("TDS type 0x" + t.Code.ToString("X2"));
            }
            return t;
        }

        public void WriteInfo(TdsWriter w)
        {
            w.Byte(Code);
            switch (Code)
            {
                case IntN: case BitN: case FltN: case Guid: case DateTimeN: w.Byte((byte)MaxLength); break;
                // Always announces a 17-byte decimal, whatever the precision; SQL Server announces
                // 5, 9, 13 or 17 bytes by precision (1-9, 10-19, 20-28, 29-38), and WriteDecimal
                // below matches this stub by always sending 17.
                case DecimalN: w.Byte(17); w.Byte(Precision); w.Byte(Scale); break;
                case NVarChar: w.UShort((ushort)MaxLength); w.Bytes(Collation ?? DefaultCollation); break;
                case BigVarBin: w.UShort((ushort)MaxLength); break;
                case DateN: break;
                case TimeN: case DateTime2N: w.Byte(Scale); break;
                default: throw new NotSupportedException("write type 0x" + Code.ToString("X2"));
            }
        }

        static readonly DateTime Day0 = new DateTime(1, 1, 1), Day1900 = new DateTime(1900, 1, 1);

        public void WriteValue(TdsWriter w, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (Code)
            {
                case IntN:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte((byte)MaxLength);
                    long l = Convert.ToInt64(v);
                    if (MaxLength == 1) w.Byte((byte)l);
                    else if (MaxLength == 2) w.Short((short)l);
                    else if (MaxLength == 4) w.Int((int)l);
                    else w.Long(l);
                    break;
                case BitN:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(1); w.Byte((byte)(Convert.ToBoolean(v) ? 1 : 0));
                    break;
                case FltN:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte((byte)MaxLength);
                    if (MaxLength == 4) w.Bytes(BitConverter.GetBytes(Convert.ToSingle(v)));
                    else w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                    break;
                case Guid:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(16); w.Bytes(v is System.Guid ? ((System.Guid)v).ToByteArray() : new System.Guid(v.ToString()).ToByteArray());
                    break;
                case DecimalN:
                    if (isNull) { w.Byte(0); break; }
                    WriteDecimal(w, Convert.ToDecimal(v));
                    break;
                case NVarChar:
                    {
                        string s = isNull ? null : AsString(v);
                        if (IsPlp) w.Plp(s == null ? null : Encoding.Unicode.GetBytes(s));
                        else if (s == null) w.UShort(0xFFFF);
                        else { var b = Encoding.Unicode.GetBytes(s); w.UShort((ushort)b.Length); w.Bytes(b); }
                        break;
                    }
                case BigVarBin:
                    {
                        var b = isNull ? null : (byte[])v;
                        if (IsPlp) w.Plp(b);
                        else if (b == null) w.UShort(0xFFFF);
                        else { w.UShort((ushort)b.Length); w.Bytes(b); }
                        break;
                    }
                case DateN:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(3); WriteDays(w, ToDateTime(v));
                    break;
                case TimeN:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(5); WriteTime(w, v is TimeSpan ? ((TimeSpan)v).Ticks : ToDateTime(v).TimeOfDay.Ticks);
                    break;
                case DateTime2N:
                    if (isNull) { w.Byte(0); break; }
                    {
                        var d = ToDateTime(v);
                        w.Byte(8); WriteTime(w, d.TimeOfDay.Ticks); WriteDays(w, d);
                    }
                    break;
                case DateTimeN:
                    if (isNull) { w.Byte(0); break; }
                    {
                        var d = ToDateTime(v);
                        w.Byte(8); w.Int((int)(d.Date - Day1900).TotalDays);
                        w.Int((int)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0)));
                    }
                    break;
            }
        }

        static DateTime ToDateTime(object v)
        {
            if (v is DateTime) return (DateTime)v;
            if (v is DateTimeOffset) return ((DateTimeOffset)v).LocalDateTime;
            return Convert.ToDateTime(v);
        }

        public static string AsString(object v)
        {
            if (v is string) return (string)v;
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff");
            if (v is IFormattable) return ((IFormattable)v).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            return v.ToString();
        }

        static void WriteDays(TdsWriter w, DateTime d)
        {
            int days = (int)(d.Date - Day0).TotalDays;
            w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16));
        }

        static void WriteTime(TdsWriter w, long ticks)
        {
            for (int i = 0; i < 5; i++) { w.Byte((byte)ticks); ticks >>= 8; }
        }

        void WriteDecimal(TdsWriter w, decimal d)
        {
            // scale the value to this column's scale, then send sign and the 128-bit magnitude
            d = Math.Round(d, Scale, MidpointRounding.AwayFromZero);
            int[] bits = decimal.GetBits(d);
            int scale = (bits[3] >> 16) & 0xFF;
            var mag = new System.Numerics.BigInteger(new decimal(bits[0], bits[1], bits[2], false, 0));
            for (int i = scale; i < Scale; i++) mag *= 10;
            w.Byte(17);
            w.Byte((byte)(d < 0 ? 0 : 1));
            var b = mag.ToByteArray();
            for (int i = 0; i < 16; i++) w.Byte(i < b.Length ? b[i] : (byte)0);
        }

        /// <summary>Reads a parameter value of this type from an RPC request.</summary>
        public object ReadValue(TdsReader r)
        {
            switch (Code)
            {
                case Null: return null;
                case Int1: return r.Byte();
                case Bit: return r.Byte() != 0;
                case Int2: return r.Short();
                case Int4: return r.Int();
                case Int8: return r.Long();
                case Flt4: return BitConverter.ToSingle(r.Bytes(4), 0);
                case Flt8: return BitConverter.ToDouble(r.Bytes(8), 0);
                case DateTime: return ReadDateTime(r, 8);
                case DateTim4: return ReadDateTime(r, 4);
                case Money: return ReadMoney(r, 8);
                case Money4: return ReadMoney(r, 4);
            }
            if (IsPlp || Code == Xml)
            {
                var b = r.ReadPlp();
                if (b == null) return null;
                return Code == BigVarBin ? (object)b : Decode(b);
            }
            switch (Code)
            {
                case NVarChar: case NChar: case BigVarChar: case BigChar: case BigVarBin: case BigBinary:
                    {
                        int len = r.UShort();
                        if (len == 0xFFFF) return null;
                        var b = r.Bytes(len);
                        return Code == BigVarBin || Code == BigBinary ? (object)b : Decode(b);
                    }
                case Text: case NText: case Image:
                    {
                        int len = r.Int();
                        if (len == -1) return null;
                        var b = r.Bytes(len);
                        return Code == Image ? (object)b : Decode(b);
                    }
            }
            int n = r.Byte();
            if (n == 0) return null;
            switch (Code)
            {
                case IntN:
                    if (n == 1) return r.Byte();
                    if (n == 2) return r.Short();
                    if (n == 4) return r.Int();
                    return r.Long();
                case BitN: return r.Byte() != 0;
                case FltN: return n == 4 ? (object)BitConverter.ToSingle(r.Bytes(4), 0) : BitConverter.ToDouble(r.Bytes(8), 0);
                case MoneyN: return ReadMoney(r, n);
                case DateTimeN: return ReadDateTime(r, n);
                case Guid: return new System.Guid(r.Bytes(16));
                case DecimalN: case NumericN:
                    {
                        bool positive = r.Byte() == 1;
                        var mag = new System.Numerics.BigInteger(Concat(r.Bytes(n - 1), new byte[] { 0 }));
                        decimal d = (decimal)mag;
                        for (int i = 0; i < Scale; i++) d /= 10;
                        return positive ? d : -d;
                    }
                case DateN: return Day0.AddDays(ReadInt(r, 3));
                case TimeN: return new TimeSpan(ReadTime(r, n));
                case DateTime2N:
                    {
                        long t = ReadTime(r, n - 3);
                        return Day0.AddDays(ReadInt(r, 3)).AddTicks(t);
                    }
                case DateTimeOffsetN:
                    {
                        long t = ReadTime(r, n - 5);
                        var utc = Day0.AddDays(ReadInt(r, 3)).AddTicks(t);
                        short off = r.Short();
                        return new DateTimeOffset(utc.AddMinutes(off), TimeSpan.FromMinutes(off));
                    }
            }
            throw new NotSupportedException("TDS value 0x" + Code.ToString("X2"));
        }

        string Decode(byte[] b)
        {
            if (Code == NVarChar || Code == NChar || Code == NText || Code == Xml) return Encoding.Unicode.GetString(b);
            // Single-byte text is decoded as code page 1252, and the 5 collation bytes read in
            // ReadInfo are ignored; SQL Server decodes with the code page of the column's or
            // parameter's collation.
            try { return Encoding.GetEncoding(1252).GetString(b); } catch { return Encoding.GetEncoding("iso-8859-1").GetString(b); }
        }

        long ReadTime(TdsReader r, int len)
        {
            long t = 0;
            for (int i = 0; i < len; i++) t |= (long)r.Byte() << (8 * i);
            for (int i = Scale; i < 7; i++) t *= 10;
            return t;
        }

        static int ReadInt(TdsReader r, int len)
        {
            int v = 0;
            for (int i = 0; i < len; i++) v |= r.Byte() << (8 * i);
            return v;
        }

        static object ReadDateTime(TdsReader r, int n)
        {
            if (n == 4) { int days = r.UShort(); int mins = r.UShort(); return Day1900.AddDays(days).AddMinutes(mins); }
            int d = r.Int(); uint t = r.UInt();
            return Day1900.AddDays(d).AddTicks((long)Math.Round(t * (TimeSpan.TicksPerSecond / 300.0)));
        }

        static object ReadMoney(TdsReader r, int n)
        {
            long v = n == 4 ? r.Int() : ((long)r.Int() << 32) | r.UInt();
            return v / 10000m;
        }

        static byte[] Concat(byte[] a, byte[] b) { var c = new byte[a.Length + b.Length]; a.CopyTo(c, 0); b.CopyTo(c, a.Length); return c; }
    }

    static class TdsReaderPlp
    {
        public static byte[] ReadPlp(this TdsReader r)
        {
            ulong total = r.ULong();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int len = r.Int();
                if (len == 0) break;
                ms.Write(r.Buf, r.Pos, len); r.Pos += len;
            }
            return ms.ToArray();
        }
    }

    /// <summary>Builds a server response (a sequence of tokens) and sends it as packets of the agreed size.</summary>
    class TdsWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        public void Byte(byte b) { ms.WriteByte(b); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void UShort(ushort v) { Bytes(BitConverter.GetBytes(v)); }
        public void Short(short v) { Bytes(BitConverter.GetBytes(v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { s = s ?? ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { s = s ?? ""; UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public long Length { get { return ms.Length; } }

        public void Plp(byte[] b)
        {
            if (b == null) { Long(-1); return; }
            Long(b.Length);
            if (b.Length > 0) { Int(b.Length); Bytes(b); }
            Int(0);
        }

        // ---- tokens ----
        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var body = new TdsWriter();
            body.Byte(type); body.BVarChar(newValue); body.BVarChar(oldValue);
            Byte(0xE3); UShort((ushort)body.Length); Bytes(body.ms.ToArray());
        }

        public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort((ushort)(3 + newValue.Length + oldValue.Length)); Byte(type);
            Byte((byte)newValue.Length); Bytes(newValue); Byte((byte)oldValue.Length); Bytes(oldValue);
        }

        public void Message(bool error, int number, byte state, byte severity, string text, string server, string proc, int line)
        {
            var body = new TdsWriter();
            body.Int(number); body.Byte(state); body.Byte(severity); body.USVarChar(text);
            body.BVarChar(server); body.BVarChar(proc); body.Int(line);
            Byte(error ? (byte)0xAA : (byte)0xAB); UShort((ushort)body.Length); Bytes(body.ms.ToArray());
        }

        public void LoginAck(uint tdsVersion, string progName, byte major, byte minor, ushort build)
        {
            var body = new TdsWriter();
            body.Byte(1);
            body.Byte((byte)(tdsVersion >> 24)); body.Byte((byte)(tdsVersion >> 16)); body.Byte((byte)(tdsVersion >> 8)); body.Byte((byte)tdsVersion);
            body.BVarChar(progName);
            body.Byte(major); body.Byte(minor); body.Byte((byte)(build >> 8)); body.Byte((byte)build);
            Byte(0xAD); UShort((ushort)body.Length); Bytes(body.ms.ToArray());
        }

        public const byte DoneToken = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        public const ushort DoneFinal = 0, DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void ColMetadata(IList<Column> cols)
        {
            Byte(0x81); UShort((ushort)cols.Count);
            foreach (var c in cols)
            {
                // Every column goes out with user type 0 and the nullable flag set, whatever its
                // data; SQL Server reports each column's real nullability.
                Int(0); UShort(0x0001 | 0x0008); // nullable, updateable unknown
                c.Type.WriteInfo(this);
                BVarChar(c.Name);
            }
        }

        public void Row(IList<Column> cols, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(this, values[i]);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }

        public void ReturnValue(ushort ordinal, string name, TdsType type, object value)
        {
            Byte(0xAC); UShort(ordinal); BVarChar(name); Byte(0x01); Int(0); UShort(0x0001);
            type.WriteInfo(this); type.WriteValue(this, value);
        }

        /// <summary>Sends the response as TDS packets (type 4, tabular result) and starts over.</summary>
        public void Flush(Stream s, int packetSize, byte type = 4)
        {
            var data = ms.ToArray();
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                var p = new byte[n + 8];
                p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                // Bytes 4-5 (SPID) and byte 7 (window) stay zero here; SQL Server puts the
                // session's process id in bytes 4-5 of each response packet.
                p[6] = id++;
                Array.Copy(data, off, p, 8, n);
                s.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
            s.Flush();
            ms.SetLength(0);
        }
    }

    class Column
    {
        public string Name;
        public TdsType Type;
    }
}
