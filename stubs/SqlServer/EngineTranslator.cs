// SQL Server stand-in (not a part of the product): turns one parsed T-SQL statement (ScriptDom) into SQLite SQL
// and works out the SQL Server type of each expression.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    sealed class OutCol
    {
        public string Name;
        public TypeDesc Type;
        public bool NotNull, Identity;
    }

    /// <summary>A table, view, CTE or derived table in a FROM clause.</summary>
    sealed class Src
    {
        public string Alias;
        public string Table;
        public List<OutCol> Cols;
    }

    sealed class Translator
    {
        readonly EngineSession s;
        readonly Dictionary<string, Variable> vars;
        public readonly List<KeyValuePair<string, object>> Binds = new List<KeyValuePair<string, object>>();
        readonly Dictionary<string, string> varBinds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly List<List<Src>> scopes = new List<List<Src>>();
        readonly Dictionary<string, List<OutCol>> ctes = new Dictionary<string, List<OutCol>>(StringComparer.OrdinalIgnoreCase);
        bool bareColumns;

        /// <summary>SQLite compares texts that come from no column byte by byte; this gives them SQL Server's collation.</summary>
        const string Collate = " COLLATE TSQL";
        const string GetDate = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        const string NewId = "(hex(randomblob(4))||'-'||hex(randomblob(2))||'-4'||substr(hex(randomblob(2)),2)||'-'||hex(randomblob(2))||'-'||hex(randomblob(6)))";

        public Translator(EngineSession session, Dictionary<string, Variable> variables)
        {
            s = session;
            vars = variables;
        }

        public static string Q(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";
        public static string Str(string v) => "'" + v.Replace("'", "''") + "'";
        static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        static SqlServerError Unsupported(TSqlFragment f) =>
            new SqlServerError(102, $"Incorrect syntax near '{(f.FirstTokenIndex >= 0 ? f.ScriptTokenStream[f.FirstTokenIndex].Text : f.GetType().Name)}' (not supported by the stand-in).", 15);

        string Bind(object clrValue)
        {
            string n = "@b" + Binds.Count;
            Binds.Add(new KeyValuePair<string, object>(n, TypeDesc.ToStorage(clrValue)));
            return n;
        }

        string VarRef(string name)
        {
            if (!vars.TryGetValue(name, out var v)) throw new SqlServerError(137, $"Must declare the scalar variable \"{name}\".", 15);
            if (!varBinds.TryGetValue(name, out var b)) varBinds[name] = b = Bind(v.Value);
            return b;
        }

        List<Src> Scope => scopes[scopes.Count - 1];

        static string MapName(SchemaObjectName so)
        {
            string schema = so.SchemaIdentifier?.Value, name = so.BaseIdentifier.Value;
            if (Eq(schema, "sys")) return "sys_" + name.ToLowerInvariant();
            if (Eq(schema, "INFORMATION_SCHEMA")) return "information_schema_" + name.ToLowerInvariant();
            // Any schema other than sys and INFORMATION_SCHEMA is dropped, so dbo.T and other.T
            // name the same table here, whereas SQL Server keeps a separate table per schema.
            return name;
        }

        TableSchema Table(SchemaObjectName so) =>
            s.GetTable(MapName(so)) ?? throw new SqlServerError(208, $"Invalid object name '{string.Join(".", so.Identifiers.Select(i => i.Value))}'.");

        static List<OutCol> Cols(TableSchema t) =>
            t.Columns.Select(c => new OutCol { Name = c.Name, Type = c.Type, NotNull = c.NotNull, Identity = Eq(c.Name, t.Identity) }).ToList();

        // ---- queries ----

        string With(WithCtesAndXmlNamespaces w)
        {
            if (w == null || w.CommonTableExpressions.Count == 0) return "";
            var parts = new List<string>();
            foreach (var cte in w.CommonTableExpressions)
            {
                string q = Query(cte.QueryExpression, out var cols);
                if (cte.Columns.Count > 0)
                    cols = cte.Columns.Select((c, i) => new OutCol { Name = c.Value, Type = cols != null && i < cols.Count ? cols[i].Type : null }).ToList();
                ctes[cte.ExpressionName.Value] = cols;
                parts.Add(Q(cte.ExpressionName.Value) + (cte.Columns.Count > 0 ? "(" + string.Join(", ", cte.Columns.Select(c => Q(c.Value))) + ")" : "") + " AS (" + q + ")");
            }
            return "WITH " + string.Join(", ", parts) + " ";
        }

        public string Select(SelectStatement sel, out List<OutCol> cols)
        {
            string w = With(sel.WithCtesAndXmlNamespaces);
            return w + Query(sel.QueryExpression, out cols);
        }

        string Query(QueryExpression qe, out List<OutCol> cols)
        {
            switch (qe)
            {
                case QuerySpecification qs:
                    return Spec(qs, out cols);
                case QueryParenthesisExpression p:
                    {
                        string inner = Query(p.QueryExpression, out cols);
                        if (p.OrderByClause == null && p.OffsetClause == null) return inner;
                        return "SELECT * FROM (" + inner + ")" + OrderLimit(p.OrderByClause, null, p.OffsetClause, true);
                    }
                case BinaryQueryExpression b:
                    {
                        string l = Member(b.FirstQueryExpression, out cols), r = Member(b.SecondQueryExpression, out var rcols);
                        if (cols != null && rcols != null && cols.Count == rcols.Count)
                            for (int i = 0; i < cols.Count; i++)
                                cols[i] = new OutCol { Name = cols[i].Name, Type = cols[i].Type == null || rcols[i].Type == null ? null : TypeDesc.Higher(cols[i].Type, rcols[i].Type) };
                        string op = b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? "UNION"
                            : b.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? "EXCEPT" : "INTERSECT";
                        return l + " " + op + (b.All ? " ALL " : " ") + r + OrderLimit(b.OrderByClause, null, b.OffsetClause, true);
                    }
                default:
                    throw Unsupported(qe);
            }
        }

        /// <summary>A member of a UNION: SQLite takes no parentheses, ORDER BY or LIMIT there, so such members become subqueries.</summary>
        string Member(QueryExpression qe, out List<OutCol> cols)
        {
            string q = Query(qe, out cols);
            bool plain = qe is QuerySpecification qs ? qs.OrderByClause == null && qs.TopRowFilter == null && qs.OffsetClause == null : qe is BinaryQueryExpression bq && bq.OrderByClause == null;
            return plain ? q : "SELECT * FROM (" + q + ")";
        }

        string OrderLimit(OrderByClause order, TopRowFilter top, OffsetClause offset, bool bare)
        {
            string sql = "";
            if (order != null)
            {
                bool old = bareColumns;
                bareColumns = bare;
                sql += " ORDER BY " + string.Join(", ", order.OrderByElements.Select(o => Expr(o.Expression) + Collate + (o.SortOrder == SortOrder.Descending ? " DESC" : "")));
                bareColumns = old;
            }
            if (offset != null) sql += " LIMIT " + (offset.FetchExpression != null ? Expr(offset.FetchExpression) : "-1") + " OFFSET " + Expr(offset.OffsetExpression);
            else if (top != null && !top.Percent) sql += " LIMIT " + Expr(top.Expression);
            return sql;
        }

        string Spec(QuerySpecification qs, out List<OutCol> cols)
        {
            scopes.Add(new List<Src>());
            try
            {
                string from = qs.FromClause != null ? " FROM " + string.Join(", ", qs.FromClause.TableReferences.Select(TableRef)) : "";
                cols = new List<OutCol>();
                var items = new List<string>();
                foreach (var el in qs.SelectElements)
                {
                    switch (el)
                    {
                        case SelectStarExpression star:
                            {
                                string q = star.Qualifier?.Identifiers.Last().Value;
                                foreach (var src in Scope.Where(x => q == null || Eq(x.Alias, q) || Eq(x.Table, q)))
                                {
                                    if (src.Cols == null) { items.Add(Q(src.Alias) + ".*"); cols = null; continue; }
                                    foreach (var c in src.Cols)
                                    {
                                        items.Add(Q(src.Alias) + "." + Q(c.Name));
                                        cols?.Add(c);
                                    }
                                }
                                break;
                            }
                        case SelectScalarExpression se:
                            {
                                string name = se.ColumnName?.Value ?? (se.Expression is ColumnReferenceExpression cr && cr.ColumnType == ColumnType.Regular ? cr.MultiPartIdentifier.Identifiers.Last().Value : "");
                                items.Add(Expr(se.Expression) + (name.Length > 0 ? " AS " + Q(name) : ""));
                                var direct = se.Expression is ColumnReferenceExpression dc ? Resolve(dc) : null;
                                cols?.Add(new OutCol { Name = name, Type = TypeOf(se.Expression), NotNull = direct?.NotNull == true, Identity = direct?.Identity == true });
                                break;
                            }
                        case SelectSetVariable sv:
                            if (!vars.ContainsKey(sv.Variable.Name)) throw new SqlServerError(137, $"Must declare the scalar variable \"{sv.Variable.Name}\".", 15);
                            items.Add(Expr(sv.Expression));
                            cols?.Add(new OutCol { Name = "", Type = TypeOf(sv.Expression) });
                            break;
                        default:
                            throw Unsupported(el);
                    }
                }
                string sql = "SELECT " + (qs.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + string.Join(", ", items) + from;
                if (qs.WhereClause != null) sql += " WHERE " + Pred(qs.WhereClause.SearchCondition);
                if (qs.GroupByClause != null)
                    sql += " GROUP BY " + string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g =>
                        g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) + Collate : throw Unsupported(g)));
                if (qs.HavingClause != null) sql += " HAVING " + Pred(qs.HavingClause.SearchCondition);
                return sql + OrderLimit(qs.OrderByClause, qs.TopRowFilter, qs.OffsetClause, false);
            }
            finally { scopes.RemoveAt(scopes.Count - 1); }
        }

        string TableRef(TableReference tr)
        {
            switch (tr)
            {
                case NamedTableReference nt:
                    {
                        var so = nt.SchemaObject;
                        string alias = nt.Alias?.Value ?? so.BaseIdentifier.Value;
                        if (so.SchemaIdentifier == null && ctes.TryGetValue(so.BaseIdentifier.Value, out var cc))
                        {
                            Scope.Add(new Src { Alias = alias, Table = so.BaseIdentifier.Value, Cols = cc });
                            return Q(so.BaseIdentifier.Value) + " AS " + Q(alias);
                        }
                        var t = Table(so);
                        Scope.Add(new Src { Alias = alias, Table = t.Name, Cols = Cols(t) });
                        return Q(t.Name) + " AS " + Q(alias);
                    }
                case QualifiedJoin j:
                    {
                        string l = TableRef(j.FirstTableReference), r = TableRef(j.SecondTableReference);
                        string kw = j.QualifiedJoinType == QualifiedJoinType.LeftOuter ? "LEFT JOIN" : j.QualifiedJoinType == QualifiedJoinType.RightOuter ? "RIGHT JOIN"
                            : j.QualifiedJoinType == QualifiedJoinType.FullOuter ? "FULL JOIN" : "JOIN";
                        return l + " " + kw + " " + r + " ON " + Pred(j.SearchCondition);
                    }
                case UnqualifiedJoin uj when uj.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return TableRef(uj.FirstTableReference) + " CROSS JOIN " + TableRef(uj.SecondTableReference);
                case JoinParenthesisTableReference jp:
                    return "(" + TableRef(jp.Join) + ")";
                case QueryDerivedTable qd:
                    {
                        string q = Query(qd.QueryExpression, out var cols);
                        string alias = qd.Alias?.Value ?? "derived";
                        if (qd.Columns.Count > 0)
                        {
                            var named = qd.Columns.Select((c, i) => new OutCol { Name = c.Value, Type = cols != null && i < cols.Count ? cols[i].Type : null }).ToList();
                            q = Renamed(named, Member(qd.QueryExpression, out _));
                            cols = named;
                        }
                        Scope.Add(new Src { Alias = alias, Cols = cols });
                        return "(" + q + ") AS " + Q(alias);
                    }
                case InlineDerivedTable idt:
                    {
                        var first = idt.RowValues[0].ColumnValues;
                        var cols = idt.Columns.Select((c, i) => new OutCol { Name = c.Value, Type = i < first.Count ? TypeOf(first[i]) : null }).ToList();
                        string values = "VALUES " + string.Join(", ", idt.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expr)) + ")"));
                        Scope.Add(new Src { Alias = idt.Alias.Value, Cols = cols });
                        return "(" + Renamed(cols, values) + ") AS " + Q(idt.Alias.Value);
                    }
                default:
                    throw Unsupported(tr);
            }
        }

        /// <summary>Gives a query's columns new names: a first, empty member of a UNION ALL names them.</summary>
        static string Renamed(List<OutCol> cols, string query) =>
            "SELECT " + string.Join(", ", cols.Select(c => "NULL AS " + Q(c.Name))) + " WHERE 0 UNION ALL " + query;

        // ---- DML ----

        public string Insert(InsertStatement ins, out TableSchema table)
        {
            var spec = ins.InsertSpecification;
            if (!(spec.Target is NamedTableReference target)) throw Unsupported(spec.Target);
            table = Table(target.SchemaObject);
            var t = table;
            var cols = spec.Columns.Count > 0
                ? spec.Columns.Select(c => t.Find(c.MultiPartIdentifier.Identifiers.Last().Value)
                    ?? throw new SqlServerError(207, $"Invalid column name '{c.MultiPartIdentifier.Identifiers.Last().Value}'.")).ToList()
                : t.Columns.Where(c => !Eq(c.Name, t.Identity)).ToList();
            string w = With(ins.WithCtesAndXmlNamespaces);
            string head = w + "INSERT INTO " + Q(t.Name) + " (" + string.Join(", ", cols.Select(c => Q(c.Name))) + ") ";
            switch (spec.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues:
                    return w + "INSERT INTO " + Q(t.Name) + " DEFAULT VALUES";
                case ValuesInsertSource v:
                    scopes.Add(new List<Src>());
                    try
                    {
                        return head + "VALUES " + string.Join(", ", v.RowValues.Select(r =>
                        {
                            // This one error text, number 110, is also raised when there are more
                            // columns than values; SQL Server reports that case with its own
                            // error, number 109.
                            if (r.ColumnValues.Count != cols.Count)
                                throw new SqlServerError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
                            return "(" + string.Join(", ", r.ColumnValues.Select((e, i) => Conv(Expr(e), cols[i].Type))) + ")";
                        }));
                    }
                    finally { scopes.RemoveAt(scopes.Count - 1); }
                case SelectInsertSource si:
                    return head + Query(si.Select, out _);
                default:
                    throw Unsupported(spec.InsertSource);
            }
        }

        /// <summary>A value going into a column, in the form the column keeps (datetime text, 0/1, upper-case GUID, bytes).</summary>
        static string Conv(string sql, TypeDesc t)
        {
            if (t == null) return sql;
            switch (t.Type)
            {
                case SqlType.DateTime: case SqlType.SmallDateTime: case SqlType.DateTime2: return "tdt(" + sql + ")";
                case SqlType.Date: return "tdate(" + sql + ")";
                case SqlType.Time: return "ttime(" + sql + ")";
                case SqlType.Bit: return "tbit(" + sql + ")";
                case SqlType.UniqueIdentifier: return "tguid(" + sql + ")";
                case SqlType.Binary: case SqlType.VarBinary: case SqlType.Image: return "tbin(" + sql + ", 0)";
                default: return sql;
            }
        }

        /// <summary>The table a DELETE or UPDATE changes: an alias of its FROM clause, or a table of its own.</summary>
        Src Target(TableReference target, FromClause from, out TableSchema table)
        {
            if (!(target is NamedTableReference nt)) throw Unsupported(target);
            string name = nt.SchemaObject.BaseIdentifier.Value;
            if (from != null && nt.SchemaObject.SchemaIdentifier == null)
            {
                var src = Scope.FirstOrDefault(x => Eq(x.Alias, name));
                if (src != null && src.Table != null && !ctes.ContainsKey(src.Table))
                {
                    table = s.GetTable(src.Table);
                    return src;
                }
            }
            table = Table(nt.SchemaObject);
            return null;
        }

        public string Update(UpdateSpecification u, WithCtesAndXmlNamespaces with)
        {
            string w = With(with);
            scopes.Add(new List<Src>());
            try
            {
                string from = u.FromClause != null ? string.Join(", ", u.FromClause.TableReferences.Select(TableRef)) : null;
                var src = Target(u.Target, u.FromClause, out var table);
                // PERCENT is not looked at, so TOP (n) PERCENT in an UPDATE changes at most n rows
                // here, unlike SQL Server.
                string top = u.TopRowFilter != null ? " LIMIT " + Expr(u.TopRowFilter.Expression) : "";
                if (src == null)
                {
                    var own = new Src { Alias = ((NamedTableReference)u.Target).Alias?.Value ?? table.Name, Table = table.Name, Cols = Cols(table) };
                    if (from == null) Scope.Add(own); else scopes.Insert(scopes.Count - 1, new List<Src> { own });
                }
                var sets = new List<(Column col, ScalarExpression value, AssignmentKind kind)>();
                foreach (var sc in u.SetClauses)
                {
                    if (!(sc is AssignmentSetClause a) || a.Column == null) throw Unsupported(sc);
                    string cn = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
                    sets.Add((table.Find(cn) ?? throw new SqlServerError(207, $"Invalid column name '{cn}'."), a.NewValue, a.AssignmentKind));
                }
                string Value((Column col, ScalarExpression value, AssignmentKind kind) x)
                {
                    string v = Expr(x.value);
                    if (x.kind != AssignmentKind.Equals)
                    {
                        string op = x.kind == AssignmentKind.AddEquals ? "+" : x.kind == AssignmentKind.SubtractEquals ? "-" : x.kind == AssignmentKind.MultiplyEquals ? "*" : "/";
                        v = op == "+" && x.col.Type?.IsString == true ? "(" + Q(x.col.Name) + " || " + v + ")" : "(" + Q(x.col.Name) + " " + op + " " + v + ")";
                    }
                    return Conv(v, x.col.Type);
                }
                if (from == null)
                {
                    string where = u.WhereClause != null ? Pred(u.WhereClause.SearchCondition) : null;
                    string sql = w + "UPDATE " + Q(table.Name) + " SET " + string.Join(", ", sets.Select(x => Q(x.col.Name) + " = " + Value(x)));
                    if (top.Length > 0) return sql + " WHERE rowid IN (SELECT rowid FROM " + Q(table.Name) + (where != null ? " WHERE " + where : "") + top + ")";
                    return sql + (where != null ? " WHERE " + where : "");
                }
                // T-SQL UPDATE .. FROM: each new value is a correlated subquery over the FROM clause, for the row being changed.
                string cond = src != null ? Q(src.Alias) + ".rowid = \"__t\".rowid" : "1";
                string filter = u.WhereClause != null ? " AND (" + Pred(u.WhereClause.SearchCondition) + ")" : "";
                string outer = src != null ? " AS \"__t\"" : "";
                var assigns = sets.Select(x => Q(x.col.Name) + " = (SELECT " + Value(x) + " FROM " + from + " WHERE " + cond + filter + " LIMIT 1)").ToList();
                string match = src != null
                    ? " WHERE rowid IN (SELECT " + Q(src.Alias) + ".rowid FROM " + from + " WHERE 1" + filter + top + ")"
                    : " WHERE EXISTS (SELECT 1 FROM " + from + " WHERE 1" + filter + ")";
                return w + "UPDATE " + Q(table.Name) + outer + " SET " + string.Join(", ", assigns) + match;
            }
            finally { scopes.RemoveAt(scopes.Count - 1); }
        }

        public string Delete(DeleteSpecification d, WithCtesAndXmlNamespaces with)
        {
            string w = With(with);
            scopes.Add(new List<Src>());
            try
            {
                string from = d.FromClause != null ? string.Join(", ", d.FromClause.TableReferences.Select(TableRef)) : null;
                var src = Target(d.Target, d.FromClause, out var table);
                // As in Update, TOP PERCENT is read as a plain row count.
                string top = d.TopRowFilter != null ? " LIMIT " + Expr(d.TopRowFilter.Expression) : "";
                if (src == null && from == null)
                {
                    Scope.Add(new Src { Alias = ((NamedTableReference)d.Target).Alias?.Value ?? table.Name, Table = table.Name, Cols = Cols(table) });
                    string where = d.WhereClause != null ? Pred(d.WhereClause.SearchCondition) : null;
                    if (top.Length > 0) return w + "DELETE FROM " + Q(table.Name) + " WHERE rowid IN (SELECT rowid FROM " + Q(table.Name) + (where != null ? " WHERE " + where : "") + top + ")";
                    return w + "DELETE FROM " + Q(table.Name) + (where != null ? " WHERE " + where : "");
                }
                if (src == null)
                {
                    Scope.Add(new Src { Alias = table.Name, Table = table.Name, Cols = Cols(table) });
                    from = Q(table.Name) + ", " + from;
                }
                string filter = d.WhereClause != null ? " WHERE " + Pred(d.WhereClause.SearchCondition) : "";
                return w + "DELETE FROM " + Q(table.Name) + " WHERE rowid IN (SELECT " + Q(src?.Alias ?? table.Name) + ".rowid FROM " + from + filter + top + ")";
            }
            finally { scopes.RemoveAt(scopes.Count - 1); }
        }

        // ---- DDL ----

        public TypeDesc Type(DataTypeReference d)
        {
            if (d is SqlDataTypeReference sd)
            {
                var p = sd.Parameters;
                int a = p.Count > 0 ? (p[0] is MaxLiteral ? -1 : int.Parse(p[0].Value)) : 0;
                byte b = p.Count > 1 ? byte.Parse(p[1].Value) : (byte)0;
                return TypeDesc.FromName(sd.SqlDataTypeOption.ToString().ToLowerInvariant(), a, b, p.Count > 0);
            }
            return d?.Name == null ? null : TypeDesc.FromName(d.Name.BaseIdentifier.Value.ToLowerInvariant(), 0, 0, false);
        }

        static string Decl(TypeDesc t)
        {
            if (t.IsString && t.Type != SqlType.Text && t.Type != SqlType.NText || t.Type == SqlType.Binary || t.Type == SqlType.VarBinary)
                return t.Name + "(" + (t.Length < 0 ? "-1" : t.Length.ToString()) + ")"; // SQLite takes no "max" in a type name
            if (t.Type == SqlType.Decimal || t.Type == SqlType.Numeric) return t.Name + "(" + t.Precision + "," + t.Scale + ")";
            return t.Name;
        }

        string ColumnSql(ColumnDefinition c, bool alter, ref string identity, ref long seed, ref long incr)
        {
            var t = c.ComputedColumnExpression != null ? TypeDesc.NVarChar(-1) : Type(c.DataType) ?? TypeDesc.NVarChar(-1);
            bool notNull = false, pk = false, unique = false;
            ScalarExpression dflt = c.DefaultConstraint?.Expression;
            foreach (var k in c.Constraints)
            {
                if (k is NullableConstraintDefinition n) notNull = !n.Nullable;
                else if (k is UniqueConstraintDefinition u) { if (u.IsPrimaryKey) pk = true; else unique = true; }
                else if (k is DefaultConstraintDefinition dc) dflt = dc.Expression;
            }
            if (pk) notNull = true;
            if (c.IdentityOptions != null)
            {
                identity = c.ColumnIdentifier.Value;
                seed = c.IdentityOptions.IdentitySeed != null ? TypeDesc.ToLong(c.IdentityOptions.IdentitySeed is Literal sl ? sl.Value : "1") : 1;
                incr = c.IdentityOptions.IdentityIncrement != null ? TypeDesc.ToLong(c.IdentityOptions.IdentityIncrement is Literal il ? il.Value : "1") : 1;
                // The identity column is declared nullable so that the AFTER INSERT trigger can
                // fill in a NULL; SQL Server always makes an identity column NOT NULL.
                notNull = false;
            }
            string def = null;
            if (dflt != null)
            {
                var inner = dflt;
                while (inner is ParenthesisExpression pe) inner = pe.Expression;
                // In ALTER TABLE ADD, a default that is not a literal or a signed literal
                // (GETDATE(), for example) is dropped; SQL Server keeps such defaults.
                if (!alter || inner is Literal || inner is UnaryExpression ue && ue.Expression is Literal) def = "(" + Expr(dflt) + ")";
            }
            // An added NOT NULL column with no default left becomes nullable here, while SQL
            // Server keeps the constraint.
            if (alter && notNull && def == null) notNull = false;
            // PRIMARY KEY and UNIQUE on an added column are dropped and so not enforced, unlike
            // SQL Server.
            if (alter) pk = unique = false;
            return Q(c.ColumnIdentifier.Value) + " " + Decl(t) + (t.IsString || t.Type == SqlType.UniqueIdentifier ? Collate : "") + (notNull ? " NOT NULL" : "") + (def != null ? " DEFAULT " + def : "") + (pk ? " PRIMARY KEY" : "") + (unique ? " UNIQUE" : "");
        }

        static IEnumerable<string> IdentitySql(string table, string col, long seed, long incr)
        {
            yield return $"INSERT OR REPLACE INTO __ss_identity(tbl, col, seed, incr, last) VALUES ({Str(table)}, {Str(col)}, {seed}, {incr}, NULL)";
            // A name starting with ## also makes a TEMP object, which is private to this session,
            // unlike SQL Server's global temporary tables that other sessions can see.
            string temp = table.StartsWith("#") ? "TEMP " : "";
            yield return $"CREATE {temp}TRIGGER {Q("__ss_id_" + table)} AFTER INSERT ON {Q(table)} WHEN new.{Q(col)} IS NULL BEGIN " +
                $"UPDATE __ss_identity SET last = coalesce(last + incr, seed) WHERE tbl = {Str(table)}; " +
                $"UPDATE {Q(table)} SET {Q(col)} = (SELECT last FROM __ss_identity WHERE tbl = {Str(table)}) WHERE rowid = new.rowid; END";
            // an explicit value (IDENTITY_INSERT) moves the counter on, as SQL Server does
            yield return $"CREATE {temp}TRIGGER {Q("__ss_idx_" + table)} AFTER INSERT ON {Q(table)} WHEN new.{Q(col)} IS NOT NULL BEGIN " +
                $"UPDATE __ss_identity SET last = new.{Q(col)} WHERE tbl = {Str(table)} AND (last IS NULL OR last < new.{Q(col)}); END";
        }

        public List<string> CreateTable(CreateTableStatement ct)
        {
            string name = ct.SchemaObjectName.BaseIdentifier.Value;
            string identity = null;
            long seed = 1, incr = 1;
            scopes.Add(new List<Src>());
            var parts = ct.Definition.ColumnDefinitions.Select(c => ColumnSql(c, false, ref identity, ref seed, ref incr)).ToList();
            // Only PRIMARY KEY and UNIQUE table constraints are kept; FOREIGN KEY and CHECK
            // constraints, at table or column level, are dropped and not enforced, unlike SQL
            // Server.
            foreach (var k in ct.Definition.TableConstraints.OfType<UniqueConstraintDefinition>())
                parts.Add((k.IsPrimaryKey ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", k.Columns.Select(c => Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
            // #name: a temporary table of the session
            var list = new List<string> { (name.StartsWith("#") ? "CREATE TEMP TABLE " : "CREATE TABLE ") + Q(name) + " (" + string.Join(", ", parts) + ")" };
            if (identity != null) list.AddRange(IdentitySql(name, identity, seed, incr));
            return list;
        }

        public List<string> AlterAdd(AlterTableAddTableElementStatement at)
        {
            var t = Table(at.SchemaObjectName);
            string identity = null;
            long seed = 1, incr = 1;
            scopes.Add(new List<Src>());
            var list = at.Definition.ColumnDefinitions.Select(c => "ALTER TABLE " + Q(t.Name) + " ADD COLUMN " + ColumnSql(c, true, ref identity, ref seed, ref incr)).ToList();
            if (identity != null) list.AddRange(IdentitySql(t.Name, identity, seed, incr));
            return list;
        }

        // ---- predicates ----

        public string Pred(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    {
                        string op;
                        switch (c.ComparisonType)
                        {
                            case BooleanComparisonType.Equals: op = "="; break;
                            case BooleanComparisonType.GreaterThan: op = ">"; break;
                            case BooleanComparisonType.LessThan: op = "<"; break;
                            case BooleanComparisonType.GreaterThanOrEqualTo: case BooleanComparisonType.NotLessThan: op = ">="; break;
                            case BooleanComparisonType.LessThanOrEqualTo: case BooleanComparisonType.NotGreaterThan: op = "<="; break;
                            case BooleanComparisonType.NotEqualToBrackets: case BooleanComparisonType.NotEqualToExclamation: op = "<>"; break;
                            default: throw Unsupported(c);
                        }
                        var lt = TypeOf(c.FirstExpression);
                        var rt = TypeOf(c.SecondExpression);
                        return "(" + Operand(c.FirstExpression, rt) + " " + op + " (" + Operand(c.SecondExpression, lt) + ")" + Collate + ")";
                    }
                case BooleanBinaryExpression bb:
                    return "(" + Pred(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Pred(bb.SecondExpression) + ")";
                case BooleanNotExpression n:
                    return "(NOT " + Pred(n.Expression) + ")";
                case BooleanParenthesisExpression p:
                    return "(" + Pred(p.Expression) + ")";
                case BooleanIsNullExpression i:
                    return "(" + Expr(i.Expression) + (i.IsNot ? " IS NOT NULL)" : " IS NULL)");
                case LikePredicate l:
                    return "(" + Expr(l.FirstExpression) + (l.NotDefined ? " NOT LIKE " : " LIKE ") + Expr(l.SecondExpression)
                        + (l.EscapeExpression != null ? " ESCAPE " + Expr(l.EscapeExpression) : "") + ")";
                case InPredicate ip:
                    {
                        var t = TypeOf(ip.Expression);
                        string list = ip.Subquery != null ? Query(ip.Subquery.QueryExpression, out _) : string.Join(", ", ip.Values.Select(v => Operand(v, t)));
                        return "((" + Operand(ip.Expression, ip.Values.Count > 0 ? TypeOf(ip.Values[0]) : null) + ")" + Collate + (ip.NotDefined ? " NOT IN (" : " IN (") + list + "))";
                    }
                case ExistsPredicate ex:
                    return "EXISTS (" + Query(ex.Subquery.QueryExpression, out _) + ")";
                case BooleanTernaryExpression te:
                    {
                        var t = TypeOf(te.FirstExpression);
                        return "((" + Operand(te.FirstExpression, TypeOf(te.SecondExpression)) + ")" + Collate + (te.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ")
                            + Operand(te.SecondExpression, t) + " AND " + Operand(te.ThirdExpression, t) + ")";
                    }
                default:
                    throw Unsupported(b);
            }
        }

        /// <summary>A side of a comparison: a string meeting a number is read as a number, a string meeting a date as a date,
        /// and a date meets a datetime as a datetime, as SQL Server converts them.</summary>
        string Operand(ScalarExpression e, TypeDesc other)
        {
            string sql = Expr(e);
            if (other == null) return sql;
            var t = TypeOf(e);
            if (other.IsNumber && t != null && t.IsString) return "tnum(" + sql + ")";
            if (!other.IsDate) return sql;
            if (t == null || t.IsString) return other.Type == SqlType.Date ? "tdate(" + sql + ")" : "tdt(" + sql + ")";
            if (t.Type == SqlType.Date && other.Type != SqlType.Date) return "tdt(" + sql + ")";
            return sql;
        }

        // ---- expressions ----

        public string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case IntegerLiteral i: return i.Value;
                case NumericLiteral n: return n.Value;
                case RealLiteral r: return r.Value;
                case MoneyLiteral m: return m.Value.TrimStart('$');
                case StringLiteral sl: return Str(sl.Value);
                case BinaryLiteral bl:
                    {
                        string hex = bl.Value.Substring(2);
                        return "X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'";
                    }
                case NullLiteral _: return "NULL";
                case VariableReference v: return VarRef(v.Name);
                case GlobalVariableExpression g:
                    switch (g.Name.ToUpperInvariant())
                    {
                        case "@@ROWCOUNT": return Bind(s.RowCount);
                        case "@@IDENTITY": return Bind(s.LastIdentity);
                        case "@@TRANCOUNT": return Bind(s.TransactionDepth);
                        // @@VERSION is a fixed text here; SQL Server reports the build and edition
                        // of the running server.
                        case "@@VERSION": return Str("Microsoft SQL Server 2012 (stand-in on SQLite)");
                        // @@SERVERNAME and @@SERVICENAME are both fixed text, and @@SPID is a
                        // fixed 51; SQL Server gives the instance's names and the current
                        // session's id.
                        case "@@SERVERNAME": case "@@SERVICENAME": return "'localhost'";
                        case "@@SPID": return "51";
                        // These three are always 0 here; in SQL Server, @@ERROR is the error
                        // number of the last statement, @@FETCH_STATUS is the result of the last
                        // cursor fetch and @@NESTLEVEL is the procedure nesting depth.
                        case "@@ERROR": case "@@FETCH_STATUS": case "@@NESTLEVEL": return "0";
                        default: throw Unsupported(g);
                    }
                case ColumnReferenceExpression c:
                    {
                        if (c.ColumnType == ColumnType.Wildcard) return "*";
                        var ids = c.MultiPartIdentifier.Identifiers;
                        string col = Q(ids[ids.Count - 1].Value);
                        if (bareColumns || ids.Count == 1) return col;
                        return Q(ids[ids.Count - 2].Value) + "." + col;
                    }
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                case UnaryExpression u:
                    return u.UnaryExpressionType == UnaryExpressionType.Negative ? "(-" + Expr(u.Expression) + ")"
                        : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "(~" + Expr(u.Expression) + ")" : Expr(u.Expression);
                case BinaryExpression b:
                    {
                        string l = Expr(b.FirstExpression), r = Expr(b.SecondExpression);
                        switch (b.BinaryExpressionType)
                        {
                            case BinaryExpressionType.Add:
                                {
                                    var lt = TypeOf(b.FirstExpression);
                                    var rt = TypeOf(b.SecondExpression);
                                    if (lt != null && rt != null && lt.IsString && rt.IsString) return "(" + l + " || " + r + ")";
                                    if (lt != null && rt != null && lt.IsNumber && rt.IsNumber) return "(" + l + " + " + r + ")";
                                    if (lt != null && lt.IsDate && rt != null && rt.IsNumber) return "dateadd('day', " + r + ", " + l + ")";
                                    return "tplus(" + l + ", " + r + ")";
                                }
                            case BinaryExpressionType.Subtract:
                                {
                                    var lt = TypeOf(b.FirstExpression);
                                    if (lt != null && lt.IsDate && TypeOf(b.SecondExpression)?.IsNumber == true) return "dateadd('day', -(" + r + "), " + l + ")";
                                    return "(" + l + " - " + r + ")";
                                }
                            case BinaryExpressionType.Multiply: return "(" + l + " * " + r + ")";
                            case BinaryExpressionType.Divide:
                                // T-SQL divides integers only when both sides are integer types; SQLite does so whenever both values are whole
                                return TypeOf(b.FirstExpression) is TypeDesc dl && dl.IsNumber && !dl.IsInteger || TypeOf(b.SecondExpression) is TypeDesc dr && dr.IsNumber && !dr.IsInteger
                                    ? "(CAST(" + l + " AS REAL) / " + r + ")" : "(" + l + " / " + r + ")";
                            case BinaryExpressionType.Modulo: return "(" + l + " % " + r + ")";
                            case BinaryExpressionType.BitwiseAnd: return "(" + l + " & " + r + ")";
                            case BinaryExpressionType.BitwiseOr: return "(" + l + " | " + r + ")";
                            case BinaryExpressionType.BitwiseXor: return "((" + l + " | " + r + ") - (" + l + " & " + r + "))";
                            default: throw Unsupported(b);
                        }
                    }
                case FunctionCall f: return Func(f);
                case LeftFunctionCall lf: return "left(" + string.Join(", ", lf.Parameters.Select(Expr)) + ")";
                case RightFunctionCall rf: return "right(" + string.Join(", ", rf.Parameters.Select(Expr)) + ")";
                case CastCall cc: return Cast(cc.Parameter, CastType(cc.DataType), null);
                // A CONVERT style reaches only conversions to a string (through tstr); for a date
                // or other target type it is not read, unlike SQL Server.
                case ConvertCall cv: return Cast(cv.Parameter, CastType(cv.DataType), cv.Style);
                // TRY_CAST and TRY_CONVERT get the same translation as CAST and CONVERT; SQL
                // Server gives NULL for them where the conversion fails.
                case TryCastCall tc: return Cast(tc.Parameter, CastType(tc.DataType), null);
                case TryConvertCall tv: return Cast(tv.Parameter, CastType(tv.DataType), tv.Style);
                case SearchedCaseExpression sc:
                    return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Pred(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case SimpleCaseExpression sc:
                    return "CASE (" + Expr(sc.InputExpression) + ")" + Collate + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case CoalesceExpression co: return "coalesce(" + string.Join(", ", co.Expressions.Select(Expr)) + (co.Expressions.Count == 1 ? ", NULL" : "") + ")";
                case NullIfExpression ni: return "nullif(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
                case IIfCall ii: return "CASE WHEN " + Pred(ii.Predicate) + " THEN " + Expr(ii.ThenExpression) + " ELSE " + Expr(ii.ElseExpression) + " END";
                case ScalarSubquery sq: return "(" + Query(sq.QueryExpression, out _) + ")";
                case ParameterlessCall pc:
                    // Every parameterless call but CURRENT_TIMESTAMP (such as SYSTEM_USER or
                    // SESSION_USER) gives 'dbo' here; SQL Server gives the current login or user
                    // name.
                    return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? GetDate : "'dbo'";
                default:
                    throw Unsupported(e);
            }
        }

        static string DatePart(ScalarExpression e) =>
            e is StringLiteral sl ? sl.Value : e.ScriptTokenStream[e.FirstTokenIndex].Text.Trim('[', ']');

        string Func(FunctionCall f)
        {
            string n = f.FunctionName.Value.ToUpperInvariant();
            var a = f.Parameters;
            string A(int i) => Expr(a[i]);
            string All() => string.Join(", ", a.Select(Expr));
            string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
            string over = "";
            if (f.OverClause != null)
            {
                var parts = new List<string>();
                if (f.OverClause.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", f.OverClause.Partitions.Select(Expr)));
                if (f.OverClause.OrderByClause != null)
                    parts.Add("ORDER BY " + string.Join(", ", f.OverClause.OrderByClause.OrderByElements.Select(o => Expr(o.Expression) + (o.SortOrder == SortOrder.Descending ? " DESC" : ""))));
                over = " OVER (" + string.Join(" ", parts) + ")";
            }
            switch (n)
            {
                case "COUNT": case "COUNT_BIG":
                    return "count(" + distinct + (a.Count == 0 || a[0] is ColumnReferenceExpression c && c.ColumnType == ColumnType.Wildcard ? "*" : A(0)) + ")" + over;
                case "SUM": case "AVG": case "MIN": case "MAX":
                    return n.ToLowerInvariant() + "(" + distinct + A(0) + ")" + over;
                case "ROW_NUMBER": case "RANK": case "DENSE_RANK":
                    return n.ToLowerInvariant() + "()" + over;
                case "ISNULL": return "coalesce(" + A(0) + ", " + A(1) + ")";
                case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": return GetDate;
                case "GETUTCDATE": case "SYSUTCDATETIME": return "strftime('%Y-%m-%d %H:%M:%f','now')";
                case "DATEADD": return "dateadd(" + Str(DatePart(a[0])) + ", " + A(1) + ", " + A(2) + ")";
                case "DATEDIFF": return "datediff(" + Str(DatePart(a[0])) + ", " + A(1) + ", " + A(2) + ")";
                case "DATEPART": case "DATENAME": return "datepart(" + Str(DatePart(a[0])) + ", " + A(1) + ")";
                case "YEAR": case "MONTH": case "DAY": return "datepart('" + n + "', " + A(0) + ")";
                case "LEN": return "len(" + A(0) + ")";
                case "DATALENGTH": return "length(CAST(" + A(0) + " AS BLOB))";
                case "SUBSTRING": return "substr(" + All() + ")";
                case "CHARINDEX": case "UPPER": case "LOWER": case "LTRIM": case "RTRIM": case "TRIM": case "REPLACE": case "ABS": case "REPLICATE":
                case "SPACE": case "REVERSE": case "CEILING": case "FLOOR": case "POWER": case "CONCAT": case "ISNUMERIC": case "SIGN":
                    return n.ToLowerInvariant() + "(" + All() + ")";
                case "ROUND":
                    return a.Count > 2 && !(a[2] is IntegerLiteral z && z.Value == "0") ? "ttrunc(" + A(0) + ", " + A(1) + ")" : "round(" + A(0) + ", " + A(1) + ")";
                case "NEWID": return NewId;
                // Only the name is read; SQL Server's optional second argument, the object type to
                // match, is not used.
                case "OBJECT_ID": return "(SELECT id FROM sysobjects WHERE name = tobjname(" + A(0) + "))";
                case "OBJECTPROPERTY": return "objectproperty(" + A(0) + ", " + A(1) + ")";
                case "COL_LENGTH":
                    return "(SELECT max_length FROM sys_columns WHERE object_id = (SELECT id FROM sysobjects WHERE name = tobjname(" + A(0) + ")) AND name = " + A(1) + ")";
                case "SCOPE_IDENTITY": return Bind(s.ScopeIdentity);
                case "IDENT_CURRENT": return "(SELECT last FROM __ss_identity WHERE tbl = tobjname(" + A(0) + "))";
                case "DB_NAME": return "db_name()";
                case "SERVERPROPERTY": return "serverproperty(" + A(0) + ")";
                // ERROR_MESSAGE and ERROR_NUMBER are always NULL here; inside a CATCH block, SQL
                // Server gives the caught error's text and number.
                case "ASSEMBLYPROPERTY": case "ERROR_MESSAGE": case "ERROR_NUMBER": return "NULL";
                // These names are the fixed text 'dbo', and any argument is not read; SQL Server
                // gives the name of the current login or user, or of the id passed.
                case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": case "CURRENT_USER": return "'dbo'";
                default:
                    throw new SqlServerError(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name.", 15);
            }
        }

        string Cast(ScalarExpression x, TypeDesc t, ScalarExpression style)
        {
            string v = Expr(x);
            if (t == null) return v;
            var src = TypeOf(x);
            if (t.IsString)
            {
                int len = t.Length > 0 ? t.Length : t.Length == 0 ? 30 : 0;
                int st = style is IntegerLiteral il ? int.Parse(il.Value) : 0;
                var sc = src?.ToColumn(null);
                return "tstr(" + v + ", " + (int)(src?.Type ?? SqlType.NVarChar) + ", " + (sc?.Scale ?? 0) + ", " + st + ", " + len + ")";
            }
            switch (t.Type)
            {
                case SqlType.Bit: return "tbit(" + v + ")";
                case SqlType.TinyInt: case SqlType.SmallInt: case SqlType.Int: case SqlType.BigInt: return "CAST(tnum(" + v + ") AS INTEGER)";
                case SqlType.Decimal: case SqlType.Numeric: case SqlType.Money: case SqlType.SmallMoney:
                    return "round(CAST(tnum(" + v + ") AS REAL), " + t.ToColumn(null).Scale + ")";
                case SqlType.Float: case SqlType.Real: return "CAST(tnum(" + v + ") AS REAL)";
                case SqlType.Binary: case SqlType.VarBinary: case SqlType.Image: return "tbin(" + v + ", " + (src?.IsUnicode == true ? 1 : 0) + ")";
                default: return Conv(v, t);
            }
        }

        // ---- types ----

        OutCol Resolve(ColumnReferenceExpression c)
        {
            if (c.MultiPartIdentifier == null) return null;
            var ids = c.MultiPartIdentifier.Identifiers;
            string col = ids[ids.Count - 1].Value, qual = ids.Count >= 2 ? ids[ids.Count - 2].Value : null;
            for (int i = scopes.Count - 1; i >= 0; i--)
                foreach (var src in scopes[i])
                {
                    if (qual != null && !Eq(src.Alias, qual) && !Eq(src.Table, qual)) continue;
                    var oc = src.Cols?.FirstOrDefault(x => Eq(x.Name, col));
                    if (oc != null) return oc;
                }
            return null;
        }

        static TypeDesc StrType(TypeDesc t, int length = 0)
        {
            if (t == null || !t.IsString) return TypeDesc.NVarChar(length > 0 ? length : 4000);
            int len = t.Type == SqlType.Text || t.Type == SqlType.NText ? -1 : length > 0 ? length : t.Length == 0 ? 8000 : t.Length;
            return t.IsUnicode ? TypeDesc.NVarChar(len > 4000 ? -1 : len) : TypeDesc.VarChar(len > 8000 ? -1 : len);
        }

        static TypeDesc Arith(TypeDesc l, TypeDesc r, BinaryExpressionType op)
        {
            if (l == null || r == null) return l ?? r;
            var t = TypeDesc.Higher(l, r);
            if (t.IsString || t.IsBinary || t.Type == SqlType.UniqueIdentifier) return null;
            if (t.Type == SqlType.Bit) return TypeDesc.Int;
            if (t.Type == SqlType.Decimal || t.Type == SqlType.Numeric || (t.IsDecimal && (l.Type != r.Type || op == BinaryExpressionType.Divide)))
            {
                int ls = l.IsDecimal ? l.ToColumn(null).Scale : 0, rs = r.IsDecimal ? r.ToColumn(null).Scale : 0;
                int scale = op == BinaryExpressionType.Multiply ? ls + rs : op == BinaryExpressionType.Divide ? Math.Max(6, ls + 11) : Math.Max(ls, rs);
                return new TypeDesc(SqlType.Numeric, 0, 38, (byte)Math.Min(scale, 18));
            }
            return t;
        }

        public TypeDesc TypeOf(ScalarExpression e)
        {
            switch (e)
            {
                case IntegerLiteral i: return long.TryParse(i.Value, out var iv) && iv <= int.MaxValue ? TypeDesc.Int : new TypeDesc(SqlType.Numeric, 0, (byte)i.Value.Length, 0);
                case NumericLiteral n:
                    {
                        string digits = n.Value.TrimStart('-', '+');
                        int dot = digits.IndexOf('.');
                        int scale = dot < 0 ? 0 : digits.Length - dot - 1;
                        return new TypeDesc(SqlType.Numeric, 0, (byte)Math.Max(1, Math.Min(38, digits.Replace(".", "").Length)), (byte)scale);
                    }
                case RealLiteral _: return TypeDesc.Float;
                case MoneyLiteral _: return new TypeDesc(SqlType.Money);
                case StringLiteral sl: return sl.IsNational ? TypeDesc.NVarChar(Math.Max(1, sl.Value.Length)) : TypeDesc.VarChar(Math.Max(1, sl.Value.Length));
                case BinaryLiteral bl: return new TypeDesc(SqlType.VarBinary, Math.Max(1, (bl.Value.Length - 1) / 2));
                case NullLiteral _: return null;
                case VariableReference v: return vars.TryGetValue(v.Name, out var var) ? var.Type : null;
                case GlobalVariableExpression g:
                    return Eq(g.Name, "@@IDENTITY") ? TypeDesc.Identity : Eq(g.Name, "@@VERSION") || Eq(g.Name, "@@SERVERNAME") ? TypeDesc.NVarChar(128) : TypeDesc.Int;
                case ColumnReferenceExpression c: return Resolve(c)?.Type;
                case ParenthesisExpression p: return TypeOf(p.Expression);
                case UnaryExpression u: return TypeOf(u.Expression);
                case BinaryExpression b:
                    {
                        var l = TypeOf(b.FirstExpression);
                        var r = TypeOf(b.SecondExpression);
                        if (b.BinaryExpressionType == BinaryExpressionType.Add && l != null && r != null && l.IsString && r.IsString)
                            return StrType(l.IsUnicode ? l : r, l.Length < 0 || r.Length < 0 ? -1 : l.Length + r.Length);
                        if (l != null && l.IsDate && (b.BinaryExpressionType == BinaryExpressionType.Add || b.BinaryExpressionType == BinaryExpressionType.Subtract)) return l;
                        return Arith(l, r, b.BinaryExpressionType);
                    }
                case FunctionCall f: return FuncType(f);
                case LeftFunctionCall lf: return StrType(TypeOf(lf.Parameters[0]));
                case RightFunctionCall rf: return StrType(TypeOf(rf.Parameters[0]));
                case CastCall cc: return CastType(cc.DataType);
                case ConvertCall cv: return CastType(cv.DataType);
                case TryCastCall tc: return CastType(tc.DataType);
                case TryConvertCall tv: return CastType(tv.DataType);
                case SearchedCaseExpression sc: return sc.WhenClauses.Select(w => TypeOf(w.ThenExpression)).Append(sc.ElseExpression == null ? null : TypeOf(sc.ElseExpression)).Aggregate((TypeDesc)null, TypeDesc.Higher);
                case SimpleCaseExpression sc: return sc.WhenClauses.Select(w => TypeOf(w.ThenExpression)).Append(sc.ElseExpression == null ? null : TypeOf(sc.ElseExpression)).Aggregate((TypeDesc)null, TypeDesc.Higher);
                case CoalesceExpression co: return co.Expressions.Select(TypeOf).Aggregate((TypeDesc)null, TypeDesc.Higher);
                case NullIfExpression ni: return TypeOf(ni.FirstExpression);
                case IIfCall ii: return TypeDesc.Higher(TypeOf(ii.ThenExpression), TypeOf(ii.ElseExpression));
                case ScalarSubquery sq:
                    {
                        Query(sq.QueryExpression, out var cols);
                        return cols != null && cols.Count > 0 ? cols[0].Type : null;
                    }
                case ParameterlessCall pc: return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? TypeDesc.DateTime : TypeDesc.NVarChar(128);
                default: return null;
            }
        }

        TypeDesc CastType(DataTypeReference d)
        {
            var t = Type(d);
            if (t != null && (t.IsString || t.IsBinary) && d is SqlDataTypeReference sd && sd.Parameters.Count == 0) t.Length = 30;
            return t;
        }

        TypeDesc FuncType(FunctionCall f)
        {
            var a = f.Parameters;
            TypeDesc A0() => a.Count > 0 ? TypeOf(a[0]) : null;
            switch (f.FunctionName.Value.ToUpperInvariant())
            {
                // RANK and DENSE_RANK are typed int here; in SQL Server they return bigint.
                case "COUNT": case "LEN": case "CHARINDEX": case "DATEDIFF": case "DATEPART": case "YEAR": case "MONTH": case "DAY": case "ISNUMERIC":
                case "OBJECT_ID": case "OBJECTPROPERTY": case "COL_LENGTH": case "DATALENGTH": case "RANK": case "DENSE_RANK": case "SIGN":
                    return TypeDesc.Int;
                case "COUNT_BIG": case "ROW_NUMBER": return TypeDesc.BigInt;
                case "SUM":
                    {
                        var t = A0();
                        if (t == null) return null;
                        if (t.IsInteger) return t.Type == SqlType.BigInt ? TypeDesc.BigInt : TypeDesc.Int;
                        if (t.Type == SqlType.Decimal || t.Type == SqlType.Numeric) return new TypeDesc(t.Type, 0, 38, t.Scale);
                        if (t.IsDecimal) return new TypeDesc(SqlType.Money);
                        return TypeDesc.Float;
                    }
                case "AVG":
                    {
                        var t = A0();
                        if (t == null) return null;
                        // The value itself comes from SQLite's avg, which returns a floating-point
                        // number, so AVG over integers keeps its fraction here although the type
                        // says int; SQL Server's integer AVG drops the fraction.
                        if (t.IsInteger) return t.Type == SqlType.BigInt ? TypeDesc.BigInt : TypeDesc.Int;
                        if (t.Type == SqlType.Decimal || t.Type == SqlType.Numeric) return new TypeDesc(SqlType.Decimal, 0, 38, Math.Max((byte)6, t.Scale));
                        if (t.IsDecimal) return new TypeDesc(SqlType.Money);
                        return TypeDesc.Float;
                    }
                case "MIN": case "MAX": case "ABS": case "ROUND": return A0();
                case "CEILING": case "FLOOR": { var t = A0(); return t != null && t.IsDecimal && !(t.Type == SqlType.Money) ? new TypeDesc(t.Type, 0, t.Precision, 0) : t; }
                case "POWER": { var t = A0(); return t != null && t.IsInteger ? TypeDesc.Int : t != null && t.IsDecimal ? t : TypeDesc.Float; }
                case "ISNULL": return A0() ?? TypeOf(a[1]);
                case "GETDATE": case "GETUTCDATE": case "CURRENT_TIMESTAMP": return TypeDesc.DateTime;
                case "SYSDATETIME": case "SYSUTCDATETIME": return new TypeDesc(SqlType.DateTime2);
                case "DATEADD": { var t = TypeOf(a[2]); return t != null && t.IsDate ? t : TypeDesc.DateTime; }
                case "DATENAME": return TypeDesc.NVarChar(30);
                case "UPPER": case "LOWER": case "LTRIM": case "RTRIM": case "TRIM": case "REVERSE": case "REPLACE": case "SUBSTRING": case "REPLICATE":
                    return StrType(A0());
                case "SPACE": return TypeDesc.VarChar(8000);
                case "CONCAT": return a.Any(x => TypeOf(x)?.IsUnicode == true) ? TypeDesc.NVarChar(4000) : TypeDesc.VarChar(8000);
                case "NEWID": return TypeDesc.Guid;
                case "SCOPE_IDENTITY": case "IDENT_CURRENT": return TypeDesc.Identity;
                case "DB_NAME": case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": case "CURRENT_USER": return TypeDesc.NVarChar(128);
                default: return null;
            }
        }
    }
}
