/*
 * Wraps OLE DB access to a Jet database file in static helpers. Each helper opens a fresh
 * connection from the shared connectionString field, runs one statement or query, and closes the
 * connection again. Parameterised calls go through PrepareCommand, which binds the parameters and
 * fills null values by type; the callers then clear the command's parameter collection. GetSingle
 * feeds GetMaxID and both Exists overloads, Query feeds ExistsTable and GetColumnsInTable, and
 * ExecuteMultiSql runs a list of statements in one transaction with count checks between them. The
 * maintenance helpers parse the file path out of a connection string to back up or compact the
 * database file.
 */
using System;
using System.Data;
using System.Reflection;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using OBMEVAN.Utils;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// 访问数据库的助类(OleDB)
    /// </summary>
    public abstract class DbHelperOleDb
    {
        //数据库连接字符串，可以动态更改connectionString支持多数据库.
        public static string connectionString = @"Provider = Microsoft.Jet.OleDb.4.0;Persist Security Info=true;Jet OLEDB:Database Password=pwd; Data Source =" + Application.StartupPath + @"\access.mdb;";

        public DbHelperOleDb()
        {
        }

        /// <summary>
        /// 生成连接字符串
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="dbPassword"></param>
        /// <returns></returns>
        public static string GenerateConnectionString(string dbFileName, string dbPassword)
        {
            // The password goes into the Jet password property and the file name into Data Source.
            // For example, ("C:\data\a.mdb", "p1") yields "...Database Password=p1; Data Source
            // =C:\data\a.mdb;", which GetDatabaseAddress can parse back into the same two values.
            return string.Format("Provider = Microsoft.Jet.OleDb.4.0;Persist Security Info=true;Jet OLEDB:Database Password={0}; Data Source ={1};", dbPassword, dbFileName);
        }

        /// <summary>
        /// 获得最大ID
        /// </summary>
        /// <returns>最大ID</returns>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // The increment is done in SQL, so a largest existing value of 41 yields 42. FieldName
            // and TableName are pasted into the text as given.
            string strsql = "select max(" + FieldName + ")+1 from " + TableName;
            object obj = GetSingle(strsql);
            // On an empty table max() is NULL, which GetSingle turns into null, so the first ID is
            // 1. GetSingle also returns null on any error, so a failing query also yields 1.
            if (obj == null)
            {
                return 1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <returns></returns>
        public static bool Exists(string strSql)
        {
            // Treats the scalar as a count: null, DBNull or 0 give false and any other integer
            // gives true, so the query should return a number such as count(*). A non-numeric
            // scalar makes int.Parse throw, and since GetSingle swallows errors, a failing query
            // reads as false.
            object obj = GetSingle(strSql);
            int cmdresult;

            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }

            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <returns></returns>
        public static bool Exists(string strSql, params OleDbParameter[] cmdParms)
        {
            // Follows the same counting rule as the plain overload, with the parameters bound
            // inside GetSingle through PrepareCommand.
            object obj = GetSingle(strSql, cmdParms);
            int cmdresult;

            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }

            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }


        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static int ExecuteSql(string SQLString)
        {
            // Each call opens its own connection and returns the number of affected rows from
            // ExecuteNonQuery.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();

                        int rows = 0;
                        try
                        {
                            rows = cmd.ExecuteNonQuery();
                        }
                        catch (System.Exception E)
                        {
                            // The error is rethrown as a new Exception carrying only the message,
                            // and the outer handler wraps it once more, so callers see neither the
                            // original exception type nor its stack trace.
                            throw new Exception(E.Message);
                        }
                        finally
                        {
                            cmd.Dispose();
                            connection.Close();
                        }
                        return rows;
                    }
                    catch (System.Exception E)
                    {
                        throw new Exception(E.Message);
                    }
                }
            }
        }


        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        try
                        {
                            // Returns null for no row, for a DBNull value, or for any exception,
                            // including a failure to open the connection, so callers cannot tell
                            // an empty result from an error.
                            object obj = cmd.ExecuteScalar();

                            if ((object.Equals(obj, null)) || (object.Equals(obj, DBNull.Value)))
                            {
                                return null;
                            }
                            else
                            {
                                return obj;
                            }
                        }
                        catch
                        {
                            return null;
                        }
                        finally
                        {
                            cmd.Dispose();
                            connection.Close();
                        }
                    }
                    catch { return null; }
                }
            }
        }
        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbDataAdapter command = new OleDbDataAdapter(SQLString, connection))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        connection.Open();

                        try
                        {
                            // The result table is named "ds"; ExistsTable and GetColumnsInTable
                            // read it back as Tables[0].
                            command.Fill(ds, "ds");
                            return ds;
                        }
                        catch (System.Exception ex)
                        {
                            // Fill errors are wrapped here without logging. The outer handler
                            // catches the wrapper, logs its message and wraps it again, so each
                            // failure is logged once, and connection open failures are logged the
                            // same way.
                            throw new Exception(ex.Message);
                        }
                        finally
                        {
                            command.Dispose();
                            connection.Close();
                        }
                    }
                    catch (System.Exception E)
                    {
                        LogServer.WriteLog(E.Message, true);
                        throw new Exception(E.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 查询数据库中的表和字段是否存在
        /// </summary>
        /// <param name="sFldName"></param>
        /// <param name="sTblName"></param>
        /// <returns></returns>
        public static bool SelectFieldName(string sTblName, string sFldName)
        {
            bool bValue = false;
            OleDbConnection dbConnection;
            try
            {

                dbConnection = new OleDbConnection(connectionString);
                dbConnection.Open();
                // Column schema restrictions are catalog, schema, table and column, in that order.
                // The two nulls leave catalog and schema open, so the lookup matches one named
                // column of one named table, and any returned row means the pair exists.
                String[] restriction = { null, null, sTblName, sFldName };
                DataTable thisTable = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, restriction);
                if (thisTable.Rows.Count == 0)
                {
                    bValue = false;
                }
                else
                {
                    bValue = true;
                }
                dbConnection.Close();
            }
            catch (System.Exception ex)
            {
                // Any failure, such as an unreadable database file, is logged and reported as
                // false.
                bValue = false;
                LogServer.WriteLog(ex.Message, ex);
            }
            return bValue;
        }


        #region 执行简单SQL语句

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        connection.Open();
                        try
                        {
                            // The parameters are bound, and their null values filled by type,
                            // before the statement runs.
                            PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                            int rows = cmd.ExecuteNonQuery();
                            // An OleDbParameter can belong to only one parameter collection, so
                            // clearing it here lets callers reuse the same parameter objects in
                            // another command.
                            cmd.Parameters.Clear();
                            return rows;
                        }
                        catch (System.Exception E)
                        {
                            LogServer.WriteLog(E.Message, true);
                            throw new Exception(E.Message);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    catch (System.Exception E)
                    {
                        LogServer.WriteLog(E.Message, true);
                        // An execution error is logged by the inner handler and again here, and
                        // the caller gets -1 instead of an exception; a failure to open the
                        // connection takes the same path.
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 压缩Access数据库
        /// </summary>
        public static bool CompactAccessDB(bool BackupBeforCompact = false)
        {

            object JetEngineObj;
            object[] Parms;

            //获取数据库名称
            String connstr = AppSite.Instance.GetNodeValueByName("ConnectionString");
            // The configured connection string is stored in encrypted form and must be decrypted
            // before its Data Source can be read.
            connstr = OBMEVAN.Utils.Rijndael.Instatnce.Decrypt(connstr);

            string DatabaseName = string.Empty, FullFileName = string.Empty, tem9 = string.Empty, BakDbName = string.Empty;
            string Password = string.Empty;

            GetDatabaseAddress(connstr, ref DatabaseName, ref Password);
            if (!string.IsNullOrEmpty(DatabaseName))
            {
                FullFileName = System.IO.Path.GetFileName(DatabaseName);             
            }

            // If the configured string has no Data Source there is nothing to compact, and false
            // is returned.
            if (string.IsNullOrEmpty(FullFileName) )
                return false;

            // For example, C:\data\app.mdb gives FullFileName app.mdb, the backup
            // C:\data\Bak_app.mdb and the temporary target C:\data\tempdb.mdb.
            string path = System.IO.Path.GetDirectoryName(DatabaseName);
            tem9 = path + "\\tempdb.mdb";            
            BakDbName = path + "\\Bak_" + FullFileName;
            // A missing database file returns false before any file is touched.
            if (!System.IO.File.Exists(DatabaseName))
            {
                return false;
            }
            //备份
            if (BackupBeforCompact)
            {
                // A backup left by an earlier run is overwritten.
                System.IO.File.Copy(DatabaseName, BakDbName, true);
            }

            // The temporary target is removed first because JRO's CompactDatabase will not write
            // over an existing file.
            if (File.Exists(tem9))
            {
                System.IO.File.Delete(tem9);//删除临时压缩数据库文件
            }


            //压缩        
            JetEngineObj = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
            // The compaction source is the static connectionString field, while the file paths
            // come from the configured string. The compacted copy therefore replaces the right
            // file only when both strings name the same database.
            Parms = new object[]{connectionString,
            "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tem9 + ";Jet OLEDB:Engine Type=5"};

            // This is a late-bound COM call made through reflection. A COM error propagates out of
            // this method, and the original file is left in place because the delete only comes
            // afterwards.
            JetEngineObj.GetType().InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, JetEngineObj, Parms);

            //删除原来的数据库，并用新的替换
            System.IO.File.Delete(DatabaseName);
            // Deleting and then moving swaps in the compacted copy. If another process holds the
            // original open, Delete throws and the compacted output remains as tempdb.mdb.
            System.IO.File.Move(tem9, DatabaseName);

            // Releases the runtime-callable wrapper so that the COM engine object is freed without
            // waiting for garbage collection.
            Marshal.ReleaseComObject(JetEngineObj);
            JetEngineObj = null;

            return true;
        }

        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <returns></returns>
        public static bool BackupDataBase(string FileName)
        {
            string DatabaseName = "";
            string Password = "";
            // Here the path comes from the static connectionString field rather than the
            // configured string. If that field has no Data Source, DatabaseName stays empty and
            // File.Copy throws.
            GetDatabaseAddress(connectionString, ref DatabaseName, ref Password);
            // An existing file at FileName is overwritten, and copy failures surface as exceptions
            // rather than as a false result.
            File.Copy(DatabaseName, FileName, true);
            return true;
        }

        /// <summary>
        /// Splits the string on ';' and then on '=', keeping only pieces that contain exactly one
        /// '='. A key containing "source" (any case) sets dataBaseName and ends the scan, and a key
        /// containing "password" sets Password. For example, "Jet OLEDB:Database Password=p1; Data
        /// Source =C:\a.mdb;" gives "p1" and "C:\a.mdb". Values are not trimmed, a value that
        /// itself contains '=' is skipped, a password after Data Source is never read, and the ref
        /// arguments keep their incoming values when nothing matches.
        /// </summary>
        public static void GetDatabaseAddress(string dbConnectionString, ref string dataBaseName, ref string Password)
        {
            if (!string.IsNullOrEmpty(dbConnectionString))
            {
                string[] connectionItems = dbConnectionString.Split(';');
                if (connectionItems != null)
                {
                    foreach (string connectionItem in connectionItems)
                    {
                        if (!string.IsNullOrEmpty(connectionItem))
                        {
                            string[] nameValues = connectionItem.Split('=');
                            if ((nameValues != null) && (nameValues.Length == 2))
                            {
                                if (nameValues[0].ToLower().IndexOf("source") >= 0)
                                {
                                    dataBaseName = nameValues[1];
                                    break;
                                }
                                else if (nameValues[0].ToLower().IndexOf("password") >= 0)
                                {
                                    Password = nameValues[1];
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
        }
        public static bool ExistsTable(String TableName)
        {
            // The 1=0 condition returns no rows but still loads the table's schema, so a
            // successful query means the table exists. A missing table makes Query log and throw,
            // which is caught here and reported as false.
            String querySql = string.Format("Select * from {0} where 1=0",TableName);
            try
            {
                DataSet ds = DbHelperOleDb.Query(querySql);
                if (ds != null && ds.Tables.Count > 0)
                    return true;
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// 获取表的列名，列名转换为大写，便于判断列名是否存在
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static List<string> GetColumnsInTable(String TableName)
        {
            List<string> columsName = new List<string>();
            
            String querySql = string.Format("Select * from {0} where 1=0", TableName);
            try
            {
                DataSet ds = DbHelperOleDb.Query(querySql);
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];//table

                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // Names are upper-cased so callers can test membership with an upper-case
                        // name whatever the stored case; for example, a column CardNo is listed as
                        // CARDNO. Any failure yields an empty list.
                        columsName.Add(dt.Columns[i].ColumnName.ToUpper());//columns name
                    }

                }
            }
            catch (System.Exception)
            {
            }
            
            return columsName;

        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static int ExecuteMultiSql(List<SqlStatement> cmdList)
        {
            // Runs every statement on one connection, one transaction and one reused command, and
            // returns the summed affected rows after commit. A failed check rolls back and returns
            // 0, which is also what a committed batch that changed no rows returns.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                using (OleDbTransaction tracation = connection.BeginTransaction())
                {

                    OleDbCommand cmd = new OleDbCommand();
                    try
                    {

                        int affectrows = 0;
                        foreach (SqlStatement item in cmdList)
                        {
                            string SQLString = item.CommandText;
                            // Parameters must be an OleDbParameter[] or null; null passes through
                            // the cast and binds nothing.
                            OleDbParameter[] cmdParms = (OleDbParameter[])item.Parameters;
                            PrepareCommand(cmd, connection, tracation, SQLString, cmdParms);
                            // Check statements run as scalars and add nothing to the row total.
                            // WhenHaveContine needs a positive count to go on, and
                            // WhenNoHaveContine needs zero or NULL.
                            if (item.EffentNextType == EffentNextType.WhenHaveContine || item.EffentNextType == EffentNextType.WhenNoHaveContine)
                            {
                                // Check statement text must contain "count(" in any case;
                                // otherwise the whole batch is rolled back and 0 is returned
                                // without the check being run.
                                if (item.CommandText.ToLower().IndexOf("count(") == -1)
                                {
                                    tracation.Rollback();
                                    return 0;
                                }

                                object obj = cmd.ExecuteScalar();
                                bool isHave = false;
                                if (obj == null || obj == DBNull.Value)
                                {
                                    isHave = false;
                                }
                                else
                                {
                                    // For example, a count of 3 sets isHave, so a WhenHaveContine
                                    // check goes on while a WhenNoHaveContine check rolls back.
                                    isHave = Convert.ToInt32(obj) > 0;
                                }

                                if (item.EffentNextType == EffentNextType.WhenHaveContine && !isHave)
                                {
                                    tracation.Rollback();
                                    return 0;
                                }
                                if (item.EffentNextType == EffentNextType.WhenNoHaveContine && isHave)
                                {
                                    tracation.Rollback();
                                    return 0;
                                }
                                continue;
                            }

                            int val = 0;
                            // An error from a plain statement leaves the batch, so the whole
                            // batch rolls back.
                            try
                            {
                                val = cmd.ExecuteNonQuery();
                            }
                            catch (SqlException ex)
                            {
                                // A SqlException with this error code skips the statement without
                                // adding to the total or checking its row count.
                                if (ex.ErrorCode == -2146232060)
                                    continue;
                            }
                            affectrows += val;
                            // ExcuteEffectRows requires that the statement changed at least one
                            // row; zero rows undo everything run so far and return 0.
                            if (item.EffentNextType == EffentNextType.ExcuteEffectRows && val == 0)
                            {
                                tracation.Rollback();
                                return 0;
                            }
                            cmd.Parameters.Clear();
                        }
                        // The commit happens only after every item has passed. For example, two
                        // updates that change 1 and 3 rows plus a passing count check return 4.
                        tracation.Commit();
                        return affectrows;
                    }
                    catch (OleDbException)
                    {
                        // Provider errors roll back the transaction and are rethrown with their
                        // original type and stack trace.
                        tracation.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static object GetSingle(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        connection.Open();

                        object obj = null;
                        try
                        {
                            // As in the plain overload, null comes back for a NULL result or for
                            // any failure, including errors while binding parameters.
                            PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                            obj = cmd.ExecuteScalar();
                            // The collection is cleared before returning so the caller's parameter
                            // objects are free for use in another command.
                            cmd.Parameters.Clear();
                            if ((object.Equals(obj, null)) || (object.Equals(obj, DBNull.Value)))
                            {
                                return null;
                            }
                            else
                            {
                                return obj;
                            }
                        }
                        catch 
                        {
                            return null;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// 检查 传入的表中，是否存在 传入的 索引名
        /// </summary>
        /// <param name="tableName"> 表名 </param>
        /// <param name="IndexName"> 索引名 </param>
        /// <returns></returns>
        public static bool ExistIndex(string tableName, string IndexName)
        {
            OleDbConnection connection = new OleDbConnection(connectionString);
            try
            {
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                
                // A restriction array of two nulls leaves catalog and schema open, so the schema
                // table lists every index in the file and is then filtered in memory.
                DataTable sectbl = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[2]);
                
                
                // 加过滤条件
                if (sectbl != null && sectbl.Rows.Count > 0)
                {
                    // The table and index names are placed as quoted literals in a DataTable
                    // filter, whose comparison follows the table's CaseSensitive setting (false by
                    // default).
                    DataRow[] drIndex = sectbl.Select(string.Format("TABLE_NAME='{0}' AND INDEX_NAME='{1}'", tableName, IndexName));
                    if (drIndex != null && drIndex.Length > 0)
                    {
                         return true;
                    }
                }
               
                return false;

            }
            catch (System.Exception)
            {
                // Any failure, including an unopenable file, is reported as false.
                return false;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }

                // The finally block closes and disposes the connection on every path, including
                // the early return of true.
                connection.Dispose();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        connection.Open();

                        try
                        {
                            // Binding sits inside the inner try, so binding errors are logged and
                            // wrapped just like execution errors.
                            PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                            {
                                DataSet ds = new DataSet();
                                da.Fill(ds, "ds");
                                cmd.Parameters.Clear();
                                return ds;
                            }
                        }
                        catch (System.Exception E)
                        {
                            // Each failure is logged here and again by the outer handler, then
                            // rethrown as an Exception carrying only the message.
                            LogServer.WriteLog(E.Message, true);
                            throw new Exception(E.Message);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    catch (System.Exception E)
                    {
                        LogServer.WriteLog(E.Message, true);
                        throw new Exception(E.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 准备执行一个命令
        /// </summary>
        /// <param name="cmd">sql命令</param>
        /// <param name="conn">OleDb连接</param>
        /// <param name="trans">OleDb事务</param>
        /// <param name="cmdText">命令文本,例如:Select * from Products</param>
        /// <param name="cmdParms">执行命令的参数</param>
        public static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, OleDbTransaction trans, string cmdText, OleDbParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            // The transaction is set only when one is given, so a reused command keeps whatever
            // transaction it was given earlier.
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;//cmdType;
            // Clearing first means a reused command, as in ExecuteMultiSql, never carries the
            // previous statement's parameters.
            cmd.Parameters.Clear();
            if (cmdParms != null)
            {
                for (int i = 0; i < cmdParms.Length; i++)
                {
                    OleDbParameter parm = cmdParms[i];
                    // Null values are replaced in the caller's own parameter objects: VarChar and
                    // Char become empty strings, Date and the binary types become DBNull, and any
                    // other type stays null.
                    if (parm.Value == null)
                    {
                        switch (parm.OleDbType)
                        {
                            case OleDbType.VarChar:
                            case OleDbType.Char:
                                parm.Value = string.Empty;
                                break;
                            case OleDbType.Date:
                                parm.Value = DBNull.Value;
                                break;
                            case OleDbType.Binary:
                            case OleDbType.VarBinary:
                            case OleDbType.LongVarBinary:
                                parm.Value = DBNull.Value;
                                break;
                            default:
                                break;
                        }
                    }

                    // Parameters are added in array order, and OLE DB binds them by position to
                    // the ? markers in the text, not by name.
                    cmd.Parameters.Add(parm);
                }
            }
        }

        #endregion
    }
}
