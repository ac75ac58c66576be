// Stand-in for ADODB, the ActiveX Data Objects COM library (msado15), which cannot be had under
// Mono: the connection, recordset, field and parameter members the program calls, with the enums
// it uses, on the same SQLite engine as the OleDb and SqlClient replacements (SqliteEngine.cs).
// A recordset keeps its rows in memory; AddNew/Update insert or update the row in its table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using OBMEVAN.Stubs.Data;

namespace ADODB
{
    public enum CommandTypeEnum { adCmdText = 1, adCmdTable = 2 }
    public enum ExecuteOptionEnum { adExecuteNoRecords = 128 }
    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }
    public enum CursorTypeEnum { adOpenKeyset = 1 }
    public enum LockTypeEnum { adLockReadOnly = 1, adLockOptimistic = 3 }
    public enum SearchDirectionEnum { adSearchForward = 1 }
    public enum ParameterDirectionEnum { adParamInput = 1 }
    public enum EventStatusEnum { adStatusOK = 1, adStatusErrorsOccurred = 2, adStatusCantDeny = 3, adStatusCancel = 4, adStatusUnwantedEvent = 5 }

    public enum DataTypeEnum
    {
        adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7,
        adBSTR = 8, adIDispatch = 9, adError = 10, adBoolean = 11, adVariant = 12, adIUnknown = 13,
        adDecimal = 14, adTinyInt = 16, adUnsignedTinyInt = 17, adUnsignedSmallInt = 18, adUnsignedInt = 19,
        adBigInt = 20, adUnsignedBigInt = 21, adFileTime = 64, adGUID = 72, adBinary = 128, adChar = 129,
        adWChar = 130, adNumeric = 131, adUserDefined = 132, adDBDate = 133, adDBTime = 134,
        adDBTimeStamp = 135, adChapter = 136, adPropVariant = 138, adVarNumeric = 139, adVarChar = 200,
        adLongVarChar = 201, adVarWChar = 202, adLongVarWChar = 203, adVarBinary = 204, adLongVarBinary = 205
    }

    public class Error
    {
    }

    public delegate void ConnectionEvents_BeginTransCompleteEventHandler(int TransactionLevel, Error pError, ref EventStatusEnum adStatus, Connection pConnection);
    public delegate void ConnectionEvents_CommitTransCompleteEventHandler(Error pError, ref EventStatusEnum adStatus, Connection pConnection);
    public delegate void ConnectionEvents_RollbackTransCompleteEventHandler(Error pError, ref EventStatusEnum adStatus, Connection pConnection);

    public class Connection
    {
        internal SqliteConnection Inner;
        internal SqliteTransaction Transaction;
        internal SqlDialect Dialect;

        public string ConnectionString { get; set; }

        public int State { get { return Inner == null ? (int)ObjectStateEnum.adStateClosed : (int)ObjectStateEnum.adStateOpen; } }

        public event ConnectionEvents_BeginTransCompleteEventHandler BeginTransComplete;
        public event ConnectionEvents_CommitTransCompleteEventHandler CommitTransComplete;
        public event ConnectionEvents_RollbackTransCompleteEventHandler RollbackTransComplete;

        /// <summary>An empty connection string opens the one set on ConnectionString.</summary>
        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                this.ConnectionString = ConnectionString;
            }
            // UserID, Password and Options are ignored here, unlike ADO, where a user and password
            // passed as arguments are used for the connection.
            Inner = SqliteEngine.Open(this.ConnectionString, out Dialect);
        }

        public Recordset Execute(string CommandText, out object RecordsAffected, int Options)
        {
            CheckOpen();
            using (SqliteCommand cmd = SqliteEngine.Prepare(Inner, Transaction, CommandText, Dialect, new List<System.Data.Common.DbParameter>()))
            {
                RecordsAffected = cmd.ExecuteNonQuery();
            }
            // This always returns null and ignores Options, unlike ADO, whose Execute returns a
            // Recordset for a row-returning command; every text is run with ExecuteNonQuery.
            return null;
        }

        public int BeginTrans()
        {
            CheckOpen();
            Transaction = Inner.BeginTransaction();
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            // The handler is given a null Error and adStatusOK, and the Error type in this stub
            // has no members, unlike ADO's Error.
            BeginTransComplete?.Invoke(1, null, ref status, this);
            // This always returns 1, whereas ADO returns the nesting level of the new transaction.
            return 1;
        }

        public void CommitTrans()
        {
            Transaction.Commit();
            Transaction = null;
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            CommitTransComplete?.Invoke(null, ref status, this);
        }

        public void RollbackTrans()
        {
            Transaction.Rollback();
            Transaction = null;
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            RollbackTransComplete?.Invoke(null, ref status, this);
        }

        public void Close()
        {
            CheckOpen();
            // A pending transaction is rolled back silently here, while ADO raises an error when
            // Close is called during a transaction.
            if (Transaction != null)
            {
                Transaction.Rollback();
                Transaction = null;
            }
            Inner.Dispose();
            Inner = null;
        }

        internal void CheckOpen()
        {
            if (Inner == null)
            {
                throw new InvalidOperationException("Operation is not allowed when the object is closed.");
            }
        }
    }

    public class ConnectionClass : Connection
    {
    }

    public class Field
    {
        private readonly Recordset _owner;

        internal Field(Recordset owner, string name)
        {
            _owner = owner;
            Name = name;
        }

        public string Name { get; private set; }

        public object Value
        {
            get { return _owner.Current()[Name]; }
            set
            {
                _owner.Current()[Name] = value ?? DBNull.Value;
                _owner.Assigned.Add(Name);
            }
        }
    }

    public class Fields
    {
        private readonly Recordset _owner;

        internal Fields(Recordset owner)
        {
            _owner = owner;
        }

        public int Count { get { return _owner.Columns.Count; } }

        public Field this[object Index]
        {
            get
            {
                string name = Index is string ? _owner.Columns.Find(c => string.Equals(c, (string)Index, StringComparison.OrdinalIgnoreCase))
                                              : _owner.Columns[Convert.ToInt32(Index)];
                if (name == null)
                {
                    throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
                }
                return new Field(_owner, name);
            }
        }
    }

    public class Recordset
    {
        private const string RowId = "__rowid";
        private Connection _connection;
        private string _table;
        private DataTable _rows;
        private int _position;
        private DataRow _newRow;
        internal List<string> Columns = new List<string>();
        internal HashSet<string> Assigned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public Fields Fields { get { return new Fields(this); } }

        public int State { get { return _rows == null ? (int)ObjectStateEnum.adStateClosed : (int)ObjectStateEnum.adStateOpen; } }

        public int RecordCount { get { return _rows.Rows.Count; } }

        public bool BOF { get { return _rows.Rows.Count == 0 || _position < 0; } }

        public bool EOF { get { return _newRow == null && (_rows.Rows.Count == 0 || _position >= _rows.Rows.Count); } }

        /// <summary>
        /// Opens a table (adCmdTable, or a bare name) or a query. A table, and a query of the form
        /// "select * from T ...", can take AddNew and Update.
        /// </summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            // CursorType and LockType are ignored: all rows are read into memory, and a table
            // source accepts AddNew and Update even under adLockReadOnly, which ADO would refuse.
            _connection = (Connection)ActiveConnection;
            _connection.CheckOpen();
            string source = Source.ToString().Trim();
            string sql;
            Match select = Regex.Match(source, @"^select\s+\*\s+from\s+\[?(\w+)\]?(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (Options == (int)CommandTypeEnum.adCmdTable || Regex.IsMatch(source, @"^\[?\w+\]?$"))
            {
                _table = source.Trim('[', ']');
                sql = "select rowid as " + RowId + ", * from [" + _table + "]";
            }
            else if (select.Success)
            {
                _table = select.Groups[1].Value;
                sql = "select rowid as " + RowId + ", * from [" + _table + "]" + select.Groups[2].Value;
            }
            else
            {
                _table = null;
                sql = source;
            }
            _rows = new DataTable();
            using (SqliteCommand cmd = SqliteEngine.Prepare(_connection.Inner, _connection.Transaction, sql, _connection.Dialect, new List<System.Data.Common.DbParameter>()))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    _rows.Columns.Add(reader.GetName(i), typeof(object));
                    if (reader.GetName(i) != RowId)
                    {
                        Columns.Add(reader.GetName(i));
                    }
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    _rows.Rows.Add(values);
                }
            }
            _position = 0;
        }

        internal DataRow Current()
        {
            if (_newRow != null)
            {
                return _newRow;
            }
            if (BOF || EOF)
            {
                throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            }
            return _rows.Rows[_position];
        }

        public void AddNew(object FieldList, object Values)
        {
            // FieldList and Values are ignored here, as are Fields and Values in Update, whereas
            // ADO assigns them to the new or current record.
            if (_table == null)
            {
                throw new InvalidOperationException("The recordset does not support updating.");
            }
            _newRow = _rows.NewRow();
            Assigned.Clear();
        }

        /// <summary>Writes the new or changed row to the table.</summary>
        public void Update(object Fields, object Values)
        {
            DataRow row = Current();
            var names = new List<string>(Assigned);
            var parameters = new List<System.Data.Common.DbParameter>();
            foreach (string name in names)
            {
                parameters.Add(new System.Data.OleDb.OleDbParameter("@" + parameters.Count, row[name]));
            }
            string sql;
            if (_newRow != null)
            {
                sql = string.Format("insert into [{0}] ({1}) values ({2})", _table,
                    string.Join(",", names.ConvertAll(n => "[" + n + "]")), string.Join(",", names.ConvertAll(n => "?")));
                if (names.Count == 0)
                {
                    sql = string.Format("insert into [{0}] default values", _table);
                }
            }
            else
            {
                if (names.Count == 0)
                {
                    return;
                }
                sql = string.Format("update [{0}] set {1} where rowid=?", _table, string.Join(",", names.ConvertAll(n => "[" + n + "]=?")));
                parameters.Add(new System.Data.OleDb.OleDbParameter("@" + parameters.Count, Convert.ToInt64(row[RowId])));
            }
            using (SqliteCommand cmd = SqliteEngine.Prepare(_connection.Inner, _connection.Transaction, sql, SqlDialect.Access, parameters))
            {
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select last_insert_rowid()";
                cmd.Parameters.Clear();
                if (_newRow != null)
                {
                    _newRow[RowId] = cmd.ExecuteScalar();
                }
            }
            if (_newRow != null)
            {
                _rows.Rows.Add(_newRow);
                _position = _rows.Rows.Count - 1;
                _newRow = null;
            }
            Assigned.Clear();
        }

        public void CancelUpdate()
        {
            if (_newRow == null && !EOF && !BOF)
            {
                _rows.Rows[_position].RejectChanges();
            }
            _newRow = null;
            Assigned.Clear();
        }

        /// <summary>Moves to the next row, from the current one, whose column equals the value of "column=value".</summary>
        public void Find(string Criteria, int SkipRecords, SearchDirectionEnum SearchDirection, object Start)
        {
            // Only a single column=value test is understood here. SearchDirection and Start are
            // ignored, and the search always runs forward. ADO also accepts other comparison
            // operators, a backward search and a bookmark to start from.
            Match m = Regex.Match(Criteria, @"^\s*\[?(\w+)\]?\s*=\s*'?(.*?)'?\s*$");
            if (!m.Success)
            {
                throw new ArgumentException("Arguments are of the wrong type, are out of acceptable range, or are in conflict with one another.");
            }
            for (int i = _position + SkipRecords; i >= 0 && i < _rows.Rows.Count; i++)
            {
                if (Equal(_rows.Rows[i][m.Groups[1].Value], m.Groups[2].Value))
                {
                    _position = i;
                    return;
                }
            }
            _position = _rows.Rows.Count;
        }

        private static bool Equal(object value, string text)
        {
            decimal a, b;
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out a) && decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out b))
            {
                return a == b;
            }
            return string.Equals(s, text, StringComparison.OrdinalIgnoreCase);
        }

        public void MoveFirst() { _position = 0; }

        public void MoveNext()
        {
            if (EOF)
            {
                throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            }
            _position++;
        }

        public void Close()
        {
            // There is no closed-state check here, unlike ADO, where closing a Recordset that is
            // already closed raises an error.
            _rows = null;
            _newRow = null;
        }
    }

    public class RecordsetClass : Recordset
    {
    }

    public class Parameter
    {
        public string Name { get; set; }
        public ParameterDirectionEnum Direction { get; set; }
        public DataTypeEnum Type { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
    }

    public class ParameterClass : Parameter
    {
    }
}
