// SQL Server stand-in (not a part of the product): the T-SQL functions, comparison rules and catalog views the
// engine adds to each SQLite connection.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class EngineFunctions
    {
        static readonly CompareInfo Ci = CultureInfo.InvariantCulture.CompareInfo;

        /// <summary>SQL Server's default collation: no case, trailing spaces ignored.</summary>
        public static int Compare(string a, string b) =>
            Ci.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth);

        static object N(object v) => v ?? DBNull.Value;
        static bool IsNull(object v) => v == null || v is DBNull;

        public static void Register(SqliteConnection c, string database)
        {
            // Every text comparison (=, IN, DISTINCT, GROUP BY, ORDER BY, unique keys) goes through the default collation.
            c.CreateCollation("BINARY", Compare);
            c.CreateCollation("NOCASE", Compare);
            c.CreateCollation("TSQL", Compare);
            c.CreateFunction("like", (string p, string v) => Like(p, v, null));
            c.CreateFunction("like", (string p, string v, string e) => Like(p, v, e));
            c.CreateFunction("replace", (string s, string f, string r) =>
                s == null || f == null || r == null ? null : f.Length == 0 ? s : Regex.Replace(s, Regex.Escape(f), r.Replace("$", "$$"), RegexOptions.IgnoreCase), true);
            c.CreateFunction("tplus", (object a, object b) => Plus(a, b), true);
            c.CreateFunction("tstr", (object v, long src, long scale, long style, long len) => N(ToStr(v, (SqlType)src, (int)scale, (int)style, (int)len)), true);
            c.CreateFunction("tdt", (object v) => N(Dt(v, TypeDesc.DateFormat)), true);
            c.CreateFunction("tdate", (object v) => N(Dt(v, "yyyy-MM-dd")), true);
            c.CreateFunction("ttime", (object v) => IsNull(v) ? DBNull.Value : (object)(TypeDesc.TryDate(v, out var d) ? d.ToString("HH:mm:ss.fffffff", CultureInfo.InvariantCulture) : throw Fail(v, "time")), true);
            c.CreateFunction("tguid", (object v) => IsNull(v) ? DBNull.Value : (object)(v is byte[] b && b.Length == 16 ? new Guid(b) : Guid.TryParse(TypeDesc.ToText(v).Trim(), out var g) ? g : throw Fail(v, "uniqueidentifier")).ToString("D").ToUpperInvariant(), true);
            c.CreateFunction("tbit", (object v) => IsNull(v) ? DBNull.Value : (object)(v is string s && s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L
                : v is string t && t.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : TypeDesc.ToDouble(v) != 0 ? 1L : 0L), true);
            c.CreateFunction("tbin", (object v, long unicode) => IsNull(v) ? DBNull.Value : v is byte[] ? v
                : v is string s ? (unicode != 0 ? Encoding.Unicode.GetBytes(s) : Encoding.UTF8.GetBytes(s)) : new TypeDesc(SqlType.VarBinary).FromStorage(v), true);
            c.CreateFunction("tnum", (object v) => IsNull(v) ? DBNull.Value : v is string s ? (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) ? l
                : s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L : (object)Num(s)) : v, true);
            c.CreateFunction("getdate", () => DateTime.Now.ToString(TypeDesc.DateFormat, CultureInfo.InvariantCulture));
            c.CreateFunction("getutcdate", () => DateTime.UtcNow.ToString(TypeDesc.DateFormat, CultureInfo.InvariantCulture));
            c.CreateFunction("dateadd", (string part, object n, object d) => IsNull(n) || IsNull(d) ? DBNull.Value : (object)DateAdd(part, TypeDesc.ToDouble(n), Date(d)).ToString(TypeDesc.DateFormat, CultureInfo.InvariantCulture), true);
            c.CreateFunction("datediff", (string part, object a, object b) => IsNull(a) || IsNull(b) ? DBNull.Value : (object)DateDiff(part, Date(a), Date(b)), true);
            c.CreateFunction("datepart", (string part, object d) => IsNull(d) ? DBNull.Value : (object)DatePart(part, Date(d)), true);
            c.CreateFunction("isnumeric", (object v) => IsNull(v) ? 0L : v is long || v is double ? 1L
                : double.TryParse(TypeDesc.ToText(v).Trim(), NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol, CultureInfo.InvariantCulture, out _) && TypeDesc.ToText(v).Trim().Length > 0 ? 1L : 0L, true);
            c.CreateFunction("charindex", (string f, string s) => f == null || s == null ? (object)DBNull.Value : (long)(Ci.IndexOf(s, f, CompareOptions.IgnoreCase) + 1), true);
            c.CreateFunction("charindex", (string f, string s, long start) => f == null || s == null ? (object)DBNull.Value
                : (long)(start > s.Length ? 0 : Ci.IndexOf(s, f, (int)Math.Max(0, start - 1), CompareOptions.IgnoreCase) + 1), true);
            c.CreateFunction("len", (object v) => IsNull(v) ? DBNull.Value : (object)(long)TypeDesc.ToText(v).TrimEnd(' ').Length, true);
            c.CreateFunction("left", (string s, long n) => s == null ? null : s.Substring(0, (int)Math.Max(0, Math.Min(n, s.Length))), true);
            c.CreateFunction("right", (string s, long n) => s == null ? null : s.Substring(s.Length - (int)Math.Max(0, Math.Min(n, s.Length))), true);
            c.CreateFunction("replicate", (string s, long n) => s == null || n < 0 ? null : string.Concat(Enumerable.Repeat(s, (int)n)), true);
            c.CreateFunction("space", (long n) => new string(' ', (int)Math.Max(0, n)), true);
            c.CreateFunction("reverse", (string s) => s == null ? null : new string(s.Reverse().ToArray()), true);
            c.CreateFunction("ceiling", (object v) => IsNull(v) ? DBNull.Value : v is long ? v : (object)Math.Ceiling(TypeDesc.ToDouble(v)), true);
            c.CreateFunction("floor", (object v) => IsNull(v) ? DBNull.Value : v is long ? v : (object)Math.Floor(TypeDesc.ToDouble(v)), true);
            // The result here is always a double. SQL Server's POWER returns the type of its first
            // argument, so POWER(2, 3) gives the int 8 there but 8.0 here.
            c.CreateFunction("power", (object a, object b) => IsNull(a) || IsNull(b) ? DBNull.Value : (object)Math.Pow(TypeDesc.ToDouble(a), TypeDesc.ToDouble(b)), true);
            c.CreateFunction("ttrunc", (object v, long n) => IsNull(v) ? DBNull.Value : (object)(Math.Truncate(TypeDesc.ToDouble(v) * Math.Pow(10, n)) / Math.Pow(10, n)), true);
            c.CreateFunction("concat", args => string.Concat(args.Select(a => IsNull(a) ? "" : a is double d ? d.ToString("0.###############", CultureInfo.InvariantCulture) : TypeDesc.ToText(a))), true);
            c.CreateFunction("newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant());
            c.CreateFunction("tobjname", (string n) => n == null ? null : n.Split('.').Last().Trim().TrimStart('[').TrimEnd(']'), true);
            c.CreateFunction("tobjid", (string n) => n == null ? (object)DBNull.Value : ObjectId(n), true);
            // Any non-null id gives 1 here, whatever the property name. SQL Server returns that
            // property's own value for the object, and NULL for a property it does not recognize.
            c.CreateFunction("objectproperty", (object id, string p) => IsNull(id) ? DBNull.Value : (object)1L, true);
            // This always gives NULL, for any assembly and property. SQL Server returns the
            // property's value when the assembly exists.
            c.CreateFunction("assemblyproperty", (object a, object p) => DBNull.Value, true);
            c.CreateFunction("db_name", () => database, true);
            // Answers come from fixed values rather than from a running server; an unlisted
            // property gives NULL, as in SQL Server. SQL Server reports its actual version,
            // edition, level, server name and collation.
            c.CreateFunction("serverproperty", (string p) => (p ?? "").ToLowerInvariant() switch
            {
                "engineedition" => 3L, "productversion" => "11.0.7001.0", "edition" => "Developer Edition", "productlevel" => "SP4",
                "servername" or "machinename" => "localhost", "collation" => "SQL_Latin1_General_CP1_CI_AS", _ => (object)DBNull.Value
            }, true);
            c.CreateFunction("ttype", (string decl, string what) => TypeProp(decl, what), true);
        }

        static SqlServerError Fail(object v, string type) =>
            new SqlServerError(241, $"Conversion failed when converting '{TypeDesc.ToText(v)}' to data type {type}.");

        static double Num(string s)
        {
            if (s.Trim().Length == 0) return 0;
            if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            throw new SqlServerError(245, $"Conversion failed when converting the varchar value '{s}' to data type int.");
        }

        /// <summary>
        /// Ids are a hash of the lowercased name, so the same name always maps to the same id, and
        /// a dropped and recreated object gets its old id back. SQL Server assigns object ids when
        /// objects are created, so they do not follow from the name.
        /// </summary>
        public static long ObjectId(string name)
        {
            uint h = 2166136261;
            foreach (char ch in name.ToLowerInvariant()) { h ^= ch; h *= 16777619; }
            return (h & 0x3fffffff) + 1000;
        }

        static object Plus(object a, object b)
        {
            if (IsNull(a) || IsNull(b)) return DBNull.Value;
            if (a is string sa && b is string sb) return sa + sb;
            if (a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
            object x = a is string s1 ? (long.TryParse(s1.Trim(), out var l1) ? l1 : (object)Num(s1)) : a;
            object y = b is string s2 ? (long.TryParse(s2.Trim(), out var l2) ? l2 : (object)Num(s2)) : b;
            if (x is long lx && y is long ly) return lx + ly;
            return TypeDesc.ToDouble(x) + TypeDesc.ToDouble(y);
        }

        static string Dt(object v, string format)
        {
            if (IsNull(v)) return null;
            if (TypeDesc.TryDate(v, out var d)) return d.ToString(format, CultureInfo.InvariantCulture);
            throw new SqlServerError(241, $"Conversion failed when converting date and/or time from character string.");
        }

        static DateTime Date(object v)
        {
            if (TypeDesc.TryDate(v, out var d)) return d;
            throw new SqlServerError(241, "Conversion failed when converting date and/or time from character string.");
        }

        static string Part(string p)
        {
            switch ((p ?? "").Trim().ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                // Only the names and abbreviations above are accepted. SQL Server also accepts
                // parts such as microsecond and nanosecond in DATEADD, DATEDIFF and DATEPART; here
                // they raise error 155.
                default: throw new SqlServerError(155, $"'{p}' is not a recognized datepart option.");
            }
        }

        static DateTime DateAdd(string part, double n, DateTime d)
        {
            int i = (int)Math.Truncate(n);
            switch (Part(part))
            {
                case "year": return d.AddYears(i);
                case "quarter": return d.AddMonths(3 * i);
                case "month": return d.AddMonths(i);
                case "dayofyear": case "day": case "weekday": return d.AddDays(i);
                case "week": return d.AddDays(7 * i);
                case "hour": return d.AddHours(i);
                case "minute": return d.AddMinutes(i);
                case "second": return d.AddSeconds(i);
                default: return d.AddMilliseconds(i);
            }
        }

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (Part(part))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
                case "week": return ((long)(b.Date - a.Date).TotalDays + (int)a.DayOfWeek - (int)b.DayOfWeek) / 7;
                case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours;
                case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes;
                case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds;
                default: return (long)(Trunc(b, TimeSpan.TicksPerMillisecond) - Trunc(a, TimeSpan.TicksPerMillisecond)).TotalMilliseconds;
            }
        }

        static DateTime Trunc(DateTime d, long ticks) => new DateTime(d.Ticks - d.Ticks % ticks);

        static long DatePart(string part, DateTime d)
        {
            switch (Part(part))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                // Week and weekday both take Sunday as the first day of the week. SQL Server takes
                // the first day from SET DATEFIRST, so it matches this only at its US English
                // default of 7.
                case "week": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                default: return d.Millisecond;
            }
        }

        static readonly ConcurrentDictionary<string, Regex> LikeCache = new ConcurrentDictionary<string, Regex>();

        /// <summary>T-SQL LIKE: %, _, [abc], [a-z], [^0-9], an optional escape character; no case.</summary>
        static object Like(string p, string v, string esc)
        {
            if (p == null || v == null) return null;
            var rx = LikeCache.GetOrAdd(p + "\u0001" + esc, _ =>
            {
                var sb = new StringBuilder("^");
                char e = string.IsNullOrEmpty(esc) ? '\0' : esc[0];
                for (int i = 0; i < p.Length; i++)
                {
                    char ch = p[i];
                    if (e != '\0' && ch == e && i + 1 < p.Length) { sb.Append(Regex.Escape(p[++i].ToString())); continue; }
                    if (ch == '%') sb.Append(".*");
                    else if (ch == '_') sb.Append('.');
                    else if (ch == '[')
                    {
                        int close = p.IndexOf(']', i + 2 <= p.Length ? i + 1 : i);
                        if (close < 0) { sb.Append(@"\["); continue; }
                        string body = p.Substring(i + 1, close - i - 1);
                        bool neg = body.StartsWith("^");
                        if (neg) body = body.Substring(1);
                        var cls = new StringBuilder();
                        foreach (char bc in body) cls.Append(bc == '-' ? "-" : Regex.Escape(bc.ToString()).Replace("]", @"\]"));
                        sb.Append('[').Append(neg ? "^" : "").Append(cls).Append(']');
                        i = close;
                    }
                    else sb.Append(Regex.Escape(ch.ToString()));
                }
                sb.Append('$');
                return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            });
            return rx.IsMatch(v.TrimEnd(' ')) || rx.IsMatch(v) ? 1L : 0L;
        }

        /// <summary>CAST/CONVERT of a value to a string type, formatted as T-SQL does for the source type and style.</summary>
        static string ToStr(object v, SqlType src, int scale, int style, int len)
        {
            if (IsNull(v)) return null;
            string s;
            switch (src)
            {
                case SqlType.DateTime: case SqlType.SmallDateTime: case SqlType.DateTime2: case SqlType.Date: case SqlType.Time:
                    if (!TypeDesc.TryDate(v, out var d)) { s = TypeDesc.ToText(v); break; }
                    switch (style)
                    {
                        case 120: case 20: s = d.ToString(src == SqlType.Date ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); break;
                        case 121: case 21: case 126: s = d.ToString(style == 126 ? "yyyy-MM-ddTHH:mm:ss.fff" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); break;
                        case 23: s = d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                        case 112: s = d.ToString("yyyyMMdd", CultureInfo.InvariantCulture); break;
                        case 102: s = d.ToString("yyyy.MM.dd", CultureInfo.InvariantCulture); break;
                        case 103: s = d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); break;
                        case 101: s = d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture); break;
                        case 104: s = d.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture); break;
                        case 105: s = d.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture); break;
                        case 108: case 8: s = d.ToString("HH:mm:ss", CultureInfo.InvariantCulture); break;
                        case 114: s = d.ToString("HH:mm:ss:fff", CultureInfo.InvariantCulture); break;
                        default:
                            s = src == SqlType.Date ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                                : src == SqlType.Time ? d.ToString("HH:mm:ss.fffffff", CultureInfo.InvariantCulture)
                                : d.ToString("MMM ", CultureInfo.InvariantCulture) + d.Day.ToString(CultureInfo.InvariantCulture).PadLeft(2) + " " + d.Year
                                  + " " + d.ToString("h:mmtt", CultureInfo.InvariantCulture).PadLeft(7);
                            break;
                    }
                    break;
                case SqlType.Money: case SqlType.SmallMoney:
                    {
                        decimal m = (decimal)TypeDesc.ToDouble(v);
                        s = style == 1 ? m.ToString("#,0.00", CultureInfo.InvariantCulture) : style == 2 ? m.ToString("0.0000", CultureInfo.InvariantCulture) : m.ToString("0.00", CultureInfo.InvariantCulture);
                        break;
                    }
                case SqlType.Decimal: case SqlType.Numeric:
                    s = Math.Round((decimal)TypeDesc.ToDouble(v), scale, MidpointRounding.AwayFromZero).ToString("0." + new string('0', scale), CultureInfo.InvariantCulture).TrimEnd('.');
                    break;
                case SqlType.Bit:
                    s = TypeDesc.ToDouble(v) != 0 ? "1" : "0";
                    break;
                default:
                    s = v is double f ? f.ToString("0.##############", CultureInfo.InvariantCulture) : v is byte[] b ? Encoding.UTF8.GetString(b) : TypeDesc.ToText(v);
                    break;
            }
            return len > 0 && s.Length > len ? s.Substring(0, len) : s;
        }

        static object TypeProp(string decl, string what)
        {
            var t = TypeDesc.Parse(decl) ?? TypeDesc.NVarChar(-1);
            var c = t.ToColumn(null);
            switch (what)
            {
                case "name": return t.Name;
                case "id":
                    switch (t.Type)
                    {
                        case SqlType.Bit: return 104L; case SqlType.TinyInt: return 48L; case SqlType.SmallInt: return 52L; case SqlType.Int: return 56L;
                        case SqlType.BigInt: return 127L; case SqlType.Decimal: return 106L; case SqlType.Numeric: return 108L; case SqlType.Money: return 60L;
                        case SqlType.SmallMoney: return 122L; case SqlType.Float: return 62L; case SqlType.Real: return 59L; case SqlType.DateTime: return 61L;
                        case SqlType.SmallDateTime: return 58L; case SqlType.Date: return 40L; case SqlType.Time: return 41L; case SqlType.DateTime2: return 42L;
                        case SqlType.Char: return 175L; case SqlType.VarChar: return 167L; case SqlType.Text: return 35L; case SqlType.NChar: return 239L;
                        case SqlType.NVarChar: return 231L; case SqlType.NText: return 99L; case SqlType.Binary: return 173L; case SqlType.VarBinary: return 165L;
                        case SqlType.Image: return 34L; default: return 36L;
                    }
                case "chars": return t.IsString || t.IsBinary ? (object)(long)c.Length : DBNull.Value;
                case "bytes":
                    if (t.IsString || t.IsBinary) return c.Length < 0 ? -1L : (long)(t.IsUnicode ? 2 * c.Length : c.Length);
                    switch (t.Type)
                    {
                        case SqlType.Bit: case SqlType.TinyInt: return 1L; case SqlType.SmallInt: return 2L;
                        case SqlType.Int: case SqlType.Real: case SqlType.SmallMoney: case SqlType.SmallDateTime: return 4L;
                        // Decimal and numeric always report 9 bytes here, whatever their
                        // precision. SQL Server stores them in 5, 9, 13 or 17 bytes by precision,
                        // and 9 matches only precisions 10 to 19, which includes the default of
                        // 18.
                        case SqlType.Decimal: case SqlType.Numeric: return 9L; case SqlType.UniqueIdentifier: return 16L;
                        case SqlType.Date: return 3L; case SqlType.Time: return 5L;
                        default: return 8L;
                    }
                case "prec":
                    switch (t.Type)
                    {
                        case SqlType.TinyInt: return 3L; case SqlType.SmallInt: return 5L; case SqlType.Int: return 10L; case SqlType.BigInt: return 19L;
                        case SqlType.Float: return 53L; case SqlType.Real: return 24L; case SqlType.Bit: return 1L;
                        default: return t.IsDecimal ? (long)c.Precision : (object)DBNull.Value;
                    }
                case "scale": return t.IsDecimal ? (long)c.Scale : t.IsInteger ? 0L : (object)DBNull.Value;
                default: return DBNull.Value;
            }
        }

        const string IsIdentity = "EXISTS(SELECT 1 FROM main.__ss_identity i WHERE i.tbl = m.name AND i.col = p.name)";
        const string UserObjects = "substr(name,1,5) <> '__ss_' AND substr(name,1,7) <> 'sqlite_'";

        /// <summary>The catalog (sysobjects, syscolumns, sys.*, INFORMATION_SCHEMA.*) as temporary views over SQLite's schema.</summary>
        public static readonly string[] CatalogViews =
        {
            "CREATE TABLE IF NOT EXISTS main.__ss_identity(tbl TEXT PRIMARY KEY, col TEXT, seed INTEGER, incr INTEGER, last INTEGER)",
            "CREATE TEMP VIEW sysobjects AS SELECT name AS name, tobjid(name) AS id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type, " +
                "1 AS uid, 0 AS parent_obj, 0 AS status, 0 AS category, '2020-01-01 00:00:00.000' AS crdate FROM main.sqlite_master WHERE type IN ('table','view') AND " + UserObjects,
            "CREATE TEMP VIEW sys_objects AS SELECT name AS name, tobjid(name) AS object_id, 1 AS schema_id, 0 AS parent_object_id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type, " +
                "CASE type WHEN 'table' THEN 'USER_TABLE' ELSE 'VIEW' END AS type_desc, 0 AS is_ms_shipped, '2020-01-01 00:00:00.000' AS create_date, '2020-01-01 00:00:00.000' AS modify_date " +
                "FROM main.sqlite_master WHERE type IN ('table','view') AND " + UserObjects,
            "CREATE TEMP VIEW sys_tables AS SELECT * FROM sys_objects WHERE type = 'U'",
            "CREATE TEMP VIEW sys_views AS SELECT * FROM sys_objects WHERE type = 'V'",
            "CREATE TEMP VIEW syscolumns AS SELECT p.name AS name, tobjid(m.name) AS id, p.cid + 1 AS colid, ttype(p.type,'id') AS xtype, ttype(p.type,'id') AS xusertype, " +
                "ttype(p.type,'bytes') AS length, ttype(p.type,'prec') AS prec, ttype(p.type,'scale') AS scale, CASE WHEN p.\"notnull\" OR " + IsIdentity + " THEN 0 ELSE 1 END AS isnullable " +
                "FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table','view') AND substr(m.name,1,5) <> '__ss_' AND substr(m.name,1,7) <> 'sqlite_'",
            "CREATE TEMP VIEW sys_columns AS SELECT tobjid(m.name) AS object_id, p.name AS name, p.cid + 1 AS column_id, ttype(p.type,'id') AS system_type_id, ttype(p.type,'id') AS user_type_id, " +
                "ttype(p.type,'bytes') AS max_length, ttype(p.type,'prec') AS precision, ttype(p.type,'scale') AS scale, CASE WHEN p.\"notnull\" OR " + IsIdentity + " THEN 0 ELSE 1 END AS is_nullable, " +
                IsIdentity + " AS is_identity, 0 AS is_computed " +
                "FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table','view') AND substr(m.name,1,5) <> '__ss_' AND substr(m.name,1,7) <> 'sqlite_'",
            "CREATE TEMP VIEW information_schema_tables AS SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, " +
                "CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM main.sqlite_master WHERE type IN ('table','view') AND " + UserObjects,
            "CREATE TEMP VIEW information_schema_columns AS SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION, " +
                "p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.\"notnull\" OR " + IsIdentity + " THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, ttype(p.type,'name') AS DATA_TYPE, ttype(p.type,'chars') AS CHARACTER_MAXIMUM_LENGTH, " +
                "ttype(p.type,'bytes') AS CHARACTER_OCTET_LENGTH, ttype(p.type,'prec') AS NUMERIC_PRECISION, 10 AS NUMERIC_PRECISION_RADIX, ttype(p.type,'scale') AS NUMERIC_SCALE, " +
                "NULL AS DATETIME_PRECISION, NULL AS CHARACTER_SET_NAME, NULL AS COLLATION_NAME " +
                "FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table','view') AND substr(m.name,1,5) <> '__ss_' AND substr(m.name,1,7) <> 'sqlite_'",
            "CREATE TEMP VIEW information_schema_table_constraints AS SELECT NULL AS CONSTRAINT_CATALOG, NULL AS CONSTRAINT_SCHEMA, NULL AS CONSTRAINT_NAME, NULL AS TABLE_CATALOG, " +
                "NULL AS TABLE_SCHEMA, NULL AS TABLE_NAME, NULL AS CONSTRAINT_TYPE, NULL AS IS_DEFERRABLE, NULL AS INITIALLY_DEFERRED WHERE 0",
            "CREATE TEMP VIEW sys_types AS SELECT 'int' AS name, 56 AS system_type_id, 56 AS user_type_id, 1 AS schema_id, 4 AS max_length, 10 AS precision, 0 AS scale, " +
                "1 AS is_nullable, 0 AS is_user_defined, 0 AS is_assembly_type, 0 AS is_table_type",
            "CREATE TEMP VIEW sys_assemblies AS SELECT NULL AS name, NULL AS assembly_id, NULL AS principal_id, NULL AS clr_name, NULL AS permission_set, NULL AS is_visible WHERE 0",
            "CREATE TEMP VIEW sys_assembly_types AS SELECT NULL AS name, NULL AS assembly_id, NULL AS assembly_class, NULL AS user_type_id, NULL AS system_type_id, NULL AS is_table_type WHERE 0",
            "CREATE TEMP VIEW sys_schemas AS SELECT 'dbo' AS name, 1 AS schema_id, 1 AS principal_id",
            "CREATE TEMP VIEW sys_databases AS SELECT db_name() AS name, 5 AS database_id",
        };
    }
}
