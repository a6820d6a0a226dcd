/*
 * The expression language of the Telerik Reporting stand-in (see Report.cs): "= expr" values,
 * text with embedded {expr}, binding and filter expressions. Knows field paths (Fields.A.B,
 * Parameters.X.Value, ReportItem.DataObject.A), literals, + - * / %, comparisons, And/Or/Not,
 * "Is [Not] Null", the functions Iif, IsNull, Len, Count, First, CDbl, CStr, Format, ToUpper,
 * RowNumber, PageNumber/PageCount, and static methods of the caller's types named in full
 * (Namespace.Type.Method(...)).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Telerik.Reporting.Processing
{
    /// <summary>What an expression sees: the current data item, the items of the current scope, parameters, rows and pages.</summary>
    internal class EvalContext
    {
        internal object Data;
        internal IList Scope;
        internal Dictionary<string, object> Parameters;
        internal Dictionary<string, int> RowNumbers;
        internal int PageNumber, PageCount;

        internal EvalContext With(object data, IList scope)
        {
            EvalContext c = (EvalContext)MemberwiseClone();
            c.Data = data;
            c.Scope = scope;
            return c;
        }
    }

    internal class ExpressionException : Exception
    {
        internal ExpressionException(string message) : base(message) { }
    }

    internal static class Expressions
    {
        private static readonly Dictionary<string, Func<EvalContext, object>> cache = new Dictionary<string, Func<EvalContext, object>>();

        /// <summary>An item's value: "= expr" is evaluated, "{expr}" parts of other text are filled in, the rest is literal.</summary>
        internal static object EvaluateValue(string value, EvalContext ctx)
        {
            if (value == null)
                return null;
            string t = value.TrimStart();
            if (t.StartsWith("="))
                return Evaluate(t.Substring(1), ctx);
            if (value.IndexOf('{') < 0)
                return value;
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < value.Length)
            {
                int open = value.IndexOf('{', i);
                if (open < 0)
                {
                    sb.Append(value, i, value.Length - i);
                    break;
                }
                sb.Append(value, i, open - i);
                int close = open + 1;
                bool inString = false;
                while (close < value.Length && (inString || value[close] != '}'))
                {
                    if (value[close] == '"')
                        inString = !inString;
                    close++;
                }
                sb.Append(ToText(Evaluate(value.Substring(open + 1, close - open - 1), ctx), null));
                i = close + 1;
            }
            return sb.ToString();
        }

        internal static object Evaluate(string expression, EvalContext ctx)
        {
            Func<EvalContext, object> f;
            lock (cache)
                if (!cache.TryGetValue(expression, out f))
                {
                    Parser p = new Parser(expression);
                    f = p.ParseAll();
                    cache[expression] = f;
                }
            return f(ctx);
        }

        internal static string ToText(object value, string format)
        {
            if (value == null)
                return string.Empty;
            if (!string.IsNullOrEmpty(format) && !(value is string))
                return string.Format(CultureInfo.CurrentCulture, format, value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool) return (bool)value;
            if (value is string) return bool.Parse((string)value);
            return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
        }

        internal static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is byte || v is decimal || v is double || v is float || v is uint || v is ulong;
        }

        /// <summary>Compares with numeric, date or text semantics; null equals only null.</summary>
        internal static int? Compare(object a, object b)
        {
            if (a == null || b == null)
                return a == null && b == null ? 0 : (int?)null;
            if (IsNumber(a) && IsNumber(b))
            {
                if (a is double || a is float || b is double || b is float)
                    return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
                return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            }
            if (a is bool && b is bool)
                return ((bool)a).CompareTo((bool)b);
            if (a is DateTime && b is DateTime)
                return ((DateTime)a).CompareTo((DateTime)b);
            return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
        }

        /// <summary>The items a data source stands for: none for null or a design-time Type, the entries of a collection, or the object itself.</summary>
        internal static IList Items(object source)
        {
            ObjectDataSource ods = source as ObjectDataSource;
            if (ods != null)
                source = ods.DataSource;
            if (source == null || source is Type)
                return new object[0];
            if (source is string)
                return new object[] { source };
            IEnumerable e = source as IEnumerable;
            if (e != null)
                return e.Cast<object>().ToList();
            return new object[] { source };
        }

        internal static object Member(object obj, string name)
        {
            if (obj == null)
                return null;
            Type t = obj.GetType();
            PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance)
                ?? t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (p != null && p.GetIndexParameters().Length == 0)
                return p.GetValue(obj, null);
            FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (f != null)
                return f.GetValue(obj);
            throw new ExpressionException("The expression contains object '" + name + "' that is not defined in the current context.");
        }

        private class Parser
        {
            private readonly string text;
            private readonly List<string> tokens = new List<string>();
            private int pos;

            internal Parser(string text)
            {
                this.text = text;
                Tokenize();
            }

            /// <summary>
            /// Bracketed field names such as Fields.[Unit Price], which Telerik Reporting accepts,
            /// are not read as one path here: letters, digits, underscores and dots join into a
            /// name, and a bracket becomes a token of its own.
            /// </summary>
            private void Tokenize()
            {
                int i = 0;
                while (i < text.Length)
                {
                    char c = text[i];
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    int start = i;
                    if (c == '"')
                    {
                        i++;
                        while (i < text.Length && text[i] != '"') i++;
                        i++;
                    }
                    else if (char.IsDigit(c))
                    {
                        while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    }
                    else if (char.IsLetter(c) || c == '_')
                    {
                        while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.')) i++;
                    }
                    else if ((c == '<' || c == '>' || c == '!') && i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>')))
                        i += 2;
                    else
                        i++;
                    tokens.Add(text.Substring(start, Math.Min(i, text.Length) - start));
                }
            }

            private string Peek { get { return pos < tokens.Count ? tokens[pos] : null; } }

            private bool Accept(string token)
            {
                if (Peek != null && string.Equals(Peek, token, StringComparison.OrdinalIgnoreCase))
                {
                    pos++;
                    return true;
                }
                return false;
            }

            private void Expect(string token)
            {
                if (!Accept(token))
                    throw new ExpressionException("Expected '" + token + "' in expression: " + text);
            }

            internal Func<EvalContext, object> ParseAll()
            {
                Func<EvalContext, object> f = ParseOr();
                if (Peek != null)
                    throw new ExpressionException("Unexpected '" + Peek + "' in expression: " + text);
                return f;
            }

            private Func<EvalContext, object> ParseOr()
            {
                Func<EvalContext, object> left = ParseAnd();
                while (Accept("Or"))
                {
                    Func<EvalContext, object> l = left, r = ParseAnd();
                    left = c => ToBool(l(c)) || ToBool(r(c));
                }
                return left;
            }

            private Func<EvalContext, object> ParseAnd()
            {
                Func<EvalContext, object> left = ParseNot();
                while (Accept("And"))
                {
                    Func<EvalContext, object> l = left, r = ParseNot();
                    left = c => ToBool(l(c)) && ToBool(r(c));
                }
                return left;
            }

            private Func<EvalContext, object> ParseNot()
            {
                if (Accept("Not"))
                {
                    Func<EvalContext, object> inner = ParseNot();
                    return c => !ToBool(inner(c));
                }
                return ParseComparison();
            }

            private Func<EvalContext, object> ParseComparison()
            {
                Func<EvalContext, object> left = ParseAdditive();
                if (Accept("Is"))
                {
                    bool not = Accept("Not");
                    Expect("Null");
                    Func<EvalContext, object> l = left;
                    return c => (l(c) == null) != not;
                }
                string op = Peek;
                if (op == "=" || op == "<>" || op == "!=" || op == "<" || op == ">" || op == "<=" || op == ">=")
                {
                    pos++;
                    Func<EvalContext, object> l = left, r = ParseAdditive();
                    return c =>
                    {
                        int? cmp = Compare(l(c), r(c));
                        switch (op)
                        {
                            case "=": return cmp == 0;
                            case "<>":
                            case "!=": return cmp != 0;
                            case "<": return cmp < 0;
                            case ">": return cmp > 0;
                            case "<=": return cmp <= 0;
                            default: return cmp >= 0;
                        }
                    };
                }
                return left;
            }

            private Func<EvalContext, object> ParseAdditive()
            {
                Func<EvalContext, object> left = ParseMultiplicative();
                while (Peek == "+" || Peek == "-")
                {
                    string op = tokens[pos++];
                    Func<EvalContext, object> l = left, r = ParseMultiplicative();
                    left = c => Arithmetic(op, l(c), r(c));
                }
                return left;
            }

            private Func<EvalContext, object> ParseMultiplicative()
            {
                Func<EvalContext, object> left = ParseUnary();
                while (Peek == "*" || Peek == "/" || Peek == "%")
                {
                    string op = tokens[pos++];
                    Func<EvalContext, object> l = left, r = ParseUnary();
                    left = c => Arithmetic(op, l(c), r(c));
                }
                return left;
            }

            private Func<EvalContext, object> ParseUnary()
            {
                if (Accept("-"))
                {
                    Func<EvalContext, object> inner = ParseUnary();
                    return c => Arithmetic("-", 0, inner(c));
                }
                return ParsePrimary();
            }

            private Func<EvalContext, object> ParsePrimary()
            {
                string t = Peek;
                if (t == null)
                    throw new ExpressionException("Incomplete expression: " + text);
                pos++;
                if (t == "(")
                {
                    Func<EvalContext, object> inner = ParseOr();
                    Expect(")");
                    return inner;
                }
                if (t.StartsWith("\""))
                {
                    string s = t.Length >= 2 ? t.Substring(1, t.Length - 2) : string.Empty;
                    return c => s;
                }
                if (char.IsDigit(t[0]))
                {
                    object n = t.Contains(".") ? (object)decimal.Parse(t, CultureInfo.InvariantCulture) : int.Parse(t, CultureInfo.InvariantCulture);
                    return c => n;
                }
                if (t.Equals("True", StringComparison.OrdinalIgnoreCase)) return c => true;
                if (t.Equals("False", StringComparison.OrdinalIgnoreCase)) return c => false;
                if (t.Equals("Null", StringComparison.OrdinalIgnoreCase) || t.Equals("Nothing", StringComparison.OrdinalIgnoreCase)) return c => null;
                if (Accept("("))
                {
                    List<Func<EvalContext, object>> args = new List<Func<EvalContext, object>>();
                    if (!Accept(")"))
                    {
                        do args.Add(ParseOr()); while (Accept(","));
                        Expect(")");
                    }
                    return Function(t, args);
                }
                return Path(t);
            }

            private Func<EvalContext, object> Path(string path)
            {
                string[] parts = path.Split('.');
                string root = parts[0];
                int skip;
                Func<EvalContext, object> start;
                if (root.Equals("Fields", StringComparison.OrdinalIgnoreCase))
                {
                    start = c => c.Data;
                    skip = 1;
                }
                else if (root.Equals("ReportItem", StringComparison.OrdinalIgnoreCase) && parts.Length > 1 && parts[1].Equals("DataObject", StringComparison.OrdinalIgnoreCase))
                {
                    start = c => c.Data;
                    skip = 2;
                }
                else if (root.Equals("Parameters", StringComparison.OrdinalIgnoreCase) && parts.Length > 1)
                {
                    // In Telerik Reporting a parameter's Label is the display text of its chosen
                    // available value and can differ from its Value; this stub keeps no labels,
                    // and any third segment after the name is skipped, so Parameters.X.Anything
                    // gives the value too.
                    string name = parts[1];
                    start = c =>
                    {
                        object v;
                        if (c.Parameters == null || !c.Parameters.TryGetValue(name, out v))
                            throw new ExpressionException("The report has no parameter '" + name + "'.");
                        return v;
                    };
                    // Parameters.X.Value and .Label both give the value.
                    skip = parts.Length > 2 ? 3 : 2;
                }
                else if (root.Equals("PageNumber", StringComparison.OrdinalIgnoreCase))
                    return c => c.PageNumber;
                else if (root.Equals("PageCount", StringComparison.OrdinalIgnoreCase))
                    return c => c.PageCount;
                else
                    throw new ExpressionException("The expression contains object '" + path + "' that is not defined in the current context.");
                return c =>
                {
                    object v = start(c);
                    for (int i = skip; i < parts.Length; i++)
                        v = Member(v, parts[i]);
                    return v;
                };
            }

            private Func<EvalContext, object> Function(string name, List<Func<EvalContext, object>> a)
            {
                // Only these names are built in; Telerik Reporting's aggregates such as Sum, Avg,
                // Min and Max are absent here, so a call to one without a dotted type prefix
                // throws Unknown function below.
                switch (name.ToLowerInvariant())
                {
                    case "iif":
                        return c => ToBool(a[0](c)) ? a[1](c) : a[2](c);
                    case "isnull":
                        return c => a[0](c) ?? a[1](c);
                    case "len":
                        return c => { object v = a[0](c); return v == null ? 0 : Convert.ToString(v, CultureInfo.CurrentCulture).Length; };
                    case "toupper":
                        return c => { object v = a[0](c); return v == null ? null : Convert.ToString(v, CultureInfo.CurrentCulture).ToUpper(); };
                    case "cdbl":
                        return c => Convert.ToDouble(a[0](c), CultureInfo.CurrentCulture);
                    case "cstr":
                        return c => ToText(a[0](c), null);
                    case "format":
                        return c => string.Format(CultureInfo.CurrentCulture, Convert.ToString(a[0](c)), a.Skip(1).Select(x => x(c)).ToArray());
                    case "count":
                        return c => (c.Scope ?? new object[0]).Cast<object>().Count(item => a[0](c.With(item, c.Scope)) != null);
                    case "first":
                        return c =>
                        {
                            IList scope = c.Scope ?? new object[0];
                            return scope.Count == 0 ? null : a[0](c.With(scope[0], scope));
                        };
                    case "rownumber":
                        return c =>
                        {
                            int n;
                            string table = a.Count > 0 ? Convert.ToString(a[0](c)) : string.Empty;
                            return c.RowNumbers != null && c.RowNumbers.TryGetValue(table, out n) ? n : 0;
                        };
                }
                int dot = name.LastIndexOf('.');
                if (dot < 0)
                    throw new ExpressionException("Unknown function '" + name + "' in expression: " + text);
                string typeName = name.Substring(0, dot), method = name.Substring(dot + 1);
                return c => CallUserFunction(typeName, method, a.Select(x => x(c)).ToArray());
            }
        }

        private static object Arithmetic(string op, object a, object b)
        {
            if (op == "+" && (a is string || b is string))
                return ToText(a, null) + ToText(b, null);
            if (a == null || b == null)
                return null;
            if (a is double || a is float || b is double || b is float)
            {
                double x = Convert.ToDouble(a), y = Convert.ToDouble(b);
                switch (op) { case "+": return x + y; case "-": return x - y; case "*": return x * y; case "/": return x / y; default: return x % y; }
            }
            if (a is int && b is int && op != "/")
            {
                int x = (int)a, y = (int)b;
                switch (op) { case "+": return x + y; case "-": return x - y; case "*": return x * y; default: return x % y; }
            }
            decimal m = Convert.ToDecimal(a), n = Convert.ToDecimal(b);
            switch (op) { case "+": return m + n; case "-": return m - n; case "*": return m * n; case "/": return m / n; default: return m % n; }
        }

        /// <summary>A static method (public or not) of a type in a loaded assembly, its arguments converted to the parameter types.</summary>
        private static object CallUserFunction(string typeName, string method, object[] args)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(asm => asm.GetType(typeName, false)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new ExpressionException("Unknown function '" + typeName + "." + method + "'.");
            // Takes non-public methods as well, and the first one with the right argument count,
            // with no choice among overloads by argument type; Telerik Reporting binds only public
            // static methods as user functions.
            MethodInfo m = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null)
                throw new ExpressionException("Unknown function '" + typeName + "." + method + "'.");
            ParameterInfo[] ps = m.GetParameters();
            object[] converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                converted[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i])
                    ? args[i] : Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.CurrentCulture);
            try
            {
                return m.Invoke(null, converted);
            }
            catch (TargetInvocationException e)
            {
                throw new ExpressionException(e.InnerException.Message);
            }
        }
    }
}
