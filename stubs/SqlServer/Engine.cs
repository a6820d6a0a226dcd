// SQL Server stand-in (not a part of the product): the T-SQL engine. One SQLite file per database, loaded with the
// start script on first use; each session runs T-SQL batches statement by statement on its own SQLite connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>
    /// Runs T-SQL batches on SQLite. SqliteEngine.Open maps a database name to its own file and
    /// returns an EngineSession. The session parses each batch with ScriptDom, walks IF, WHILE and
    /// BEGIN…END blocks itself, and translates every other statement into SQLite SQL on its own
    /// connection. Any database name is created and loaded with the start script on its first Open,
    /// unlike SQL Server, where connecting to a database that does not exist fails. Several
    /// statements that SQL Server carries out are accepted here and change nothing.
    /// </summary>
    public sealed class SqliteEngine : ISqlEngine
    {
        readonly string dataDir;
        readonly string script;
        readonly object gate = new object();

        public SqliteEngine(string dataDir, string startScriptPath)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(this.dataDir);
            script = string.IsNullOrEmpty(startScriptPath) ? null : File.ReadAllText(startScriptPath);
        }

        public ISqlSession Open(string database)
        {
            if (string.IsNullOrWhiteSpace(database)) database = "master";
            string safe = Regex.Replace(database.Trim().ToLowerInvariant(), @"[^a-z0-9_\-\.]", "_");
            string file = Path.Combine(dataDir, safe + ".db");
            lock (gate)
            {
                if (!File.Exists(file))
                {
                    // Built aside and moved in place, so that no session sees a half-loaded database.
                    string tmp = file + ".new";
                    File.Delete(tmp);
                    using (var s = new EngineSession(database, tmp, false))
                    {
                        if (script != null)
                            foreach (var batch in SplitGo(script))
                            {
                                try { foreach (var _ in s.Execute(batch, null)) { } }
                                catch (SqlServerError e) { Console.Error.WriteLine($"start script ({database}): {e.Number}: {e.Message}"); }
                            }
                    }
                    SqliteConnection.ClearAllPools();
                    File.Move(tmp, file);
                }
            }
            return new EngineSession(database, file, true);
        }

        /// <summary>Splits a script into batches on lines that are just GO.</summary>
        public static IEnumerable<string> SplitGo(string text)
        {
            var sb = new StringBuilder();
            foreach (var line in text.Replace("\r\n", "\n").Split('\n'))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    if (sb.ToString().Trim().Length > 0) yield return sb.ToString();
                    sb.Clear();
                }
                else sb.Append(line).Append('\n');
            }
            if (sb.ToString().Trim().Length > 0) yield return sb.ToString();
        }
    }

    /// <summary>A variable of a batch (a DECLAREd one or an RPC parameter) with its CLR value.</summary>
    sealed class Variable
    {
        public TypeDesc Type;
        public object Value;
    }

    sealed class TableSchema
    {
        public string Name;
        public List<Column> Columns = new List<Column>();
        public string Identity;
        public Column Find(string name) => Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    sealed class Column
    {
        public string Name;
        public TypeDesc Type;
        public bool NotNull;
    }

    sealed class EngineSession : ISqlSession
    {
        internal readonly SqliteConnection Conn;
        public string Database { get; }
        public int TransactionDepth => depth;

        int depth;
        internal long RowCount;
        internal object ScopeIdentity, LastIdentity;   // SCOPE_IDENTITY() (this batch) and @@IDENTITY (the session)
        bool fmtOnly;
        long schemaVersion = -1;
        readonly Dictionary<string, TableSchema> schemas = new Dictionary<string, TableSchema>(StringComparer.OrdinalIgnoreCase);
        readonly TSql170Parser Parser = new TSql170Parser(true);

        public EngineSession(string database, string file, bool wal)
        {
            Database = database;
            Conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 10 }.ToString());
            Conn.Open();
            EngineFunctions.Register(Conn, database);
            Raw(wal ? "PRAGMA journal_mode=WAL" : "PRAGMA journal_mode=DELETE");
            foreach (var v in EngineFunctions.CatalogViews) Raw(v);
        }

        void Raw(string sql)
        {
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public void Dispose()
        {
            try { if (sqliteTxn) Raw("ROLLBACK"); } catch (SqliteException) { }
            Conn.Dispose();
        }

        // ---- transactions ----
        // SQLite's transaction starts at the first write of the client's transaction: reads before it see what others
        // committed (as READ COMMITTED does), and a later write never meets a stale snapshot.

        bool sqliteTxn;

        public void BeginTransaction(string name) => depth++;

        void BeforeWrite()
        {
            if (depth > 0 && !sqliteTxn) { Run(() => Raw("BEGIN IMMEDIATE")); sqliteTxn = true; }
        }

        public void CommitTransaction(string name)
        {
            if (depth == 0) throw new SqlServerError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (depth == 1 && sqliteTxn) { Run(() => Raw("COMMIT")); sqliteTxn = false; }
            depth--;
        }

        public void RollbackTransaction(string name)
        {
            if (depth == 0) throw new SqlServerError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            // Any name given is ignored and the whole transaction is undone, whereas in SQL Server
            // a ROLLBACK that names a savepoint undoes work only back to that savepoint and leaves
            // @@TRANCOUNT as it is.
            depth = 0;
            if (sqliteTxn) { sqliteTxn = false; try { Raw("ROLLBACK"); } catch (SqliteException) { } }
        }

        // ---- schema ----

        internal TableSchema GetTable(string name)
        {
            long v = (long)Scalar("PRAGMA schema_version");
            if (v != schemaVersion) { schemas.Clear(); schemaVersion = v; }
            if (schemas.TryGetValue(name, out var t)) return t;
            string real = null;
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM sqlite_schema WHERE type IN ('table','view') AND name = @n UNION ALL SELECT name FROM sqlite_temp_schema WHERE type IN ('table','view') AND name = @n";
                cmd.Parameters.AddWithValue("@n", name);
                real = cmd.ExecuteScalar() as string;
            }
            if (real == null || real.StartsWith("__ss_", StringComparison.OrdinalIgnoreCase)) return null;
            t = new TableSchema { Name = real };
            bool catalog = !real.StartsWith("#") && !Eq(real, (string)Scalar2("SELECT name FROM sqlite_schema WHERE name = @n", real));
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type, \"notnull\" FROM pragma_table_info(@n) ORDER BY cid";
                cmd.Parameters.AddWithValue("@n", real);
                using var r = cmd.ExecuteReader();
                while (r.Read())
                    t.Columns.Add(new Column { Name = r.GetString(0), Type = catalog ? CatalogType(real, r.GetString(0)) : TypeDesc.Parse(r.IsDBNull(1) ? null : r.GetString(1)), NotNull = r.GetInt64(2) != 0 });
            }
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT col FROM __ss_identity WHERE tbl = @n";
                cmd.Parameters.AddWithValue("@n", real);
                t.Identity = cmd.ExecuteScalar() as string;
            }
            var id = t.Find(t.Identity ?? "");
            if (id != null) id.NotNull = true; // filled by its trigger, never NULL
            schemas[name] = t;
            return t;
        }

        /// <summary>The type SQL Server gives a column of its catalog views, told by its name.</summary>
        static TypeDesc CatalogType(string view, string column)
        {
            // A catalog column's type is guessed from its name alone (Int, Bit, DateTime,
            // otherwise nvarchar(128)), while SQL Server's catalog views declare a fixed type for
            // each column.
            string c = column.ToLowerInvariant();
            if (c.EndsWith("date")) return TypeDesc.DateTime;
            if (c.StartsWith("is_") && view.StartsWith("sys_")) return TypeDesc.Bit;
            if (c.EndsWith("id") && c != "clr_name" || c.StartsWith("character_") && !c.EndsWith("name") || c.StartsWith("numeric_") || c == "ordinal_position" || c == "datetime_precision"
                || c == "length" || c == "prec" || c == "scale" || c == "precision" || c == "max_length" || c == "xusertype" || c == "isnullable" || c == "status"
                || c == "category" || c == "parent_obj" || c == "xtype" && Eq(view, "syscolumns"))
                return TypeDesc.Int;
            return TypeDesc.NVarChar(128);
        }

        static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        object Scalar2(string sql, string n)
        {
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@n", n);
            return cmd.ExecuteScalar();
        }

        object Scalar(string sql)
        {
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = sql;
            return cmd.ExecuteScalar();
        }

        // ---- batches ----

        public IEnumerable<StatementResult> Execute(string batch, IReadOnlyList<SqlParam> parameters)
        {
            var fragment = (TSqlScript)Parser.Parse(new StringReader(batch), out var errors);
            if (errors.Count > 0)
            {
                var e = errors[0];
                string near = Regex.Match(e.Message, "near (.*?)\\.?$").Groups[1].Value;
                throw new SqlServerError(102, near.Length > 0 ? $"Incorrect syntax near {near}." : e.Message, 15);
            }
            ScopeIdentity = null;   // a new batch is a new scope
            var vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            if (parameters != null)
                foreach (var p in parameters)
                {
                    string n = p.Name.StartsWith("@") ? p.Name : "@" + p.Name;
                    vars[n] = new Variable { Type = new TypeDesc(p.Type, p.Length, p.Precision, p.Scale), Value = p.Value is DBNull ? null : p.Value };
                }
            foreach (var b in fragment.Batches)
                foreach (var st in b.Statements)
                    foreach (var r in Run(st, vars))
                        yield return r;
        }

        IEnumerable<StatementResult> Run(TSqlStatement st, Dictionary<string, Variable> vars)
        {
            switch (st)
            {
                case IfStatement f:
                    {
                        bool c = Run(() => Predicate(f.Predicate, vars));
                        var next = c ? f.ThenStatement : f.ElseStatement;
                        if (next != null) foreach (var r in Run(next, vars)) yield return r;
                        break;
                    }
                case BeginEndBlockStatement be:
                    foreach (var s in be.StatementList.Statements)
                        foreach (var r in Run(s, vars)) yield return r;
                    break;
                case WhileStatement w:
                    // The loop stops silently after 1,000,000 rounds even if the predicate still
                    // holds; SQL Server puts no cap on WHILE.
                    for (int guard = 0; guard < 1000000 && Run(() => Predicate(w.Predicate, vars)); guard++)
                        foreach (var r in Run(w.Statement, vars)) yield return r;
                    break;
                default:
                    var res = Run(() => Exec(st, vars));
                    if (res != null) yield return res;
                    break;
            }
        }

        T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (SqliteException e) { throw Map(e); }
            catch (Exception e) when (!(e is SqlServerError)) { throw new SqlServerError(50000, "SQL Server stand-in: " + e.Message); }
        }

        void Run(Action f) => Run(() => { f(); return 0; });

        /// <summary>
        /// Every UNIQUE failure is reported as 2627 with a PK_ name, including one on a unique
        /// index, where SQL Server reports 2601. A locked SQLite database comes back as deadlock
        /// 1205, while SQL Server would make the statement wait for the lock.
        /// </summary>
        static readonly (string pattern, int number, string text)[] Errors =
        {
            (@"no such table: (?:\w+\.)?(.*)", 208, "Invalid object name '{0}'."),
            (@"no such column: ""?([^\s""]+)", 207, "Invalid column name '{0}'."),
            (@"UNIQUE constraint failed: (\w+)\.(.*)", 2627, "Violation of PRIMARY KEY constraint 'PK_{0}'. Cannot insert duplicate key in object 'dbo.{0}'."),
            (@"NOT NULL constraint failed: (\w+)\.(.*)", 515, "Cannot insert the value NULL into column '{1}', table '{0}'; column does not allow nulls. INSERT fails."),
            (@"(?:table|view) ""?(.*?)""? already exists", 2714, "There is already an object named '{0}' in the database."),
            (@"duplicate column name: (.*)", 2705, "Column names in each table must be unique. Column name '{0}' in table is specified more than once."),
            (@"no such function: (.*)", 195, "'{0}' is not a recognized built-in function name."),
            (@"(Conversion failed when converting date.*)", 241, "{0}"),
            (@"(Conversion failed when converting.*)", 245, "{0}"),
            (@"('.*' is not a recognized datepart option.*)", 155, "{0}"),
            (@"database is locked", 1205, "Transaction was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction."),
            (@"ambiguous column name: (.*)", 209, "Ambiguous column name '{0}'."),
        };

        static SqlServerError Map(SqliteException e)
        {
            string msg = e.Message;
            int i = msg.IndexOf(": '");
            if (i >= 0) msg = msg.Substring(i + 3).TrimEnd('.', '\'');
            foreach (var (pattern, number, text) in Errors)
            {
                var m = Regex.Match(msg, pattern);
                if (m.Success)
                    return new SqlServerError(number, string.Format(text, m.Groups[1].Value.Trim('"'), m.Groups.Count > 2 ? m.Groups[2].Value : ""), number == 1205 ? (byte)13 : (byte)16);
            }
            // SQLite errors that match no pattern get 50000, or 102 for a syntax error, rather
            // than the number SQL Server would raise.
            return new SqlServerError(msg.Contains("syntax error") ? 102 : 50000, msg);
        }

        bool Predicate(BooleanExpression p, Dictionary<string, Variable> vars)
        {
            var tr = new Translator(this, vars);
            string sql = "SELECT CASE WHEN " + tr.Pred(p) + " THEN 1 ELSE 0 END";
            RowCount = 0;
            return Convert.ToInt64(Query(sql, tr, null).Rows[0][0]) == 1;
        }

        StatementResult Exec(TSqlStatement st, Dictionary<string, Variable> vars)
        {
            var tr = new Translator(this, vars);
            if (st is InsertStatement || st is UpdateStatement || st is DeleteStatement || st is CreateTableStatement || st is AlterTableStatement
                || st is DropTableStatement || st is CreateIndexStatement || st is CreateViewStatement || st is DropViewStatement)
            {
                if (fmtOnly) return Count(0); // SET FMTONLY ON: metadata only, nothing is changed
                BeforeWrite();
            }
            switch (st)
            {
                case SelectStatement sel:
                    {
                        // SELECT INTO fails here with error 156, while SQL Server creates and
                        // fills the new table.
                        if (sel.Into != null) throw new SqlServerError(156, "SELECT INTO is not supported by the stand-in.");
                        var spec = sel.QueryExpression as QuerySpecification;
                        if (spec != null && spec.SelectElements.Count > 0 && spec.SelectElements.All(e => e is SelectSetVariable))
                        {
                            string q = tr.Select(sel, out var cols);
                            var rs = Query(q, tr, cols);
                            if (rs.Rows.Count > 0)
                            {
                                var last = rs.Rows[rs.Rows.Count - 1];
                                for (int i = 0; i < spec.SelectElements.Count; i++)
                                {
                                    var sv = (SelectSetVariable)spec.SelectElements[i];
                                    Assign(vars, sv.Variable.Name, last[i]);
                                }
                            }
                            RowCount = rs.Rows.Count;
                            return new StatementResult { RowCount = rs.Rows.Count };
                        }
                        string sql = tr.Select(sel, out var columns);
                        var result = Query(sql, tr, columns);
                        RowCount = result.Rows.Count;
                        // Under FMTONLY the query still runs in full and its rows are dropped
                        // afterwards, whereas SQL Server returns only the metadata without running
                        // the query.
                        if (fmtOnly) result.Rows.Clear();
                        return new StatementResult { Rows = result, RowCount = result.Rows.Count };
                    }
                case InsertStatement ins:
                    {
                        string sql = tr.Insert(ins, out var table);
                        int n = NonQuery(sql, tr);
                        if (table?.Identity != null && n > 0)
                        {
                            using var cmd = Conn.CreateCommand();
                            cmd.CommandText = "SELECT last FROM __ss_identity WHERE tbl = @t";
                            cmd.Parameters.AddWithValue("@t", table.Name);
                            LastIdentity = ScopeIdentity = cmd.ExecuteScalar();
                        }
                        return Count(n);
                    }
                case UpdateStatement upd:
                    return Count(NonQuery(tr.Update(upd.UpdateSpecification, upd.WithCtesAndXmlNamespaces), tr));
                case DeleteStatement del:
                    return Count(NonQuery(tr.Delete(del.DeleteSpecification, del.WithCtesAndXmlNamespaces), tr));
                case DeclareVariableStatement dv:
                    foreach (var d in dv.Declarations)
                    {
                        var type = tr.Type(d.DataType) ?? TypeDesc.NVarChar(4000);
                        vars[d.VariableName.Value] = new Variable { Type = type };
                        if (d.Value != null) SetVar(vars, d.VariableName.Value, d.Value);
                    }
                    return null;
                case SetVariableStatement sv:
                    {
                        if (!vars.ContainsKey(sv.Variable.Name)) throw new SqlServerError(137, $"Must declare the scalar variable \"{sv.Variable.Name}\".");
                        ScalarExpression e = sv.Expression;
                        if (sv.AssignmentKind != AssignmentKind.Equals)
                            e = new BinaryExpression { FirstExpression = sv.Variable, SecondExpression = e, BinaryExpressionType = sv.AssignmentKind switch
                            {
                                AssignmentKind.AddEquals => BinaryExpressionType.Add, AssignmentKind.SubtractEquals => BinaryExpressionType.Subtract,
                                AssignmentKind.MultiplyEquals => BinaryExpressionType.Multiply, AssignmentKind.DivideEquals => BinaryExpressionType.Divide,
                                _ => BinaryExpressionType.Add
                            } };
                        SetVar(vars, sv.Variable.Name, e);
                        RowCount = 1;
                        return null;
                    }
                case PredicateSetStatement ps:
                    if ((ps.Options & SetOptions.FmtOnly) != 0) fmtOnly = ps.IsOn;
                    return null;
                // Every other SET option is accepted and ignored, and so are OPEN and CLOSE
                // SYMMETRIC KEY, USE and PRINT: no key is opened, the session stays on its
                // database and no message is sent, unlike SQL Server.
                case TSqlStatement x when x.GetType().Name.StartsWith("Set"):
                case OpenSymmetricKeyStatement _:
                case CloseSymmetricKeyStatement _:
                case UseStatement _:
                case PrintStatement _:
                // SAVE TRANSACTION records no savepoint here, while SQL Server sets one that a
                // later ROLLBACK can return to.
                case SaveTransactionStatement _:
                    return null;
                case BeginTransactionStatement _:
                    BeginTransaction(null);
                    return null;
                case CommitTransactionStatement _:
                    CommitTransaction(null);
                    return null;
                case RollbackTransactionStatement _:
                    RollbackTransaction(null);
                    return null;
                case CreateTableStatement ct:
                    foreach (var sql in tr.CreateTable(ct)) NonQuery(sql, tr);
                    return null;
                case AlterTableAddTableElementStatement at:
                    foreach (var sql in tr.AlterAdd(at)) NonQuery(sql, tr);
                    return null;
                // Only ALTER TABLE … ADD is carried out. Any other ALTER TABLE succeeds without
                // changing anything, where SQL Server would apply it.
                case AlterTableStatement _:
                    return null;
                case DropTableStatement dt:
                    foreach (var o in dt.Objects)
                    {
                        var t = GetTable(o.BaseIdentifier.Value);
                        if (t == null) { if (dt.IsIfExists) continue; throw new SqlServerError(3701, $"Cannot drop the table '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission."); }
                        NonQuery("DROP TABLE " + Translator.Q(t.Name), tr);
                        NonQuery("DELETE FROM __ss_identity WHERE tbl = " + Translator.Str(t.Name), tr);
                    }
                    return null;
                case CreateIndexStatement ci:
                    {
                        var t = GetTable(ci.OnName.BaseIdentifier.Value) ?? throw new SqlServerError(208, $"Invalid object name '{ci.OnName.BaseIdentifier.Value}'.");
                        // IF NOT EXISTS turns creating an index that already exists into a no-op,
                        // where SQL Server raises an error. The SQLite index name joins the table
                        // name to the given one.
                        NonQuery($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX IF NOT EXISTS {Translator.Q(t.Name + "_" + ci.Name.Value)} ON {Translator.Q(t.Name)} ("
                            + string.Join(", ", ci.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")", tr);
                        return null;
                    }
                // DROP INDEX removes nothing here, unlike SQL Server.
                case DropIndexStatement _:
                    return null;
                case CreateViewStatement cv:
                    NonQuery("CREATE VIEW " + Translator.Q(cv.SchemaObjectName.BaseIdentifier.Value) + " AS " + tr.Select(cv.SelectStatement, out _), tr);
                    return null;
                case DropViewStatement dv2:
                    foreach (var o in dv2.Objects) NonQuery((dv2.IsIfExists ? "DROP VIEW IF EXISTS " : "DROP VIEW ") + Translator.Q(o.BaseIdentifier.Value), tr);
                    return null;
                // RETURN does not end the batch: the statements after it still run, while SQL
                // Server leaves the batch at once.
                case ReturnStatement _:
                    return null;
                case ExecuteStatement ex:
                    {
                        var proc = ex.ExecuteSpecification.ExecutableEntity as ExecutableProcedureReference;
                        var name = proc?.ProcedureReference?.ProcedureReference?.Name?.BaseIdentifier?.Value ?? "?";
                        if (Eq(name, "sp_columns_managed") || Eq(name, "sp_indexes_managed"))
                        {
                            // SqlClient's GetSchema("Columns"/"Indexes"): catalog, owner, table, column|index
                            var args = proc.Parameters.Select(p => p.ParameterValue).ToList();
                            string a2 = args.Count > 2 ? tr.Expr(args[2]) : "NULL", a3 = args.Count > 3 ? tr.Expr(args[3]) : "NULL";
                            // Catalog and owner arguments are ignored. sp_indexes_managed always
                            // returns an empty result with only the column names, so no index is
                            // ever reported, unlike SQL Server.
                            string sql = Eq(name, "sp_columns_managed")
                                ? $"SELECT * FROM information_schema_columns WHERE ({a2} IS NULL OR TABLE_NAME = {a2}) AND ({a3} IS NULL OR COLUMN_NAME = {a3}) ORDER BY TABLE_NAME, ORDINAL_POSITION"
                                : "SELECT NULL AS constraint_catalog, NULL AS constraint_schema, NULL AS constraint_name, NULL AS table_catalog, NULL AS table_schema, NULL AS table_name, " +
                                  "NULL AS index_name, NULL AS column_name, NULL AS ordinal_position, NULL AS KeyType WHERE 0";
                            var rs = Query(sql, tr, null);
                            RowCount = rs.Rows.Count;
                            return new StatementResult { Rows = rs, RowCount = rs.Rows.Count };
                        }
                        throw new SqlServerError(2812, $"Could not find stored procedure '{name}'.");
                    }
                default:
                    throw new SqlServerError(102, $"The stand-in does not support the statement {st.GetType().Name}.", 15);
            }
        }

        StatementResult Count(int n)
        {
            RowCount = n;
            return new StatementResult { RowCount = n };
        }

        void SetVar(Dictionary<string, Variable> vars, string name, ScalarExpression e)
        {
            var tr = new Translator(this, vars);
            string sql = "SELECT " + tr.Expr(e);
            var t = tr.TypeOf(e);
            var rs = Query(sql, tr, new List<OutCol> { new OutCol { Name = "", Type = t } });
            Assign(vars, name, rs.Rows[0][0]);
        }

        void Assign(Dictionary<string, Variable> vars, string name, object value)
        {
            if (!vars.TryGetValue(name, out var v)) throw new SqlServerError(137, $"Must declare the scalar variable \"{name}\".");
            v.Value = value == null ? null : v.Type.FromStorage(TypeDesc.ToStorage(value));
        }

        SqliteCommand Command(string sql, Translator tr)
        {
            var cmd = Conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var b in tr.Binds) cmd.Parameters.AddWithValue(b.Key, b.Value);
            return cmd;
        }

        int NonQuery(string sql, Translator tr)
        {
            using var cmd = Command(sql, tr);
            return cmd.ExecuteNonQuery();
        }

        ResultSet Query(string sql, Translator tr, List<OutCol> cols)
        {
            using var cmd = Command(sql, tr);
            using var r = cmd.ExecuteReader();
            int n = r.FieldCount;
            var decl = new TypeDesc[n];
            var names = new string[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = cols != null && cols.Count == n ? cols[i].Name : r.GetName(i);
                decl[i] = cols != null && cols.Count == n ? cols[i].Type : null;
                if (decl[i] == null)
                    try { decl[i] = TypeDesc.Parse(r.GetDataTypeName(i)) is TypeDesc d && !IsStorageName(r.GetDataTypeName(i)) ? d : null; } catch (Exception) { }
            }
            var raw = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                raw.Add(row);
            }
            var rs = new ResultSet();
            for (int i = 0; i < n; i++)
            {
                decl[i] ??= TypeDesc.FromValues(raw, i);
                var known = cols != null && cols.Count == n ? cols[i] : null;
                // Every column is sent as nullable: SqlClient misreads values of columns flagged NOT NULL.
                rs.Columns.Add(decl[i].ToColumn(names[i], true, known?.Identity == true));
            }
            foreach (var row in raw)
            {
                for (int i = 0; i < n; i++) row[i] = decl[i].FromStorage(row[i]);
                rs.Rows.Add(row);
            }
            // Column sizes are raised after the rows are read, from the values seen, whereas SQL
            // Server fixes column metadata from the query before sending any row.
            foreach (var c in rs.Columns) Widen(c, rs.Rows, rs.Columns.IndexOf(c));
            return rs;
        }

        /// <summary>A column whose values outgrow the size its expression was given (a UNION, a CASE) is declared wide enough.</summary>
        static void Widen(ColumnInfo c, List<object[]> rows, int i)
        {
            foreach (var row in rows)
            {
                switch (row[i])
                {
                    case string s when c.Length >= 0 && s.Length > c.Length:
                        c.Length = s.Length > (c.Type == SqlType.NVarChar || c.Type == SqlType.NChar ? 4000 : 8000) ? -1 : s.Length;
                        if (c.Type == SqlType.Char) c.Type = SqlType.VarChar;
                        if (c.Type == SqlType.NChar) c.Type = SqlType.NVarChar;
                        break;
                    case byte[] b when c.Length >= 0 && b.Length > c.Length:
                        c.Length = b.Length > 8000 ? -1 : b.Length;
                        if (c.Type == SqlType.Binary) c.Type = SqlType.VarBinary;
                        break;
                    case decimal m:
                        int digits = decimal.Truncate(Math.Abs(m)).ToString(System.Globalization.CultureInfo.InvariantCulture).Length;
                        if (digits + c.Scale > c.Precision) c.Precision = 38;
                        break;
                }
            }
        }

        /// <summary>SQLite names a value's storage class where a column has no declared type.</summary>
        static bool IsStorageName(string n) => n.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) || n.Equals("REAL", StringComparison.OrdinalIgnoreCase)
            || n.Equals("TEXT", StringComparison.OrdinalIgnoreCase) || n.Equals("BLOB", StringComparison.OrdinalIgnoreCase);
    }
}
