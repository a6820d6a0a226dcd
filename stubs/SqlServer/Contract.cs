// SQL Server stand-in (not a part of the product): the contract between the TDS front end
// (Tds*.cs, Program.cs) and the T-SQL engine that runs the statements on SQLite (Engine*.cs).
using System;
using System.Collections.Generic;

namespace SqlServerStandIn
{
    /// <summary>SQL Server types of columns and parameters as the stand-in speaks them.</summary>
    public enum SqlType
    {
        Bit, TinyInt, SmallInt, Int, BigInt, Decimal, Numeric, Money, SmallMoney, Float, Real,
        DateTime, SmallDateTime, Date, Time, DateTime2,
        Char, VarChar, Text, NChar, NVarChar, NText, Binary, VarBinary, Image, UniqueIdentifier
    }

    /// <summary>Metadata of one result column. Values in rows are bool, byte, short, int, long,
    /// decimal, double, float, DateTime, TimeSpan, string, byte[], Guid, or null for NULL.</summary>
    public sealed class ColumnInfo
    {
        public string Name;
        public SqlType Type;
        /// <summary>Characters (or bytes for binary) for sized types; -1 for MAX/text/ntext/image.</summary>
        public int Length;
        public byte Precision;
        public byte Scale;
        public bool Nullable = true;
        public bool IsIdentity;
    }

    /// <summary>A parameter of an RPC call (sp_executesql), name with its leading @.</summary>
    public sealed class SqlParam
    {
        public string Name;
        public SqlType Type;
        public object Value;
        public int Length;
        public byte Precision;
        public byte Scale;
    }

    public sealed class ResultSet
    {
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>The outcome of one statement of a batch.</summary>
    public sealed class StatementResult
    {
        /// <summary>The rows a SELECT returns; null for a statement that returns none.</summary>
        public ResultSet Rows;
        /// <summary>Rows affected or returned; -1 where SQL Server sends no count (SET, DDL, control flow).</summary>
        public int RowCount = -1;
    }

    /// <summary>A T-SQL error, sent to the client as an ERROR token (SqlClient raises SqlException).</summary>
    public sealed class SqlServerError : Exception
    {
        public int Number { get; }
        public byte Class { get; }
        public byte State { get; }

        public SqlServerError(int number, string message, byte @class = 16, byte state = 1)
            : base(message)
        {
            Number = number;
            Class = @class;
            State = state;
        }
    }

    /// <summary>One client connection's session on one database.</summary>
    public interface ISqlSession : IDisposable
    {
        string Database { get; }

        /// <summary>Runs a batch statement by statement and yields each statement's result as soon as it is done.
        /// Throws SqlServerError (while enumerating) at the first failing statement.</summary>
        IEnumerable<StatementResult> Execute(string batch, IReadOnlyList<SqlParam> parameters);

        /// <summary>Transaction-manager requests; name may be null or empty.</summary>
        void BeginTransaction(string name);
        void CommitTransaction(string name);
        void RollbackTransaction(string name);

        /// <summary>@@TRANCOUNT as the client sees it.</summary>
        int TransactionDepth { get; }
    }

    public interface ISqlEngine
    {
        /// <summary>Opens a session on a database (one SQLite file per database name, created on first use
        /// and then loaded with the start script).</summary>
        ISqlSession Open(string database);
    }
}
