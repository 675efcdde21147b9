// Stand-in for SQL Server (not the real product): the types that join the TDS layer (Tds*.cs)
// to the engine that runs T-SQL on PostgreSQL (Engine*.cs). Results are materialised.
using System;
using System.Collections.Generic;

namespace SqlServerStandIn
{
    /// <summary>SQL Server column/parameter types the TDS layer can write.</summary>
    public enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Float, Real, Money, DateTime, DateTime2, Date, Time, DateTimeOffset, NVarChar, VarBinary, UniqueIdentifier }

    public sealed class ColumnInfo
    {
        public string Name = "";
        public SqlType Type;
        public byte Precision = 18, Scale;    // Decimal (and DateTime2/Time scale)
        public int MaxLength = -1;            // NVarChar chars / VarBinary bytes; -1 = max (PLP)
    }

    /// <summary>One item of a batch's outcome, in order.</summary>
    public abstract class SqlResult { }

    /// <summary>A result set: COLMETADATA + ROWs + DONE(IN PROC) with the row count.</summary>
    public sealed class RowsResult : SqlResult
    {
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public List<object?[]> Rows = new List<object?[]>();   // null = NULL; CLR values: int, long, short, byte, bool, decimal, double, float, DateTime, DateTimeOffset, TimeSpan, string, byte[], Guid
    }

    /// <summary>A statement without rows (INSERT/UPDATE/DELETE/DDL...): DONE(IN PROC) with count.</summary>
    public sealed class CountResult : SqlResult
    {
        public long RowCount; public bool HasCount = true;
    }

    /// <summary>An error: ERROR token (then DONE with error flag). Number 50000 for generic, 2601/2627 unique violations.</summary>
    public sealed class ErrorResult : SqlResult
    {
        public int Number = 50000; public byte Severity = 16; public byte State = 1; public string Message = ""; public string Procedure = ""; public int Line = 1;
    }

    /// <summary>An RPC procedure's end: output parameter values (RETURNVALUE tokens) and RETURNSTATUS.</summary>
    public sealed class ProcEndResult : SqlResult
    {
        public int ReturnStatus;
        public List<(RpcParam Param, object? Value)> Outputs = new List<(RpcParam, object?)>();
    }

    public sealed class RpcParam
    {
        public string Name = "";              // with '@', may be "" for positional
        public ColumnInfo Type = new ColumnInfo();
        public object? Value;                 // decoded CLR value as above
        public bool IsOutput;
    }

    /// <summary>
    /// Implemented by the engine: one instance per TDS connection, owning one PostgreSQL connection.
    /// </summary>
    public interface ISqlSession : IDisposable
    {
        /// <summary>LOGIN7: the database named by Initial Catalog ("" = master).</summary>
        void Open(string database);
        string Database { get; }
        /// <summary>A SQLBatch packet's text.</summary>
        IEnumerable<SqlResult> ExecuteBatch(string tsql);
        /// <summary>An RPC packet: procName is the name (or "sp_executesql" for ProcID 10 etc.).</summary>
        IEnumerable<SqlResult> ExecuteRpc(string procName, IList<RpcParam> parameters);
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        bool InTransaction { get; }
        /// <summary>Pooled connection reset (RESETCONNECTION flag): roll back, drop #temp, back to login database.</summary>
        void Reset();
    }
}
