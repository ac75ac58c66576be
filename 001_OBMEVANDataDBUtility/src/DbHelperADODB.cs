/*
 * Runs SQL through ADO against SQL Server or Access, whichever AppSite.Instance.DataType selects,
 * building a provider string from the other helpers' connection strings. Static Execute and Query
 * each open a fresh connection from GetConnection, do their work, and close it, so they hold no
 * state between calls. Instance members instead work on one session connection, batConn:
 * GetRecordSet tracks every recordset it opens in lstRS so ClearRecordSet can close them, and the
 * transaction methods act only while batConn is open. Dispose and the finalizer share a guarded
 * path that runs once per object.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Provide abilities to execute( select/update/delete) SQL against Sql server or Access database
    /// </summary>
    public partial class DbHelperADODB : IDisposable
    {
        #region Create connection pool 
        /// <summary>
        /// Parsed parts of the SQL Server connection string, cached in static fields and shared by
        /// every caller. They are filled once, on the first SqlServer read of ConnectionString
        /// while Server is still empty, and are then reused.
        /// </summary>
        private static string Server;
        private static string DataBase;
        private static string UserId;
        private static string Password;
        private static bool IsTrustedConnection;

        /// <summary>
        /// create ADODB connection string 
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Access reuses the OLE DB helper's string as it is. SQL Server gets a sqloledb
                // string rebuilt from the cached parts on every read. Any other DataType yields an
                // empty string.
                switch (AppSite.Instance.DataType)
                {
                    case DataType.Access:
                        return DbHelperOleDb.connectionString;
                    case DataType.SqlServer:
                        // Parsing happens only while Server is empty, so a later change to
                        // DbHelperSQL.connectionString is not picked up once Server has been
                        // cached.
                        if (string.IsNullOrEmpty(Server))
                        {
                            //获取数据库连接信息
                            DbHelperSQL.GetDatabaseAddress(DbHelperSQL.connectionString, out IsTrustedConnection, out Server, out DataBase, out UserId, out Password);
                        }

                        // A trusted connection sends no user or password and uses Integrated
                        // Security=SSPI instead. Otherwise the credentials are quoted into the
                        // string, e.g. Data Source='srv';Initial Catalog='db';User
                        // ID='u';Password='p'.
                        if (!IsTrustedConnection)
                        {
                            return string.Format("Provider='sqloledb';Data Source='{0}';Initial Catalog='{1}';User ID='{2}';Password='{3}';", Server, DataBase, UserId, Password);
                        }
                        else
                        {
                            return string.Format("Provider='sqloledb';Data Source='{0}';Initial Catalog='{1}';Integrated Security='SSPI';", Server, DataBase);
                        }
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Create ADODB connection object
        /// </summary>
        /// <returns></returns>
        public static Connection GetConnection()
        {
            // Each call returns a new connection that is not yet open, so the caller must call
            // Open and later Close it.
            Connection Conn = new ConnectionClass();
            Conn.ConnectionString = ConnectionString;
            return Conn;
        }
        #endregion

        /// <summary>
        /// 	执行Sql语句，不产生记录集，失败抛出异常
        /// </summary>
        /// <param name="Sql">Sql语句或者表名</param>
        /// <param name="cmdType"></param>
        /// <returns>返回受影响的行数</returns>
        public static int Execute(string strSql, CommandTypeEnum cmdType = CommandTypeEnum.adCmdText)
        {
            // A single statement runs as a one-item batch that stops on error and uses no
            // transaction.
            return Execute(new List<string>() { strSql }, false, false, cmdType);
        }
        /// <summary>
        /// 	批量执行Sql语句，不产生记录集，失败抛出异常
        /// </summary>
        /// <param name="lstSql">Sql语句或者表名</param>
        /// <param name="ContinueOnError">遇到错误时，True ：不回滚，继续执行；False ：回滚，中止执行</param>
        /// <param name="RunAsTransaction">是否启用事务</param>
        /// <returns>返回受影响的行数</returns>
        public static int Execute(List<string> lstSql, bool ContinueOnError = true, bool RunAsTransaction = false, CommandTypeEnum cmdType = CommandTypeEnum.adCmdText)
        {
            // A null or empty list returns 0 without opening a connection.
            if (lstSql == null || lstSql.Count <= 0)
            {
                return 0;
            }

            Connection conn = null;
            string sql;
            int RecordsAffected = 0;

            conn = GetConnection();

            try
            {
                // Empty user, password and options let the ConnectionString set by GetConnection
                // supply the credentials.
                conn.Open("", "", "", -1);
                if (RunAsTransaction)
                {
                    conn.BeginTrans();
                }
                for (int i = 0; i < lstSql.Count; i++)
                {
                    sql = lstSql[i];
                    try
                    {
                        object records;
                        // adExecuteNoRecords stops ADO from building a result set, and records
                        // receives the rows affected by this statement, which are summed over the
                        // batch. For example, three statements affecting 2, 0 and 5 rows return 7.
                        conn.Execute(sql, out records, (int)ExecuteOptionEnum.adExecuteNoRecords | (int)cmdType);
                        RecordsAffected += (int)records;
                    }
                    catch (Exception ex)
                    {
                        // A failing statement is swallowed only outside a transaction with
                        // ContinueOnError true, and the loop then goes on with the next statement.
                        // Inside a transaction any failure always rethrows, whatever
                        // ContinueOnError says, and the outer handler rolls the transaction back.
                        if (RunAsTransaction || !ContinueOnError)
                        {
                            throw ex;
                        }
                    }
                }
                if (RunAsTransaction)
                {
                    conn.CommitTrans();
                }
                // Setting conn to null after a successful close stops the outer handler from
                // touching the connection a second time.
                conn.Close();
                conn = null;
                return RecordsAffected;
            }
            catch (Exception ex)
            {
                // Rollback and close happen only if the connection actually reached an open state.
                // A failure inside Open itself rethrows without either.
                if (conn != null && conn.State != (int)ObjectStateEnum.adStateClosed)
                {
                    if (RunAsTransaction)
                    {
                        conn.RollbackTrans();
                    }
                    conn.Close();
                    conn = null;
                }
                throw ex;
            }
        }

        #region 会话的实体管理

        /// <summary>
        /// Every recordset opened by GetRecordSet in this session, kept so ClearRecordSet can close
        /// them all at once.
        /// </summary>
        private List<Recordset> lstRS = new List<Recordset>();
        /// <summary>
        /// The most recent recordset returned by GetRecordSet. It is overwritten on each call,
        /// while lstRS keeps the earlier ones.
        /// </summary>
        private Recordset batRs;
        private Connection batConn;
        /// <summary>
        /// IsInTrans is changed only by the three transaction-completion handlers below, so
        /// IsInTransaction reports what those events said, not what BeginTransaction was asked to
        /// do.
        /// </summary>
        private bool IsInTrans;
        /// <summary>
        /// Set at the start of Dispose(bool), so a second call from Dispose or the finalizer
        /// returns at once.
        /// </summary>
        private bool IsDisposing;
        public bool IsInTransaction
        {
            get { return IsInTrans; }
        }

        /// <summary>
        /// Handler with the ADO connection-event signature. A completed rollback clears the
        /// in-transaction flag.
        /// </summary>
        private void batConn_RollbackTransComplete(Error pError, ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = false;
        }

        private void batConn_CommitTransComplete(Error pError, ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = false;
        }

        /// <summary>
        /// A completed BeginTrans sets the flag. The TransactionLevel argument is ignored, so
        /// nested levels are not counted.
        /// </summary>
        private void batConn_BeginTransComplete(int TransactionLevel, Error pError, ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = true;
        }

        /// <summary>
        /// Query and get result table
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public Recordset GetRecordSet(string strSql, CommandTypeEnum cmdType)
        {
            // A keyset cursor with optimistic locking gives an updatable, scrollable recordset on
            // the session connection batConn, which must already be open. The recordset stays open
            // until ClearRecordSet or the caller closes it.
            batRs = new RecordsetClass();
            lstRS.Add(batRs);
            batRs.Open(strSql, batConn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)cmdType);
            return batRs;
        }

        /// <summary>
        ///  Execute query with only one record returned and return the object
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public object ExecuteScalar(string strSql)
        {
            object val = null;
            Recordset rs = new RecordsetClass();
            try
            {
                // A read-only keyset cursor is used, so RecordCount reports the real row count.
                // With 0 rows the result stays null.
                rs.Open(strSql, batConn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockReadOnly, (int)CommandTypeEnum.adCmdText);
                if (rs.RecordCount > 0)
                {
                    // Moves onto the first row when the cursor starts before it, then takes the
                    // first column of that row. Any further rows or columns are ignored.
                    if (rs.BOF)
                    {
                        rs.MoveNext();
                    }

                    val = rs.Fields[0].Value;
                }
                rs.Close();
                rs = null;

            }
            catch (Exception ex)
            {
                // The recordset is closed before the exception is rethrown, so a failed query does
                // not leave it open.
                val = null;

                if (rs != null)
                {
                    rs.Close();
                    rs = null;
                }

                throw ex;
            }

            return val;
        }

        public void BeginTransaction()
        {
            // All three transaction calls do nothing when batConn is null or closed, so they never
            // open the connection themselves.
            if (batConn != null && batConn.State != (int)ObjectStateEnum.adStateClosed)
            {
                batConn.BeginTrans();
            }
        }

        public void CommitTransaction()
        {
            if (batConn != null && batConn.State != (int)ObjectStateEnum.adStateClosed)
            {
                batConn.CommitTrans();
            }
        }

        public void RollbackTransaction()
        {
            if (batConn != null && batConn.State != (int)ObjectStateEnum.adStateClosed)
            {
                batConn.RollbackTrans();
            }
        }

        private void ClearRecordSet()
        {
            // Closes only recordsets that are still open; ones the caller has already closed are
            // skipped. The list is emptied afterwards either way.
            for (int i = 0; i < lstRS.Count; i++)
            {
                Recordset record = lstRS[i];

                if (record != null)
                {
                    if (record.State != (int)ObjectStateEnum.adStateClosed)
                    {
                        record.Close();
                    }
                    record = null;
                }
            }

            lstRS.Clear();
        }
        #endregion

        #region 数据库操作


        /// <summary>
        /// query database 
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        protected static DataTable Query(string strSql)
        {
            Connection conn = null;
            Recordset record = null;
            DataTable dTable = new DataTable();

            try
            {
                conn = GetConnection();
                conn.Open("", "", "", -1);

                record = new RecordsetClass();
                // An options value of -1 leaves the command type unspecified, so strSql may be a
                // statement or a table name.
                record.Open(strSql, conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockReadOnly, -1);
                // Columns are created only when there is at least one row, so an empty result
                // comes back as a DataTable with no columns. Every column is typed object rather
                // than mapped through SwitchDataType.
                if (record.RecordCount > 0)
                {
                    for (int i = 0; i < record.Fields.Count; i++)
                    {
                        dTable.Columns.Add(record.Fields[i].Name, typeof(object));
                    }
                    // The cursor is put on the first row before copying. Each row then copies
                    // field by field, turning a null value into DBNull.Value because DataRow
                    // expects DBNull for missing data.
                    if (record.BOF)
                    {
                        record.MoveNext();
                    }

                    while (!record.EOF)
                    {
                        DataRow newRow = dTable.NewRow();

                        for (int i = 0; i < record.Fields.Count; i++)
                        {
                            if (record.Fields[i].Value == null)
                            {
                                newRow[i] = DBNull.Value;
                            }
                            else
                            {
                                newRow[i] = record.Fields[i].Value;
                            }

                        }

                        dTable.Rows.Add(newRow);
                        record.MoveNext();
                    }

                    record.Close();
                    record = null;
                }
                conn.Close();
                conn = null;
            }
            catch (Exception ex)
            {
                // On failure the connection is closed if it was open, and the exception is
                // rethrown.
                if (conn != null && conn.State != (int)ObjectStateEnum.adStateClosed)
                {
                    conn.Close();
                    conn = null;
                }
                throw ex;
            }

            return dTable;
        }

        /// <summary>
        /// Map the database type (DataTypeEnum) to the .net type
        /// </summary>
        /// <param name="adType">adodb type</param>
        /// <returns></returns>
        protected static Type SwitchDataType(DataTypeEnum adType)
        {
            // Maps an ADO field type to a CLR type, and anything unlisted falls back to object.
            // Among the choices, adChar maps to char, adDBTimeStamp to TimeSpan and adTinyInt to
            // sbyte. This map is separate from GetDbType, so changing one does not change the
            // other.
            switch (adType)
            {
                case DataTypeEnum.adBigInt:
                    return typeof(long);
                case DataTypeEnum.adBinary:
                    return typeof(byte[]);
                case DataTypeEnum.adBoolean:
                    return typeof(bool);
                case DataTypeEnum.adBSTR:
                    return typeof(string);
                case DataTypeEnum.adChapter:
                    return typeof(object);
                case DataTypeEnum.adChar:
                    return typeof(char);
                case DataTypeEnum.adCurrency:
                    return typeof(decimal);
                case DataTypeEnum.adDate:
                    return typeof(DateTime);
                case DataTypeEnum.adDBDate:
                    return typeof(DateTime);
                case DataTypeEnum.adDBTime:
                    return typeof(DateTime);
                case DataTypeEnum.adDBTimeStamp:
                    return typeof(TimeSpan);
                case DataTypeEnum.adDecimal:
                    return typeof(decimal);
                case DataTypeEnum.adDouble:
                    return typeof(double);
                case DataTypeEnum.adEmpty:
                    return typeof(object);
                case DataTypeEnum.adError:
                    return typeof(int);
                case DataTypeEnum.adFileTime:
                    return typeof(DateTime);
                case DataTypeEnum.adGUID:
                    return typeof(Guid);
                case DataTypeEnum.adIDispatch:
                    return typeof(object);
                case DataTypeEnum.adInteger:
                    return typeof(int);
                case DataTypeEnum.adIUnknown:
                    return typeof(object);
                case DataTypeEnum.adLongVarBinary:
                    return typeof(byte[]);
                case DataTypeEnum.adLongVarChar:
                    return typeof(string);
                case DataTypeEnum.adLongVarWChar:
                    return typeof(string);
                case DataTypeEnum.adNumeric:
                    return typeof(decimal);
                case DataTypeEnum.adPropVariant:
                    return typeof(object);
                case DataTypeEnum.adSingle:
                    return typeof(float);
                case DataTypeEnum.adSmallInt:
                    return typeof(short);
                case DataTypeEnum.adTinyInt:
                    return typeof(sbyte);
                case DataTypeEnum.adUnsignedBigInt:
                    return typeof(ulong);
                case DataTypeEnum.adUnsignedInt:
                    return typeof(uint);
                case DataTypeEnum.adUnsignedSmallInt:
                    return typeof(ushort);
                case DataTypeEnum.adUnsignedTinyInt:
                    return typeof(byte);
                case DataTypeEnum.adUserDefined:
                    return typeof(object);
                case DataTypeEnum.adVarBinary:
                    return typeof(byte[]);
                case DataTypeEnum.adVarChar:
                    return typeof(string);
                case DataTypeEnum.adVariant:
                    return typeof(object);
                case DataTypeEnum.adVarNumeric:
                    return typeof(decimal);
                case DataTypeEnum.adVarWChar:
                    return typeof(string);
                case DataTypeEnum.adWChar:
                    return typeof(string);
                default:
                    return typeof(object);
            }
        }

        /// <summary>
        /// Map the database type (DataTypeEnum) to the defined .net type(DbType)
        /// </summary>
        /// <param name="type">adodb type</param>
        /// <returns></returns>
        protected static DbType GetDbType(DataTypeEnum type)
        {
            // Maps an ADO type to a DbType, and anything unlisted falls back to DbType.Object.
            // adDouble and adSingle both map to DbType.Decimal here, and adDBTimeStamp maps to
            // DbType.Binary.
            switch (type)
            {
                case DataTypeEnum.adBigInt:
                    return DbType.Int64;
                case DataTypeEnum.adBinary:
                    return DbType.Binary;
                case DataTypeEnum.adBoolean:
                    return DbType.Boolean;
                case DataTypeEnum.adBSTR:
                    return DbType.AnsiString;
                case DataTypeEnum.adChapter:
                    return DbType.Object;
                case DataTypeEnum.adChar:
                    return DbType.AnsiStringFixedLength;
                case DataTypeEnum.adCurrency:
                    return DbType.Currency;
                case DataTypeEnum.adDate:
                    return DbType.DateTime;
                case DataTypeEnum.adDBDate:
                    return DbType.DateTime;
                case DataTypeEnum.adDBTime:
                    return DbType.Time;
                case DataTypeEnum.adDBTimeStamp:
                    return DbType.Binary;
                case DataTypeEnum.adDecimal:
                    return DbType.Decimal;
                case DataTypeEnum.adDouble:
                    return DbType.Decimal;
                case DataTypeEnum.adEmpty:
                    return DbType.Object;
                case DataTypeEnum.adError:
                    return DbType.Object;
                case DataTypeEnum.adFileTime:
                    return DbType.Object;
                case DataTypeEnum.adGUID:
                    return DbType.Guid;
                case DataTypeEnum.adIDispatch:
                    return DbType.Object;
                case DataTypeEnum.adInteger:
                    return DbType.Int32;
                case DataTypeEnum.adIUnknown:
                    return DbType.Object;
                case DataTypeEnum.adLongVarBinary:
                    return DbType.Binary;
                case DataTypeEnum.adLongVarChar:
                    return DbType.String;
                case DataTypeEnum.adLongVarWChar:
                    return DbType.String;
                case DataTypeEnum.adNumeric:
                    return DbType.Decimal;
                case DataTypeEnum.adPropVariant:
                    return DbType.Object;
                case DataTypeEnum.adSingle:
                    return DbType.Decimal;
                case DataTypeEnum.adSmallInt:
                    return DbType.Int16;
                case DataTypeEnum.adTinyInt:
                    return DbType.SByte;
                case DataTypeEnum.adUnsignedBigInt:
                    return DbType.UInt64;
                case DataTypeEnum.adUnsignedInt:
                    return DbType.UInt32;
                case DataTypeEnum.adUnsignedSmallInt:
                    return DbType.UInt16;
                case DataTypeEnum.adUnsignedTinyInt:
                    return DbType.Byte;
                case DataTypeEnum.adUserDefined:
                    return DbType.Object;
                case DataTypeEnum.adVarBinary:
                    return DbType.Binary;
                case DataTypeEnum.adVarChar:
                    return DbType.AnsiString;
                case DataTypeEnum.adVariant:
                    return DbType.Object;
                case DataTypeEnum.adVarNumeric:
                    return DbType.Decimal;
                case DataTypeEnum.adVarWChar:
                    return DbType.String;
                case DataTypeEnum.adWChar:
                    return DbType.StringFixedLength;
                default:
                    return DbType.Object;
            }
        }
        #endregion

        #region 参数构造
        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="pName">参数名</param>
        /// <param name="pValue"></param>
        /// <param name="pDirection"></param>
        /// <param name="pType">如果pType=0,则convert base on input value</param>
        /// <returns></returns>
        public static Parameter CreateParameter(string pName, object pValue, ParameterDirectionEnum pDirection = ParameterDirectionEnum.adParamInput, DataTypeEnum pType = 0)
        {
            Parameter param = new ParameterClass();
            param.Name = pName;
            param.Direction = pDirection;
            // With pType left at 0 the ADO type is inferred from the CLR type of pValue. For
            // example, CreateParameter("@id", 5) gets adInteger and a null value gets adIUnknown.
            param.Type = pType == 0 ? GetAdodbType(pValue) : pType;
            // Size is always set to int.MaxValue, whatever the type or value.
            param.Size = int.MaxValue;

            // A null value is stored as DBNull.Value, which is how ADO represents SQL NULL.
            if (pValue == null)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = pValue;
            }
            return param;
        }

        /// <summary>
        /// reture the .net type for passning parameter
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        protected static DataTypeEnum GetAdodbType(object pValue)
        {
            // The checks run in order and the first matching CLR type wins. Pairs such as
            // short/Int16 name the same type, so the second test in each pair never matches on its
            // own. A string maps to the non-Unicode adVarChar. Null or any other type falls
            // through to adIUnknown.
            if (pValue is string)
            {
                return DataTypeEnum.adVarChar;
            }
            else if (pValue is char)
            {
                return DataTypeEnum.adChar;
            }
            else if (pValue is sbyte)
            {
                return DataTypeEnum.adTinyInt;
            }
            else if (pValue is byte)
            {
                return DataTypeEnum.adUnsignedTinyInt;
            }
            else if (pValue is short || pValue is Int16)
            {
                return DataTypeEnum.adSmallInt;
            }
            else if (pValue is ushort || pValue is UInt16)
            {
                return DataTypeEnum.adUnsignedSmallInt;
            }
            else if (pValue is int || pValue is Int32)
            {
                return DataTypeEnum.adInteger;
            }
            else if (pValue is uint || pValue is UInt32)
            {
                return DataTypeEnum.adUnsignedInt;
            }
            else if (pValue is long || pValue is Int64)
            {
                return DataTypeEnum.adBigInt;
            }
            else if (pValue is ulong || pValue is UInt64)
            {
                return DataTypeEnum.adUnsignedBigInt;
            }
            else if (pValue is decimal || pValue is Decimal)
            {
                return DataTypeEnum.adDecimal;
            }
            else if (pValue is float)
            {
                return DataTypeEnum.adSingle;
            }
            else if (pValue is double || pValue is Double)
            {
                return DataTypeEnum.adDouble;
            }
            else if (pValue is DateTime)
            {
                return DataTypeEnum.adDate;
            }
            else if (pValue is TimeSpan)
            {
                return DataTypeEnum.adDBTimeStamp;
            }
            else if (pValue is bool)
            {
                return DataTypeEnum.adBoolean;
            }
            else if (pValue is Guid)
            {
                return DataTypeEnum.adGUID;
            }
            else if (pValue is byte[])
            {
                return DataTypeEnum.adVarBinary;
            }
            else
            {
                return DataTypeEnum.adIUnknown;
            }
        }
        #endregion

        /// <summary>
        /// The finalizer passes false, so lstRS is left for the garbage collector while the shared
        /// cleanup still runs.
        /// </summary>
        ~DbHelperADODB()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize after an explicit Dispose keeps the finalizer from running the
            // cleanup again.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool freeManagedObjectsAlso)
        {
            if (IsDisposing)
            {
                return;
            }
            IsDisposing = true;
            // Close runs before the session fields are cleared. Only an explicit Dispose also
            // drops lstRS, and after that GetRecordSet cannot add to it.
            Close();
            batRs = null;
            batConn = null;
            if (freeManagedObjectsAlso)
            {
                lstRS = null;
            }
        }
    }
}
