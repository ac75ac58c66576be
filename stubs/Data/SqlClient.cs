// Replacement for System.Data.SqlClient (SQL Server), which cannot be had here: the members the
// program calls, handing on to SQLite (see SqliteEngine.cs). Compiled into OBMEVAN.dll, these
// types shadow System.Data's (warning CS0436).
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;
using OBMEVAN.Stubs.Data;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Unlike the real SqlException, which has no public constructor, this one is built directly
    /// and carries only a message and the inner exception, with no Number or Errors.
    /// </summary>
    public sealed class SqlException : DbException
    {
        public SqlException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class SqlConnection : SqliteBackedConnection
    {
        public SqlConnection() { }
        /// <summary>
        /// The real constructor rejects a malformed connection string at once; this one stores any
        /// string unchecked until Open.
        /// </summary>
        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        public new SqlTransaction BeginTransaction() { return (SqlTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }

        protected override DbTransaction MakeTransaction(SqliteTransaction inner) { return new SqlTransaction(this, inner); }

        internal override Exception MakeException(string message, Exception inner) { return new SqlException(message, inner); }
    }

    public sealed class SqlTransaction : SqliteBackedTransaction
    {
        internal SqlTransaction(SqlConnection connection, SqliteTransaction inner) : base(connection, inner) { }
    }

    public sealed class SqlParameter : SqliteBackedParameter
    {
        public SqlParameter() { }
        public SqlParameter(string name, object value) { ParameterName = name; Value = value; }
        public SqlParameter(string name, SqlDbType dbType) { ParameterName = name; SqlDbType = dbType; }
        public SqlParameter(string name, SqlDbType dbType, int size) : this(name, dbType) { Size = size; }

        public SqlDbType SqlDbType { get; set; }
    }

    public sealed class SqlParameterCollection : SqliteBackedParameterCollection<SqlParameter>
    {
    }

    public sealed class SqlCommand : SqliteBackedCommand
    {
        private readonly SqlParameterCollection _parameters = new SqlParameterCollection();

        public SqlCommand() { }
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }

        public new SqlConnection Connection { get { return (SqlConnection)base.Connection; } set { base.Connection = value; } }
        public new SqlParameterCollection Parameters { get { return _parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
    }

    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlDataAdapter(string selectCommandText, SqlConnection connection) : this(new SqlCommand(selectCommandText, connection)) { }
    }
}
