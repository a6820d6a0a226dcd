// SQL Server stand-in (not a part of the product): SQL Server types as the engine keeps them in SQLite, and the
// conversions between SQLite values (long, double, string, byte[]) and the CLR values of Contract.cs.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>A SQL Server type with its size, as declared in the schema or given to an expression.</summary>
    sealed class TypeDesc
    {
        /// <summary>
        /// Describes a SQL Server column or expression type and converts values between the CLR and
        /// the SQLite storage the engine uses. Parse and FromName turn a declared type into a
        /// TypeDesc, ToColumn fills in default sizes, and Rank and Higher pick the result type of a
        /// mixed expression. ToStorage maps CLR values to long, double, string or byte[], and
        /// FromStorage maps them back, turning any exception other than a SqlServerError into error
        /// 245. FromValues guesses a column type from its values alone.
        /// </summary>
        public SqlType Type;
        public int Length;
        public byte Precision;
        public byte Scale;

        public TypeDesc(SqlType type, int length = 0, byte precision = 0, byte scale = 0)
        {
            Type = type; Length = length; Precision = precision; Scale = scale;
        }

        public static readonly TypeDesc Int = new TypeDesc(SqlType.Int);
        public static readonly TypeDesc BigInt = new TypeDesc(SqlType.BigInt);
        public static readonly TypeDesc Bit = new TypeDesc(SqlType.Bit);
        public static readonly TypeDesc Float = new TypeDesc(SqlType.Float);
        public static readonly TypeDesc DateTime = new TypeDesc(SqlType.DateTime);
        public static readonly TypeDesc Guid = new TypeDesc(SqlType.UniqueIdentifier);
        public static readonly TypeDesc Identity = new TypeDesc(SqlType.Numeric, 0, 38, 0);
        public static TypeDesc NVarChar(int length) => new TypeDesc(SqlType.NVarChar, length);
        public static TypeDesc VarChar(int length) => new TypeDesc(SqlType.VarChar, length);

        public bool IsString => Type == SqlType.Char || Type == SqlType.VarChar || Type == SqlType.Text
            || Type == SqlType.NChar || Type == SqlType.NVarChar || Type == SqlType.NText;
        public bool IsUnicode => Type == SqlType.NChar || Type == SqlType.NVarChar || Type == SqlType.NText;
        public bool IsBinary => Type == SqlType.Binary || Type == SqlType.VarBinary || Type == SqlType.Image;
        public bool IsDecimal => Type == SqlType.Decimal || Type == SqlType.Numeric || Type == SqlType.Money || Type == SqlType.SmallMoney;
        public bool IsInteger => Type == SqlType.Bit || Type == SqlType.TinyInt || Type == SqlType.SmallInt || Type == SqlType.Int || Type == SqlType.BigInt;
        public bool IsNumber => IsInteger || IsDecimal || Type == SqlType.Float || Type == SqlType.Real;
        public bool IsDate => Type == SqlType.DateTime || Type == SqlType.SmallDateTime || Type == SqlType.Date || Type == SqlType.DateTime2;

        /// <summary>Rank in T-SQL's data type precedence (higher wins in an expression of mixed types).</summary>
        public int Rank
        {
            get
            {
                switch (Type)
                {
                    // All date and time types share one rank here, and Higher keeps the first
                    // operand on a tie. SQL Server instead ranks datetimeoffset, datetime2,
                    // datetime, smalldatetime, date and time in that order, from highest down.
                    case SqlType.DateTime2: case SqlType.DateTime: case SqlType.SmallDateTime: case SqlType.Date: case SqlType.Time: return 20;
                    case SqlType.Float: return 19;
                    case SqlType.Real: return 18;
                    case SqlType.Decimal: case SqlType.Numeric: return 17;
                    case SqlType.Money: return 16;
                    case SqlType.SmallMoney: return 15;
                    case SqlType.BigInt: return 14;
                    case SqlType.Int: return 13;
                    case SqlType.SmallInt: return 12;
                    case SqlType.TinyInt: return 11;
                    case SqlType.Bit: return 10;
                    case SqlType.UniqueIdentifier: return 8;
                    // These rank below uniqueidentifier here, unlike in SQL Server's type
                    // precedence, where ntext, text and image all stand above uniqueidentifier.
                    case SqlType.NText: case SqlType.Text: case SqlType.Image: return 7;
                    case SqlType.NVarChar: case SqlType.NChar: return 6;
                    case SqlType.VarChar: case SqlType.Char: return 5;
                    default: return 4;
                }
            }
        }

        public static TypeDesc Higher(TypeDesc a, TypeDesc b)
        {
            if (a == null) return b;
            if (b == null) return a;
            return b.Rank > a.Rank ? b : a;
        }

        public ColumnInfo ToColumn(string name, bool nullable = true, bool identity = false)
        {
            var c = new ColumnInfo { Name = name ?? "", Type = Type, Length = Length, Precision = Precision, Scale = Scale, Nullable = nullable, IsIdentity = identity };
            switch (Type)
            {
                case SqlType.Money: c.Precision = 19; c.Scale = 4; break;
                case SqlType.SmallMoney: c.Precision = 10; c.Scale = 4; break;
                case SqlType.Decimal: case SqlType.Numeric: if (c.Precision == 0) c.Precision = 18; break;
                case SqlType.Text: case SqlType.NText: case SqlType.Image: c.Length = -1; break;
                case SqlType.Char: case SqlType.VarChar: case SqlType.NChar: case SqlType.NVarChar: case SqlType.Binary: case SqlType.VarBinary:
                    if (c.Length == 0) c.Length = Type == SqlType.Char || Type == SqlType.NChar || Type == SqlType.Binary ? 1 : 4000;
                    break;
            }
            return c;
        }

        static readonly Regex DeclRx = new Regex(@"^\s*(?:\[?(?:dbo|sys)\]?\.)?\[?([a-z0-9_ ]+?)\]?\s*(?:\(\s*(max|-?\d+)\s*(?:,\s*(\d+)\s*)?\))?\s*$", RegexOptions.IgnoreCase);

        /// <summary>Parses a declared T-SQL type such as "nvarchar(50)", "decimal(18,2)", "varchar(max)"; null if unknown.</summary>
        public static TypeDesc Parse(string decl)
        {
            if (string.IsNullOrWhiteSpace(decl)) return null;
            var m = DeclRx.Match(decl);
            if (!m.Success) return null;
            string name = m.Groups[1].Value.Trim().ToLowerInvariant();
            int a = m.Groups[2].Success ? (m.Groups[2].Value.Equals("max", StringComparison.OrdinalIgnoreCase) ? -1 : Math.Max(-1, int.Parse(m.Groups[2].Value))) : 0;
            byte b = m.Groups[3].Success ? byte.Parse(m.Groups[3].Value) : (byte)0;
            return FromName(name, a, b, m.Groups[2].Success);
        }

        public static TypeDesc FromName(string name, int a, byte b, bool sized)
        {
            switch (name)
            {
                case "bit": return new TypeDesc(SqlType.Bit);
                case "tinyint": return new TypeDesc(SqlType.TinyInt);
                case "smallint": return new TypeDesc(SqlType.SmallInt);
                case "int": case "integer": return new TypeDesc(SqlType.Int);
                case "bigint": return new TypeDesc(SqlType.BigInt);
                case "decimal": case "dec": return new TypeDesc(SqlType.Decimal, 0, (byte)(sized ? a : 18), b);
                case "numeric": return new TypeDesc(SqlType.Numeric, 0, (byte)(sized ? a : 18), b);
                case "money": return new TypeDesc(SqlType.Money, 0, 19, 4);
                case "smallmoney": return new TypeDesc(SqlType.SmallMoney, 0, 10, 4);
                case "float": case "double precision": return new TypeDesc(SqlType.Float);
                case "real": return new TypeDesc(SqlType.Real);
                case "datetime": return new TypeDesc(SqlType.DateTime);
                case "smalldatetime": return new TypeDesc(SqlType.SmallDateTime);
                case "date": return new TypeDesc(SqlType.Date);
                case "time": return new TypeDesc(SqlType.Time);
                // datetimeoffset is kept as datetime2 here, and ToStorage writes only its local
                // date and time, so the offset is lost; SQL Server keeps datetimeoffset as its own
                // type with the offset.
                case "datetime2": case "datetimeoffset": return new TypeDesc(SqlType.DateTime2);
                case "char": case "character": return new TypeDesc(SqlType.Char, sized ? a : 1);
                case "varchar": return new TypeDesc(SqlType.VarChar, sized ? a : 1);
                case "text": return new TypeDesc(SqlType.Text, -1);
                case "nchar": return new TypeDesc(SqlType.NChar, sized ? a : 1);
                case "nvarchar": case "sysname": return new TypeDesc(SqlType.NVarChar, sized ? a : (name == "sysname" ? 128 : 1));
                // xml becomes ntext here, unlike SQL Server, where xml is a type of its own.
                case "ntext": case "xml": return new TypeDesc(SqlType.NText, -1);
                case "binary": return new TypeDesc(SqlType.Binary, sized ? a : 1);
                case "varbinary": case "timestamp": case "rowversion": return new TypeDesc(SqlType.VarBinary, sized ? a : (name == "varbinary" ? 1 : 8));
                case "image": return new TypeDesc(SqlType.Image, -1);
                case "uniqueidentifier": return new TypeDesc(SqlType.UniqueIdentifier);
                default: return null;
            }
        }

        /// <summary>The T-SQL type name (for DATA_TYPE in INFORMATION_SCHEMA and the like).</summary>
        public string Name => Type == SqlType.UniqueIdentifier ? "uniqueidentifier" : Type.ToString().ToLowerInvariant();

        // ---- values ----

        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm", "yyyy-MM-dd", "yyyyMMdd",
            "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyyMMdd HH:mm", "yyyyMMddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy/MM/dd HH:mm:ss.FFF",
            "yyyy/MM/dd", "MM/dd/yyyy HH:mm:ss.FFF", "MM/dd/yyyy HH:mm", "MM/dd/yyyy", "HH:mm:ss.FFFFFFF", "HH:mm"
        };

        public static bool TryDate(object v, out System.DateTime d)
        {
            d = default;
            switch (v)
            {
                case System.DateTime dt: d = dt; return true;
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) { d = new System.DateTime(1900, 1, 1); return true; } // as SQL Server reads ''
                    if (System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d))
                    {
                        if (d.Year == 1 && s.Length <= 16 && s.Contains(':') && !s.Contains('-')) d = new System.DateTime(1900, 1, 1) + d.TimeOfDay;
                        return true;
                    }
                    return System.DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
                case long l: d = new System.DateTime(1900, 1, 1).AddDays(l); return true;
                case double f: d = new System.DateTime(1900, 1, 1).AddDays(f); return true;
            }
            return false;
        }

        /// <summary>A CLR value (a parameter, a variable) as SQLite stores it.</summary>
        public static object ToStorage(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case DBNull _: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case byte x: return (long)x;
                case sbyte x: return (long)x;
                case short x: return (long)x;
                case ushort x: return (long)x;
                case int x: return (long)x;
                case uint x: return (long)x;
                case long x: return x;
                case ulong x: return (long)x;
                case decimal m:
                    if (m == decimal.Truncate(m) && m >= long.MinValue && m <= long.MaxValue) return (long)m;
                    return (double)m;
                case float f: return (double)f;
                case double f: return f;
                // Dates are cut to whole milliseconds here, whereas SQL Server's datetime rounds
                // to increments of .000, .003 or .007 seconds.
                case System.DateTime d: return d.ToString(DateFormat, CultureInfo.InvariantCulture);
                case DateTimeOffset o: return o.DateTime.ToString(DateFormat, CultureInfo.InvariantCulture);
                case TimeSpan t: return t.ToString(@"hh\:mm\:ss\.fffffff", CultureInfo.InvariantCulture);
                case Guid g: return g.ToString("D").ToUpperInvariant();
                case char ch: return ch.ToString();
                case string s: return s;
                case byte[] bytes: return bytes;
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        static SqlServerError ConvFail(object v, TypeDesc t) =>
            new SqlServerError(245, $"Conversion failed when converting the value '{v}' to data type {t.Name}.");

        /// <summary>A SQLite value read back as the CLR value of this SQL Server type.</summary>
        public object FromStorage(object v)
        {
            if (v == null || v is DBNull) return null;
            try
            {
                switch (Type)
                {
                    case SqlType.Bit:
                        if (v is string bs)
                        {
                            if (bs.Trim().Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                            if (bs.Trim().Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
                        }
                        return ToDouble(v) != 0;
                    case SqlType.TinyInt: return checked((byte)ToLong(v));
                    case SqlType.SmallInt: return checked((short)ToLong(v));
                    case SqlType.Int: return checked((int)ToLong(v));
                    case SqlType.BigInt: return ToLong(v);
                    case SqlType.Decimal: case SqlType.Numeric: case SqlType.Money: case SqlType.SmallMoney:
                        {
                            decimal m = v is long l ? l : v is double d ? (decimal)d : decimal.Parse(Convert.ToString(v, CultureInfo.InvariantCulture).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                            int scale = ToColumn(null).Scale;
                            // Only the scale is applied here, so a value with more digits than the
                            // precision allows is returned unchanged; SQL Server raises an
                            // arithmetic overflow error instead.
                            return Math.Round(m, scale, MidpointRounding.AwayFromZero);
                        }
                    case SqlType.Float: return ToDouble(v);
                    case SqlType.Real: return (float)ToDouble(v);
                    case SqlType.DateTime: case SqlType.SmallDateTime: case SqlType.DateTime2:
                        if (TryDate(v, out var dt)) return dt;
                        throw ConvFail(v, this);
                    case SqlType.Date:
                        if (TryDate(v, out var dd)) return dd.Date;
                        throw ConvFail(v, this);
                    case SqlType.Time:
                        if (TryDate(v, out var tt)) return tt.TimeOfDay;
                        throw ConvFail(v, this);
                    case SqlType.UniqueIdentifier:
                        if (v is byte[] gb && gb.Length == 16) return new Guid(gb);
                        return System.Guid.Parse(Convert.ToString(v, CultureInfo.InvariantCulture).Trim());
                    case SqlType.Binary: case SqlType.VarBinary: case SqlType.Image:
                        if (v is byte[] bb) return bb;
                        // Text always becomes UTF-8 bytes here, whereas SQL Server gives UTF-16
                        // bytes for nvarchar and code-page bytes for varchar.
                        if (v is string str) return Encoding.UTF8.GetBytes(str);
                        if (v is long bl) { var x = BitConverter.GetBytes((int)bl); Array.Reverse(x); return x; }
                        throw ConvFail(v, this);
                    case SqlType.Char: case SqlType.NChar: return Length > 0 ? ToText(v).PadRight(Length) : ToText(v);
                    default:
                        return ToText(v);
                }
            }
            catch (SqlServerError) { throw; }
            catch (Exception) { throw ConvFail(v, this); }
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case DBNull _: return null;
                case string s: return s;
                case double d: return d.ToString("0.###############", CultureInfo.InvariantCulture);
                case byte[] b: return Encoding.UTF8.GetString(b);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        public static long ToLong(object v)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return checked((long)Math.Truncate(d));
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var r)) return r;
                    if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1;
                    if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0;
                    return checked((long)Math.Truncate(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)));
                default: return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            }
        }

        public static double ToDouble(object v)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return d;
                case string s: return s.Trim().Length == 0 ? 0 : double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                default: return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The type of a result column that has no declared or inferred type, from the values it holds.</summary>
        public static TypeDesc FromValues(System.Collections.Generic.List<object[]> rows, int i)
        {
            TypeDesc t = null;
            int maxLen = 0;
            foreach (var r in rows)
            {
                var v = r[i];
                if (v is long l) { if (t == null || t.Type == SqlType.Int) t = l >= int.MinValue && l <= int.MaxValue ? Int : BigInt; }
                else if (v is double) { if (t == null || t.IsInteger) t = Float; }
                else if (v is string s) { t ??= NVarChar(0); maxLen = Math.Max(maxLen, s.Length); }
                else if (v is byte[] b) { t ??= new TypeDesc(SqlType.VarBinary); maxLen = Math.Max(maxLen, b.Length); }
            }
            if (t == null) return Int;
            if (t.IsString) return NVarChar(maxLen > 4000 ? -1 : 4000);
            if (t.IsBinary) return new TypeDesc(SqlType.VarBinary, maxLen > 8000 ? -1 : 8000);
            return t;
        }
    }
}
