// SQL Server stand-in (not a part of the product): the TDS 7.x server. Answers PRELOGIN (no encryption), LOGIN7,
// SQL batches, RPC (sp_executesql, sp_prepexec/sp_execute, sp_reset_connection), transaction-manager requests and
// attention; hands the statements to an ISqlEngine session, one per connection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    sealed class TdsServer
    {
        readonly ISqlEngine engine;
        readonly TcpListener listener;

        public TdsServer(ISqlEngine engine, int port)
        {
            this.engine = engine;
            // Binds to the loopback address only, so connections from other machines are refused,
            // unlike SQL Server, which listens on the addresses it is configured for.
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Start()
        {
            listener.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Run()
        {
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new TdsConnection(engine, client).Serve()) { IsBackground = true }.Start();
            }
        }
    }

    sealed class TdsConnection
    {
        const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
        const int MORE = 0x1, ERROR = 0x2, COUNT = 0x10, ATTN = 0x20;
        const int SELECT = 0xC1, DML = 0xC5;

        readonly ISqlEngine engine;
        readonly TcpClient client;
        TdsStream io;
        ISqlSession session;
        bool clientTx;
        long txId;
        bool attention;
        readonly Dictionary<int, (string sql, string decl)> prepared = new Dictionary<int, (string, string)>();
        int lastHandle;
        static readonly IReadOnlyList<SqlParam> NoParams = new SqlParam[0];

        public TdsConnection(ISqlEngine engine, TcpClient client)
        {
            this.engine = engine;
            this.client = client;
        }

        public void Serve()
        {
            try
            {
                io = new TdsStream(client.GetStream());
                while (true)
                {
                    var m = io.Read();
                    if (m == null) break;
                    attention = false;
                    switch (m.Type)
                    {
                        // The client's PRELOGIN options are not read; the fixed reply always
                        // refuses encryption, whereas SQL Server reads them and can negotiate an
                        // encrypted connection.
                        case 18: PreLogin(); break;
                        case 16: if (!Login(m.Data)) return; break;
                        case 6: Done(DONE, ATTN, 0, 0); io.EndMessage(); break;
                        case 1: case 3: case 14:
                            if (session == null) return;
                            if ((m.Status & 0x18) != 0) Reset((m.Status & 0x08) != 0);
                            var r = new TdsIn(m.Data);
                            int headers = r.I32();
                            r.Pos = Math.Max(4, headers);
                            if (m.Type == 1) Batch(r.Str(r.Left / 2));
                            else if (m.Type == 3) Rpc(r);
                            else TransactionRequest(r);
                            if (attention) Done(DONE, ATTN, 0, 0);
                            io.EndMessage();
                            break;
                        default: return;
                    }
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("connection failed: " + e); }
            finally
            {
                try { session?.Dispose(); } catch (Exception) { }
                client.Close();
            }
        }

        void PreLogin()
        {
            // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS (off)
            var opts = new (byte token, byte[] data)[]
            {
                (0, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }),
                (3, new byte[0]), (4, new byte[] { 0 })
            };
            int off = opts.Length * 5 + 1;
            foreach (var o in opts)
            {
                io.B(o.token); io.B((byte)(off >> 8)); io.B((byte)off);
                io.B((byte)(o.data.Length >> 8)); io.B((byte)o.data.Length);
                off += o.data.Length;
            }
            io.B(0xFF);
            foreach (var o in opts) io.Bytes(o.data);
            io.EndMessage();
        }

        /// <summary>
        /// The login's user name and password are never checked, so any credentials open a session,
        /// unlike SQL Server, which rejects a failed login with error 18456.
        /// </summary>
        bool Login(byte[] data)
        {
            var r = new TdsIn(data);
            r.Pos = 4;
            uint tdsVersion = (uint)r.I32();
            int packetSize = r.I32();
            string Field(int at) { r.Pos = at; int off = r.U16(), len = r.U16(); r.Pos = off; return r.Str(len); }
            string database = Field(68);
            if (database == "") database = "master";
            try
            {
                session = engine.Open(database);
            }
            catch (Exception e)
            {
                var err = e as SqlServerError ?? new SqlServerError(4060, $"Cannot open database \"{database}\" requested by the login. " + e.Message, 11);
                Error(err);
                Done(DONE, ERROR, 0, 0);
                io.EndMessage();
                return false;
            }
            EnvChange(1, session.Database, "master");
            io.Token(0xE3, t => { t.B(7); t.B(5); t.Bytes(TdsTypes.Collation); t.B(0); });
            EnvChange(2, "us_english", "");
            io.Token(0xAD, t =>
            {
                t.B(1);
                t.B((byte)(tdsVersion >> 24)); t.B((byte)(tdsVersion >> 16)); t.B((byte)(tdsVersion >> 8)); t.B((byte)tdsVersion);
                t.BVarchar("Microsoft SQL Server");
                t.B(11); t.B(0); t.B(0x08); t.B(0x34);
            });
            if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
            EnvChange(4, packetSize.ToString(), "4096");
            Done(DONE, 0, 0, 0);
            io.EndMessage();
            io.PacketSize = packetSize;
            return true;
        }

        /// <summary>
        /// Only an open transaction is rolled back here, whereas SQL Server's connection reset also
        /// drops temporary objects and restores the session's settings.
        /// </summary>
        void Reset(bool rollback)
        {
            if (rollback && session.TransactionDepth > 0)
            {
                try { session.RollbackTransaction(null); } catch (SqlServerError) { }
            }
            if (rollback) clientTx = false;
            io.Token(0xE3, t => { t.B(18); t.B(0); t.B(0); });
        }

        void EnvChange(byte type, string now, string old) => io.Token(0xE3, t => { t.B(type); t.BVarchar(now); t.BVarchar(old); });

        void Done(byte token, int status, int curCmd, long count)
        {
            io.B(token); io.U16(status); io.U16(curCmd); io.I64(count);
        }

        void Error(SqlServerError e)
        {
            io.Token(0xAA, t =>
            {
                t.I32(e.Number); t.B(e.State); t.B(e.Class);
                t.UsVarchar(e.Message); t.BVarchar("SQLSTANDIN"); t.BVarchar(""); t.I32(1);
            });
        }

        /// <summary>Tells the client of a transaction that a batch or request began or ended.</summary>
        void SyncTransaction(bool commit)
        {
            int depth = session.TransactionDepth;
            if (depth > 0 && !clientTx)
            {
                clientTx = true;
                txId++;
                io.Token(0xE3, t => { t.B(8); t.B(8); t.I64(txId); t.B(0); });
            }
            else if (depth == 0 && clientTx)
            {
                clientTx = false;
                io.Token(0xE3, t => { t.B(commit ? (byte)9 : (byte)10); t.B(0); t.B(8); t.I64(txId); });
            }
        }

        void Batch(string sql)
        {
            int status = Run(sql, NoParams, false);
            if (attention) return;
            SyncTransaction(true);
            Done(DONE, status, 0, 0);
        }

        /// <summary>Runs a batch; writes each statement's rows and its done token (DONE_MORE, as the last token is
        /// the caller's). Returns the status of the closing done token (DONE_ERROR after a failure).</summary>
        int Run(string sql, IReadOnlyList<SqlParam> ps, bool inProc)
        {
            byte token = inProc ? DONEINPROC : DONE;
            IEnumerator<StatementResult> en = null;
            try
            {
                en = session.Execute(sql, ps).GetEnumerator();
                while (en.MoveNext())
                {
                    var res = en.Current;
                    if (res.Rows != null)
                    {
                        WriteRows(res.Rows);
                        if (attention) return ATTN;
                        Done(token, MORE | COUNT, SELECT, res.Rows.Rows.Count);
                    }
                    else if (res.RowCount >= 0) Done(token, MORE | COUNT, DML, res.RowCount);
                    io.Pump();
                }
                return 0;
            }
            catch (Exception e)
            {
                Error(e as SqlServerError ?? new SqlServerError(50000, e.Message));
                return ERROR;
            }
            finally
            {
                try { en?.Dispose(); } catch (Exception) { }
            }
        }

        void WriteRows(ResultSet rs)
        {
            io.B(0x81);
            io.U16(rs.Columns.Count);
            foreach (var c in rs.Columns) TdsTypes.WriteColumn(io, c);
            int n = 0;
            foreach (var row in rs.Rows)
            {
                int start = io.Length;
                try
                {
                    io.B(0xD1);
                    for (int i = 0; i < rs.Columns.Count; i++) TdsTypes.WriteValue(io, rs.Columns[i], i < row.Length ? row[i] : null);
                }
                catch (Exception)
                {
                    io.Truncate(start);
                    throw;
                }
                if (++n % 64 == 0)
                {
                    io.Pump();
                    if (io.DataAvailable && (attention = io.Read()?.Type == 6)) return;
                }
            }
        }

        void Rpc(TdsIn r)
        {
            while (r.Left > 0)
            {
                int nameLen = r.U16();
                string proc = nameLen == 0xFFFF ? null : r.Str(nameLen);
                int procId = nameLen == 0xFFFF ? r.U16() : 0;
                r.U16();
                var ps = new List<SqlParam>();
                var outputs = new List<int>();
                while (r.Left > 0 && r.U8() is var b && b != 0x80 && b != 0xFF && b != 0xFE)
                {
                    r.Pos--;
                    ps.Add(TdsTypes.ReadParam(r, out bool output));
                    if (output) outputs.Add(ps.Count - 1);
                }
                string name = (proc ?? "").ToLowerInvariant();
                if (name.StartsWith("sys.") || name.StartsWith("dbo.")) name = name.Substring(4);
                if (procId == 10) name = "sp_executesql";
                else if (procId == 12) name = "sp_execute";
                else if (procId == 13) name = "sp_prepexec";
                else if (procId == 11) name = "sp_prepare";
                else if (procId == 15) name = "sp_unprepare";
                int status = 0;
                switch (name)
                {
                    case "sp_executesql":
                        status = Run(Text(ps, 0), ps.Skip(Decl(ps, 1) ? 2 : 1).ToList(), true);
                        break;
                    case "sp_prepexec":
                    case "sp_prepare":
                        {
                            // @handle output, @params, @stmt, then the values
                            prepared[++lastHandle] = (Text(ps, 2), Text(ps, 1));
                            ReturnInt(0, ps[0].Name, lastHandle);
                            if (name == "sp_prepexec") status = Run(Text(ps, 2), ps.Skip(3).ToList(), true);
                            break;
                        }
                    case "sp_execute":
                        status = prepared.TryGetValue(Convert.ToInt32(ps[0].Value), out var st)
                            ? Run(st.sql, ps.Skip(1).ToList(), true)
                            : Fail(new SqlServerError(8179, "Could not find prepared statement with handle " + ps[0].Value + "."));
                        break;
                    case "sp_unprepare":
                        prepared.Remove(Convert.ToInt32(ps[0].Value));
                        break;
                    case "sp_reset_connection":
                        Reset(true);
                        break;
                    default:
                        status = Run("EXEC " + proc + " " + string.Join(", ", ps.Where(p => p.Name != "").Select(p => p.Name + " = " + p.Name)),
                            ps, true);
                        break;
                }
                if (attention) return;
                // The return status is 0 on success and -6 on failure, whatever the procedure
                // returned. The output parameters gathered above get no RETURNVALUE token, except
                // the prepare handle. SQL Server sends the procedure's own return value and every
                // output value.
                io.B(0x79); io.I32(status == 0 ? 0 : -6);
                SyncTransaction(true);
                Done(DONEPROC, status | (r.Left > 0 ? MORE : 0), 0xE0, 0);
            }
        }

        int Fail(SqlServerError e) { Error(e); return ERROR; }

        static string Text(List<SqlParam> ps, int i) => i < ps.Count ? ps[i].Value as string ?? "" : "";

        /// <summary>Whether the second sp_executesql parameter is the declaration list (unnamed or named @params).</summary>
        static bool Decl(List<SqlParam> ps, int i) =>
            ps.Count > i && ps[i].Value is string && (ps[i].Name == "" || ps[i].Name.Equals("@params", StringComparison.OrdinalIgnoreCase));

        void ReturnInt(int ordinal, string name, int value)
        {
            io.B(0xAC); io.U16(ordinal); io.BVarchar(name); io.B(1); io.I32(0); io.U16(0);
            io.B(0x26); io.B(4); io.B(4); io.I32(value);
        }

        /// <summary>Transaction names come as a byte count of UTF-16 bytes, then the bytes.</summary>
        static string TxName(TdsIn r) => r.Str(r.U8() / 2);

        void TransactionRequest(TdsIn r)
        {
            int type = r.U16();
            int status = 0;
            bool commit = true;
            try
            {
                switch (type)
                {
                    // The isolation-level byte of the begin request is read past and not applied,
                    // whereas SQL Server starts the transaction at that level.
                    case 5: r.U8(); session.BeginTransaction(r.Left > 0 ? TxName(r) : null); break;
                    case 7:
                    case 8:
                        {
                            string name = r.Left > 0 ? TxName(r) : null;
                            int flags = r.Left > 0 ? r.U8() : 0;
                            if (type == 7) session.CommitTransaction(name);
                            else { session.RollbackTransaction(name); commit = false; }
                            if ((flags & 1) != 0)
                            {
                                SyncTransaction(commit);
                                if (r.Left > 0) r.U8();
                                session.BeginTransaction(r.Left > 0 ? TxName(r) : null);
                            }
                            break;
                        }
                    case 9:
                        foreach (var _ in session.Execute("SAVE TRANSACTION " + TxName(r), NoParams)) { }
                        break;
                    // Other request types, such as propagating or promoting a distributed
                    // transaction, fail with error 50000 here, while SQL Server serves them.
                    default: throw new SqlServerError(50000, "transaction request " + type + " not supported");
                }
            }
            catch (Exception e)
            {
                Error(e as SqlServerError ?? new SqlServerError(50000, e.Message));
                status = ERROR;
            }
            SyncTransaction(commit);
            Done(DONE, status, 0, 0);
        }
    }
}
