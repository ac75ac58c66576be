// Replacement base classes for the OleDb and SqlClient stand-ins: ADO.NET connection, command,
// parameter and transaction that hand on to SQLite (see SqliteEngine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Mono.Data.Sqlite;

namespace OBMEVAN.Stubs.Data
{
    public abstract class SqliteBackedConnection : DbConnection
    {
        private string _connectionString;
        internal SqliteConnection Inner;
        internal SqlDialect Dialect;

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Always empty, where a real SQL Server connection reports its Initial Catalog.
        /// </summary>
        public override string Database { get { return ""; } }
        public override string DataSource { get { return SqliteEngine.DatabaseFile(_connectionString, out _); } }
        public override string ServerVersion { get { return "SQLite"; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

        /// <summary>
        /// A real SqlConnection switches to the named database; this throws.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        public override void Open()
        {
            if (Inner != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            try
            {
                Inner = SqliteEngine.Open(_connectionString, out Dialect);
            }
            catch (Exception ex)
            {
                throw SqliteEngine.Wrap(ex, MakeException);
            }
        }

        public override void Close()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        protected abstract DbTransaction MakeTransaction(SqliteTransaction inner);

        internal abstract Exception MakeException(string message, Exception inner);

        /// <summary>
        /// The requested isolation level is ignored, unlike a real connection, which applies it.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            return MakeTransaction(Inner.BeginTransaction());
        }

        /// <summary>
        /// CreateCommand throws here, where a real connection returns a command bound to itself.
        /// </summary>
        protected override DbCommand CreateDbCommand() { throw new NotSupportedException(); }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }
    }

    public abstract class SqliteBackedTransaction : DbTransaction
    {
        private readonly DbConnection _connection;
        internal readonly SqliteTransaction Inner;

        protected SqliteBackedTransaction(DbConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public abstract class SqliteBackedParameter : DbParameter
    {
        private string _name = "";
        private string _sourceColumn = "";

        /// <summary>
        /// DbType, Size, Direction and IsNullable are only stored: Prepare hands SQLite just the
        /// name and value, where a real provider uses them when binding.
        /// </summary>
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return _name; } set { _name = value ?? ""; } }
        public override int Size { get; set; }
        public override string SourceColumn { get { return _sourceColumn; } set { _sourceColumn = value ?? ""; } }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public class SqliteBackedParameterCollection<T> : DbParameterCollection where T : DbParameter
    {
        private readonly List<T> _items = new List<T>();

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return _items; } }

        public override int Add(object value) { _items.Add((T)value); return _items.Count - 1; }
        public T Add(T value) { _items.Add(value); return value; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as T); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        public override int IndexOf(object value) { return _items.IndexOf(value as T); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { _items.Insert(index, (T)value); }
        public override void Remove(object value) { _items.Remove(value as T); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (T)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (T)value; }
        public new T this[int index] { get { return _items[index]; } set { _items[index] = value; } }
    }

    public abstract class SqliteBackedCommand : DbCommand
    {
        public override string CommandText { get; set; }
        /// <summary>
        /// Stored but never applied, so a statement runs without the 30-second limit a real command
        /// enforces.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;
        /// <summary>
        /// Stored but not read: Run always sends CommandText as SQL, so StoredProcedure does not
        /// call a procedure as a real command would.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Does nothing, where a real command tries to stop a running statement.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }

        private SqliteBackedConnection OpenConnection()
        {
            var connection = DbConnection as SqliteBackedConnection;
            if (connection == null || connection.Inner == null)
            {
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            }
            return connection;
        }

        private T Run<T>(Func<SqliteCommand, T> run)
        {
            SqliteBackedConnection connection = OpenConnection();
            try
            {
                var transaction = DbTransaction as SqliteBackedTransaction;
                SqliteCommand cmd = SqliteEngine.Prepare(connection.Inner, transaction == null ? null : transaction.Inner,
                    CommandText, connection.Dialect, DbParameterCollection.Cast<DbParameter>().ToList());
                return run(cmd);
            }
            catch (Exception ex)
            {
                throw SqliteEngine.Wrap(ex, connection.MakeException);
            }
        }

        public override int ExecuteNonQuery()
        {
            return Run(cmd => { using (cmd) return cmd.ExecuteNonQuery(); });
        }

        public override object ExecuteScalar()
        {
            return Run(cmd => { using (cmd) return cmd.ExecuteScalar(); });
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Run<DbDataReader>(cmd => cmd.ExecuteReader(behavior));
        }
    }
}
