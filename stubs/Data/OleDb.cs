// Replacement for System.Data.OleDb with the Microsoft Jet (Access) provider, which Mono does not
// implement: the members the program calls, handing on to SQLite (see SqliteEngine.cs). Compiled
// into OBMEVAN.dll, these types shadow System.Data's (warning CS0436).
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;
using OBMEVAN.Stubs.Data;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        SmallInt = 2, Integer = 3, Date = 7, Boolean = 11, TinyInt = 16, Binary = 128, Char = 129,
        VarChar = 200, LongVarChar = 201, VarBinary = 204, LongVarBinary = 205
    }

    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbException : DbException
    {
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class OleDbConnection : SqliteBackedConnection
    {
        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public new OleDbTransaction BeginTransaction() { return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }

        protected override DbTransaction MakeTransaction(SqliteTransaction inner) { return new OleDbTransaction(this, inner); }

        internal override Exception MakeException(string message, Exception inner) { return new OleDbException(message, inner); }

        /// <summary>
        /// Columns and Indexes schema rowsets, answered from SQLite's catalogue. The
        /// restrictions are catalog, schema, table and (for Columns) column; null leaves one open.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            var result = new DataTable(schema.ToString());
            // Only TABLE_NAME and one name column are returned, and any Guid other than Indexes is
            // answered as Columns. Real OLE DB schema rowsets carry many more columns, such as
            // catalog, schema and data type.
            result.Columns.Add("TABLE_NAME");
            result.Columns.Add(schema == OleDbSchemaGuid.Indexes ? "INDEX_NAME" : "COLUMN_NAME");
            object[] r = restrictions ?? new object[0];
            // The third restriction is taken as the table for Indexes as well. In the OLE DB
            // Indexes rowset, the third restriction is the index name and the table is the fifth.
            string table = r.Length > 2 ? r[2] as string : null;
            string column = r.Length > 3 ? r[3] as string : null;
            using (var tables = new SqliteCommand("select name from sqlite_master where type='table' and name not like 'sqlite_%'", Inner))
            using (var reader = tables.ExecuteReader())
            {
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    if (table != null && !string.Equals(table, name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    string pragma = schema == OleDbSchemaGuid.Indexes ? "index_list" : "table_info";
                    using (var info = new SqliteCommand("pragma " + pragma + "([" + name + "])", Inner))
                    using (var rows = info.ExecuteReader())
                    {
                        while (rows.Read())
                        {
                            string item = rows["name"].ToString();
                            if (column == null || string.Equals(column, item, StringComparison.OrdinalIgnoreCase))
                            {
                                result.Rows.Add(name, item);
                            }
                        }
                    }
                }
            }
            return result;
        }
    }

    public sealed class OleDbTransaction : SqliteBackedTransaction
    {
        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner) : base(connection, inner) { }
    }

    public sealed class OleDbParameter : SqliteBackedParameter
    {
        public OleDbParameter() { }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }
        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) { Size = size; }

        public OleDbType OleDbType { get; set; }
    }

    public sealed class OleDbParameterCollection : SqliteBackedParameterCollection<OleDbParameter>
    {
    }

    public sealed class OleDbCommand : SqliteBackedCommand
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public new OleDbConnection Connection { get { return (OleDbConnection)base.Connection; } set { base.Connection = value; } }
        public new OleDbParameterCollection Parameters { get { return _parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection) : this(new OleDbCommand(selectCommandText, connection)) { }
    }
}
