// SQL Server stand-in (not a part of the product): SQL Server types on the TDS wire (column metadata, row values, RPC parameters).
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Turns SQL Server column types into TDS bytes for COLMETADATA and ROW tokens through
    /// TdsBuffer, and parses RPC parameters from TdsIn into SqlParam values. WriteColumn and
    /// WriteValue must agree on each column's form, so both go through Size and IsPlp: a length
    /// below zero or over 8000 bytes (4000 characters for nvarchar) is sent as MAX, and its values
    /// are written in chunked PLP form. Unlike SQL Server, which reports each column's own
    /// collation, this stub gives every character column the single collation held in Collation and
    /// encodes non-Unicode text with code page 1252.
    /// </summary>
    static class TdsTypes
    {
        /// <summary>SQL_Latin1_General_CP1_CI_AS: LCID 1033, case-, accent-width-insensitive flags, sort id 52 (code page 1252).</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public static readonly Encoding Ansi;
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static TdsTypes()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(1252);
        }

        static byte DecLen(byte p) => (byte)(p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17);
        static byte Prec(ColumnInfo c) => c.Precision == 0 ? (byte)38 : c.Precision;

        /// <summary>The length sent in the metadata of a sized type; -1 for MAX.</summary>
        static int Size(ColumnInfo c, int max)
        {
            if (c.Length < 0 || c.Length > max) return -1;
            return c.Length == 0 ? max : c.Length;
        }

        static bool IsPlp(ColumnInfo c) => c.Type switch
        {
            SqlType.VarChar or SqlType.VarBinary => Size(c, 8000) < 0,
            SqlType.NVarChar => Size(c, 4000) < 0,
            _ => false
        };

        /// <summary>One column of COLMETADATA: user type, flags, TYPE_INFO, (table name of text types), name.</summary>
        public static void WriteColumn(TdsBuffer w, ColumnInfo c)
        {
            w.I32(0);
            // Always flagged nullable: the types below are the nullable (length-prefixed) TDS types, and
            // SqlClient reads a column flagged NOT NULL as the fixed-length type, without the prefix.
            w.U16(1 | (c.IsIdentity ? 0x10 : 0) | 0x08);
            switch (c.Type)
            {
                case SqlType.Bit: w.B(0x68); w.B(1); break;
                case SqlType.TinyInt: w.B(0x26); w.B(1); break;
                case SqlType.SmallInt: w.B(0x26); w.B(2); break;
                case SqlType.Int: w.B(0x26); w.B(4); break;
                case SqlType.BigInt: w.B(0x26); w.B(8); break;
                case SqlType.Decimal:
                case SqlType.Numeric:
                    w.B(c.Type == SqlType.Decimal ? (byte)0x6A : (byte)0x6C); w.B(DecLen(Prec(c))); w.B(Prec(c)); w.B(c.Scale); break;
                case SqlType.Money: w.B(0x6E); w.B(8); break;
                case SqlType.SmallMoney: w.B(0x6E); w.B(4); break;
                case SqlType.Float: w.B(0x6D); w.B(8); break;
                case SqlType.Real: w.B(0x6D); w.B(4); break;
                case SqlType.DateTime: w.B(0x6F); w.B(8); break;
                case SqlType.SmallDateTime: w.B(0x6F); w.B(4); break;
                case SqlType.Date: w.B(0x28); break;
                // Time and datetime2 always announce scale 7 here, ignoring the column's Scale,
                // and WriteValue always sends five time bytes for them. SQL Server announces the
                // column's declared scale and sends three to five time bytes to match it.
                case SqlType.Time: w.B(0x29); w.B(7); break;
                case SqlType.DateTime2: w.B(0x2A); w.B(7); break;
                case SqlType.Char: w.B(0xAF); w.U16(Math.Max(1, Size(c, 8000) < 0 ? 8000 : Size(c, 8000))); w.Bytes(Collation); break;
                case SqlType.VarChar: w.B(0xA7); w.U16(Size(c, 8000) < 0 ? 0xFFFF : Size(c, 8000)); w.Bytes(Collation); break;
                case SqlType.NChar: w.B(0xEF); w.U16(2 * (Size(c, 4000) < 0 ? 4000 : Size(c, 4000))); w.Bytes(Collation); break;
                case SqlType.NVarChar: w.B(0xE7); w.U16(Size(c, 4000) < 0 ? 0xFFFF : 2 * Size(c, 4000)); w.Bytes(Collation); break;
                case SqlType.Binary: w.B(0xAD); w.U16(Size(c, 8000) < 0 ? 8000 : Size(c, 8000)); break;
                case SqlType.VarBinary: w.B(0xA5); w.U16(Size(c, 8000) < 0 ? 0xFFFF : Size(c, 8000)); break;
                case SqlType.Text:
                case SqlType.NText:
                case SqlType.Image:
                    w.B(c.Type == SqlType.Text ? (byte)0x23 : c.Type == SqlType.NText ? (byte)0x63 : (byte)0x22);
                    w.I32(c.Type == SqlType.NText ? 0x7FFFFFFE : 0x7FFFFFFF);
                    if (c.Type != SqlType.Image) w.Bytes(Collation);
                    // The table name of a text, ntext or image column is always the one-part name
                    // "t" in this stub, whereas SQL Server sends the real table name of the
                    // column.
                    w.B(1); w.UsVarchar("t");
                    break;
                case SqlType.UniqueIdentifier: w.B(0x24); w.B(16); break;
                default: throw new SqlServerError(50000, "type not supported: " + c.Type);
            }
            w.BVarchar(c.Name ?? "");
        }

        /// <summary>One value of a ROW in the form its column's metadata announced.</summary>
        public static void WriteValue(TdsBuffer w, ColumnInfo c, object v)
        {
            if (v is DBNull) v = null;
            switch (c.Type)
            {
                case SqlType.Bit:
                    if (v == null) { w.B(0); break; }
                    w.B(1); w.B(ToBool(v) ? (byte)1 : (byte)0); break;
                case SqlType.TinyInt:
                case SqlType.SmallInt:
                case SqlType.Int:
                case SqlType.BigInt:
                    {
                        if (v == null) { w.B(0); break; }
                        long n = ToLong(v);
                        if (c.Type == SqlType.TinyInt) { w.B(1); w.B((byte)n); }
                        else if (c.Type == SqlType.SmallInt) { w.B(2); w.U16((short)n); }
                        else if (c.Type == SqlType.Int) { w.B(4); w.I32((int)n); }
                        else { w.B(8); w.I64(n); }
                        break;
                    }
                case SqlType.Decimal:
                case SqlType.Numeric:
                    if (v == null) { w.B(0); break; }
                    WriteDecimal(w, ToDecimal(v), Prec(c), c.Scale); break;
                case SqlType.Money:
                case SqlType.SmallMoney:
                    {
                        if (v == null) { w.B(0); break; }
                        long m = (long)Math.Round(ToDecimal(v) * 10000m, MidpointRounding.AwayFromZero);
                        if (c.Type == SqlType.SmallMoney) { w.B(4); w.I32((int)m); }
                        else { w.B(8); w.I32((int)(m >> 32)); w.I32((int)m); }
                        break;
                    }
                case SqlType.Float:
                    if (v == null) { w.B(0); break; }
                    w.B(8); w.I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v is string s1 ? double.Parse(s1, Inv) : v, Inv))); break;
                case SqlType.Real:
                    if (v == null) { w.B(0); break; }
                    w.B(4); w.I32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v is string s2 ? float.Parse(s2, Inv) : v, Inv))); break;
                case SqlType.DateTime:
                    {
                        if (v == null) { w.B(0); break; }
                        var d = ToDateTime(v);
                        int days = (d.Date - Base1900).Days;
                        long t = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (t >= 300L * 86400) { days++; t = 0; }
                        w.B(8); w.I32(days); w.I32((int)t); break;
                    }
                case SqlType.SmallDateTime:
                    {
                        if (v == null) { w.B(0); break; }
                        var d = ToDateTime(v).AddSeconds(30);
                        w.B(4); w.U16((d.Date - Base1900).Days); w.U16(d.Hour * 60 + d.Minute); break;
                    }
                case SqlType.Date:
                    if (v == null) { w.B(0); break; }
                    w.B(3); Days(w, ToDateTime(v)); break;
                case SqlType.Time:
                    if (v == null) { w.B(0); break; }
                    w.B(5); Ticks(w, v is TimeSpan ts ? ts.Ticks : ToDateTime(v).TimeOfDay.Ticks); break;
                case SqlType.DateTime2:
                    {
                        if (v == null) { w.B(0); break; }
                        var d = ToDateTime(v);
                        w.B(8); Ticks(w, d.TimeOfDay.Ticks); Days(w, d); break;
                    }
                case SqlType.UniqueIdentifier:
                    if (v == null) { w.B(0); break; }
                    w.B(16); w.Bytes(ToGuid(v).ToByteArray()); break;
                case SqlType.Char:
                case SqlType.VarChar:
                case SqlType.NChar:
                case SqlType.NVarChar:
                case SqlType.Binary:
                case SqlType.VarBinary:
                    {
                        byte[] b = v == null ? null : ToBytes(c.Type, v);
                        if (IsPlp(c))
                        {
                            if (b == null) { w.I64(-1); break; }
                            w.I64(b.Length);
                            if (b.Length > 0) { w.I32(b.Length); w.Bytes(b); }
                            w.I32(0);
                        }
                        else if (b == null) w.U16(0xFFFF);
                        else { w.U16(b.Length); w.Bytes(b); }
                        break;
                    }
                case SqlType.Text:
                case SqlType.NText:
                case SqlType.Image:
                    {
                        if (v == null) { w.B(0); break; }
                        var b = ToBytes(c.Type == SqlType.Text ? SqlType.VarChar : c.Type == SqlType.NText ? SqlType.NVarChar : SqlType.VarBinary, v);
                        // The 16-byte text pointer and 8-byte timestamp are fixed zero bytes in
                        // this stub, where SQL Server sends a real text pointer and timestamp for
                        // the value.
                        w.B(16); w.Bytes(new byte[16]); w.Bytes(new byte[8]);
                        w.I32(b.Length); w.Bytes(b); break;
                    }
            }
        }

        static void Days(TdsBuffer w, DateTime d)
        {
            int days = (int)(d.Date.Ticks / TimeSpan.TicksPerDay);
            w.B((byte)days); w.B((byte)(days >> 8)); w.B((byte)(days >> 16));
        }

        static void Ticks(TdsBuffer w, long t) { w.I32((int)t); w.B((byte)(t >> 32)); }

        static void WriteDecimal(TdsBuffer w, decimal d, byte prec, byte scale)
        {
            int[] bits = decimal.GetBits(d);
            bool neg = bits[3] < 0;
            int sc = (bits[3] >> 16) & 0xFF;
            BigInteger m = (uint)bits[0] | (BigInteger)(uint)bits[1] << 32 | (BigInteger)(uint)bits[2] << 64;
            if (scale > sc) m *= BigInteger.Pow(10, scale - sc);
            else if (scale < sc) { var div = BigInteger.Pow(10, sc - scale); m = (m + div / 2) / div; }
            if (m >= BigInteger.Pow(10, prec)) throw new SqlServerError(8115, "Arithmetic overflow error converting numeric to data type numeric.");
            var mag = new byte[16];
            var mb = m.ToByteArray(true, false);
            Array.Copy(mb, mag, Math.Min(16, mb.Length));
            int len = DecLen(prec);
            w.B((byte)len); w.B(neg && !m.IsZero ? (byte)0 : (byte)1); w.Bytes(mag, len - 1);
        }

        static bool ToBool(object v) => v switch
        {
            bool b => b,
            string s => s.Trim() == "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase),
            _ => Convert.ToDecimal(v, Inv) != 0
        };

        static long ToLong(object v) => v switch
        {
            bool b => b ? 1 : 0,
            string s => (long)decimal.Parse(s.Trim(), NumberStyles.Float, Inv),
            double or float or decimal => (long)Math.Truncate(Convert.ToDecimal(v, Inv)),
            _ => Convert.ToInt64(v, Inv)
        };

        static decimal ToDecimal(object v) => v switch
        {
            bool b => b ? 1 : 0,
            string s => decimal.Parse(s.Trim(), NumberStyles.Float, Inv),
            double f => (decimal)f,
            _ => Convert.ToDecimal(v, Inv)
        };

        static DateTime ToDateTime(object v) => v switch
        {
            DateTime d => d,
            DateTimeOffset o => o.DateTime,
            string s => DateTime.Parse(s, Inv),
            _ => Base1900.AddDays(Convert.ToDouble(v, Inv))
        };

        static Guid ToGuid(object v) => v switch
        {
            Guid g => g,
            byte[] b => new Guid(b),
            _ => Guid.Parse(v.ToString())
        };

        static byte[] ToBytes(SqlType t, object v)
        {
            if (t == SqlType.Binary || t == SqlType.VarBinary)
                return v switch { byte[] b => b, Guid g => g.ToByteArray(), string s => Ansi.GetBytes(s), _ => BitConverter.GetBytes(ToLong(v)) };
            string str = v switch
            {
                string s => s,
                bool b => b ? "1" : "0",
                DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
                byte[] b => Ansi.GetString(b),
                IFormattable f => f.ToString(null, Inv),
                _ => v.ToString()
            };
            return t == SqlType.NChar || t == SqlType.NVarChar ? Encoding.Unicode.GetBytes(str) : Ansi.GetBytes(str);
        }

        /// <summary>Reads one RPC parameter: name, status, TYPE_INFO and value.</summary>
        public static SqlParam ReadParam(TdsIn r, out bool output)
        {
            var p = new SqlParam { Name = r.BVarchar() };
            output = (r.U8() & 1) != 0;
            byte t = r.U8();
            switch (t)
            {
                case 0x1F: p.Type = SqlType.Int; break;
                case 0x30: p.Type = SqlType.TinyInt; p.Value = r.U8(); break;
                case 0x32: p.Type = SqlType.Bit; p.Value = r.U8() != 0; break;
                case 0x34: p.Type = SqlType.SmallInt; p.Value = (short)r.U16(); break;
                case 0x38: p.Type = SqlType.Int; p.Value = r.I32(); break;
                case 0x7F: p.Type = SqlType.BigInt; p.Value = r.I64(); break;
                case 0x3B: p.Type = SqlType.Real; p.Value = BitConverter.Int32BitsToSingle(r.I32()); break;
                case 0x3E: p.Type = SqlType.Float; p.Value = BitConverter.Int64BitsToDouble(r.I64()); break;
                case 0x3A: p.Type = SqlType.SmallDateTime; p.Value = ReadDateTime(r, 4); break;
                case 0x3D: p.Type = SqlType.DateTime; p.Value = ReadDateTime(r, 8); break;
                case 0x7A: p.Type = SqlType.SmallMoney; p.Value = ReadMoney(r, 4); break;
                case 0x3C: p.Type = SqlType.Money; p.Value = ReadMoney(r, 8); break;
                case 0x26:
                    {
                        int max = r.U8(), len = r.U8();
                        p.Type = max == 1 ? SqlType.TinyInt : max == 2 ? SqlType.SmallInt : max == 4 ? SqlType.Int : SqlType.BigInt;
                        p.Value = len switch { 0 => null, 1 => r.U8(), 2 => (short)r.U16(), 4 => r.I32(), _ => (object)r.I64() };
                        break;
                    }
                case 0x68: { r.U8(); int len = r.U8(); p.Type = SqlType.Bit; p.Value = len == 0 ? null : r.U8() != 0; break; }
                case 0x6D:
                    {
                        int max = r.U8(), len = r.U8();
                        p.Type = max == 4 ? SqlType.Real : SqlType.Float;
                        p.Value = len == 0 ? null : len == 4 ? BitConverter.Int32BitsToSingle(r.I32()) : (object)BitConverter.Int64BitsToDouble(r.I64());
                        break;
                    }
                case 0x6E:
                    {
                        int max = r.U8(), len = r.U8();
                        p.Type = max == 4 ? SqlType.SmallMoney : SqlType.Money;
                        p.Value = len == 0 ? null : ReadMoney(r, len);
                        break;
                    }
                case 0x6F:
                    {
                        int max = r.U8(), len = r.U8();
                        p.Type = max == 4 ? SqlType.SmallDateTime : SqlType.DateTime;
                        p.Value = len == 0 ? null : ReadDateTime(r, len);
                        break;
                    }
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    {
                        r.U8(); p.Precision = r.U8(); p.Scale = r.U8();
                        p.Type = t == 0x37 || t == 0x6A ? SqlType.Decimal : SqlType.Numeric;
                        int len = r.U8();
                        if (len > 0)
                        {
                            bool pos = r.U8() == 1;
                            var mag = new BigInteger(r.Bytes(len - 1), true, false);
                            p.Value = (pos ? 1 : -1) * (decimal)mag / Pow10(p.Scale);
                        }
                        break;
                    }
                case 0x24: { r.U8(); int len = r.U8(); p.Type = SqlType.UniqueIdentifier; p.Value = len == 0 ? null : new Guid(r.Bytes(16)); break; }
                case 0x28:
                    {
                        p.Type = SqlType.Date;
                        int len = r.U8();
                        if (len > 0) p.Value = ReadDate(r);
                        break;
                    }
                case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = r.U8(), len = r.U8();
                        p.Scale = (byte)scale;
                        p.Type = t == 0x29 ? SqlType.Time : SqlType.DateTime2;
                        if (len == 0) break;
                        int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        var tb = r.Bytes(tl);
                        long units = 0;
                        for (int i = tl - 1; i >= 0; i--) units = units << 8 | tb[i];
                        long ticks = units * (long)Math.Pow(10, 7 - scale);
                        if (t == 0x29) { p.Value = new TimeSpan(ticks); break; }
                        var d = ReadDate(r).AddTicks(ticks);
                        // A datetimeoffset parameter is shifted by its offset and then stored as a
                        // datetime2 without the offset, whereas SQL Server keeps it as a
                        // datetimeoffset that holds its offset.
                        if (t == 0x2B) d = d.AddMinutes((short)r.U16());
                        p.Value = d;
                        break;
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    {
                        int max = r.U16();
                        bool chars = t != 0xA5 && t != 0xAD, wide = t == 0xE7 || t == 0xEF;
                        // The collation that comes with a character parameter is read and dropped,
                        // so non-Unicode text is always decoded as code page 1252. SQL Server
                        // decodes it by the collation the parameter carries.
                        if (chars) r.Bytes(5);
                        p.Type = t switch
                        {
                            0xA7 => SqlType.VarChar, 0xAF => SqlType.Char, 0xE7 => SqlType.NVarChar,
                            0xEF => SqlType.NChar, 0xA5 => SqlType.VarBinary, _ => SqlType.Binary
                        };
                        p.Length = max == 0xFFFF ? -1 : wide ? max / 2 : max;
                        byte[] b;
                        if (max == 0xFFFF) b = ReadPlp(r);
                        else { int len = r.U16(); b = len == 0xFFFF ? null : r.Bytes(len); }
                        p.Value = b == null ? null : !chars ? b : wide ? Encoding.Unicode.GetString(b) : (object)Ansi.GetString(b);
                        break;
                    }
                case 0x23: case 0x63: case 0x22:
                    {
                        r.I32();
                        if (t != 0x22) r.Bytes(5);
                        p.Type = t == 0x23 ? SqlType.Text : t == 0x63 ? SqlType.NText : SqlType.Image;
                        p.Length = -1;
                        int len = r.I32();
                        if (len == -1) break;
                        var b = r.Bytes(len);
                        p.Value = t == 0x22 ? b : t == 0x63 ? Encoding.Unicode.GetString(b) : (object)Ansi.GetString(b);
                        break;
                    }
                case 0xF1:
                    {
                        if (r.U8() == 1) { r.BVarchar(); r.BVarchar(); r.UsVarchar(); }
                        // An xml parameter becomes nvarchar(max) here, and any schema collection
                        // it names is read and ignored. SQL Server keeps it as xml and checks
                        // typed xml against that schema collection.
                        p.Type = SqlType.NVarChar; p.Length = -1;
                        var b = ReadPlp(r);
                        p.Value = b == null ? null : Encoding.Unicode.GetString(b);
                        break;
                    }
                default: throw new SqlServerError(8009, $"The parameter type 0x{t:X2} is not supported.");
            }
            return p;
        }

        static decimal Pow10(int n) { decimal d = 1; while (n-- > 0) d *= 10; return d; }

        static DateTime ReadDate(TdsIn r) => new DateTime((r.U8() | r.U8() << 8 | r.U8() << 16) * TimeSpan.TicksPerDay);

        static DateTime ReadDateTime(TdsIn r, int len)
        {
            if (len == 4) { int days = r.U16(), mins = r.U16(); return Base1900.AddDays(days).AddMinutes(mins); }
            int d = r.I32(), t = r.I32();
            return Base1900.AddDays(d).AddTicks((long)Math.Round(t * (double)TimeSpan.TicksPerSecond / 300 / 10000) * 10000);
        }

        static decimal ReadMoney(TdsIn r, int len)
        {
            if (len == 4) return r.I32() / 10000m;
            long hi = r.I32(), lo = (uint)r.I32();
            return (hi << 32 | lo) / 10000m;
        }

        static byte[] ReadPlp(TdsIn r)
        {
            long total = r.I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = r.I32()) != 0;) { var b = r.Bytes(n); ms.Write(b, 0, n); }
            return ms.ToArray();
        }
    }
}
