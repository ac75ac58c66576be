/*
 * Runs SQL over one shared, long-lived OLE DB connection held in static fields, instead of opening
 * a connection per call. Each execute and query method calls Open first, which creates the
 * connection on demand and opens it once. The connection then stays open until Close is called or
 * ConnectionString is replaced, which closes it and builds a new one. BeginTransaction,
 * ExecuteSqlEx and Commit share a static command and transaction and must run in that order after
 * Open.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Threading;

namespace OBMEVAN.Data.DBUtility
{
    public abstract class DbHelperOleDbEx
    {
        /// <summary>
        /// By default this targets a database file in the application's startup folder; the
        /// ConnectionString setter can replace it.
        /// </summary>
        private static string m_connectionString = @"Provider = Microsoft.Jet.OleDb.4.0;Persist Security Info=true;Jet OLEDB:Database Password=pwd; Data Source =" + Application.StartupPath + @"\ZKaccess.mdb;";

        /// <summary>
        /// The single connection object shared by every execute and query method; it is created
        /// lazily by Open or rebuilt by CreateConnection.
        /// </summary>
        private static OleDbConnection m_connection = null;
        /// <summary>
        /// Records whether Open opened the connection, so Close only closes what Open opened;
        /// CreateConnection resets it to false.
        /// </summary>
        private static bool m_iOpen = false;

        public static String ConnectionString
        {
            get { return m_connectionString; }
            set {
                // Accepts only a value that contains microsoft.jet.oledb (any case) after its
                // first character. "Provider=Microsoft.Jet.OLEDB.4.0;..." matches at index 9,
                // while a rejected value is dropped silently and the old string and connection
                // stay in use.
                if (!string.IsNullOrEmpty(value) && value.ToLower().IndexOf("microsoft.jet.oledb") > 0)
                {
                    m_connectionString = value;
                    // Rebuilding at once makes later calls use the new database, and the previous
                    // connection is closed first.
                    CreateConnection();
                }
            }
        }


        private static void CreateConnection()
        {            
            if (m_connection != null)
            {
                try
                {
                    // An open or still-connecting connection is closed straight away.
                    if (m_connection.State == ConnectionState.Open || m_connection.State == ConnectionState.Connecting)
                    {
                        m_connection.Close();
                    }
                    else
                    {
                        int sleepCount = 0;
                        // Otherwise a connection that is still executing gets up to five
                        // one-second waits before it is closed anyway.
                        while (m_connection.State == ConnectionState.Executing)
                        {
                            sleepCount++;
                            Thread.Sleep(1000);
                            if (sleepCount >= 5)
                            {
                                break;
                            }
                        }

                        m_connection.Close();
                    }
                }
                catch
                {
                }
            }

            // Errors while closing the old connection are ignored, so a new, closed connection is
            // always created and marked not open.
            m_connection = new OleDbConnection(m_connectionString);
            m_iOpen = false;
        }


        public static bool Open()
        {
            if (m_connection == null)
            {
                CreateConnection();
            }
            if (m_connection != null)
            {
                // Opens only when this class has not marked the connection open and it is not
                // already open, and an exception from Open reaches the caller. The method returns
                // true whenever a connection object exists, which is always the case after
                // CreateConnection.
                if (!m_iOpen && m_connection.State != ConnectionState.Open)
                {
                    m_connection.Open();
                    m_iOpen = true;
                }

                return true;
            }

            return false;
        }



        public static bool Close()
        {
            // Closes only a connection that was opened through Open and is still open; otherwise
            // it returns false and changes nothing.
            if (m_connection != null && m_iOpen && 
                m_connection.State == ConnectionState.Open)
            {
                m_connection.Close();
                m_iOpen = false;

                return true;
            }

            return false;
        }

        #region 执行简单SQL语句

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            // Open sits outside the try, so a failure to open throws, while execution errors
            // become -1. The shared connection is left open afterwards.
            Open();
            using (OleDbCommand cmd = new OleDbCommand())
            {
                try
                {
                    try
                    {
                        PrepareCommand(cmd, m_connection, null, SQLString, cmdParms);
                        int rows = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        return rows;
                    }
                    catch (System.Exception E)
                    {
                        throw new Exception(E.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                    }

                }
                catch
                {
                    return -1;
                }
            }
        }


        static OleDbCommand oledbcommand;
        static OleDbTransaction transaction;

        /// <summary>
        /// 开始事务
        /// </summary>
        public static void BeginTransaction()
        {
            if (oledbcommand == null)
            {
                oledbcommand = new OleDbCommand();
            }
            // Uses m_connection directly, so Open must already have run; beginning a transaction
            // on a closed or missing connection throws.
            transaction = m_connection.BeginTransaction();
            // The shared command carries the transaction into every ExecuteSqlEx call, since OLE
            // DB requires commands on a connection with a pending transaction to be enlisted in
            // it.
            oledbcommand.Transaction = transaction;
        }
        //提交事务
        public static void Commit()
        {
            // Commits the statements run through ExecuteSqlEx since BeginTransaction; it throws if
            // BeginTransaction never ran, because transaction is then null.
            transaction.Commit();
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static int ExecuteSqlEx(string SQLString, params OleDbParameter[] cmdParms)
        {
            Open();
            try
            {
                try
                {
                    // Relies on BeginTransaction having created oledbcommand; without it this call
                    // fails and returns -1, like any other execution error.
                    PrepareCommand(oledbcommand, m_connection, transaction, SQLString, cmdParms);
                    int rows = oledbcommand.ExecuteNonQuery();
                    oledbcommand.Parameters.Clear();

                    return rows;
                }
                catch (System.Exception E)
                {
                    throw new Exception(E.Message);
                }
            }
            catch
            {
                return -1;
            }
        }
        #endregion


        /// <summary>
        /// 执行SQL命令，returns影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString)
        {
            Open();
            using (OleDbCommand cmd = new OleDbCommand(SQLString, m_connection))
            {
                try
                {
                    try
                    {
                        // Errors come back as message-only Exceptions, wrapped twice, and the
                        // shared connection stays open either way.
                        return cmd.ExecuteNonQuery();
                    }
                    catch (System.Exception E)
                    {
                        throw new Exception(E.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                    }
                }
                catch (System.Exception E)
                {
                    throw new Exception(E.Message);
                }
            }
        }





        /// <summary>
        /// 执行查询语句，returns DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <param name="cmdParms">执行命令的参数</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            try
            {
                Open();
                using (OleDbCommand cmd = new OleDbCommand(SQLString, m_connection))
                {
                    try
                    {
                        // PrepareCommand sets the text again, binds and fills the parameters, and
                        // attaches no transaction.
                        PrepareCommand(cmd, cmd.Connection, null, SQLString, cmdParms);
                        using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                        {
                            try
                            {
                                DataSet ds = new DataSet();
                                // Because the connection is already open, Fill leaves it open, so
                                // the shared connection stays usable for the next call.
                                adp.Fill(ds, "ds");
                                cmd.Parameters.Clear();
                                return ds;
                            }
                            finally
                            {
                                DisponseAdp(adp);
                            }
                        }
                    }
                    catch (System.Exception E)
                    {
                        throw new Exception(E.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                    }
                }
            }
            catch (System.Exception E)
            {
                throw new Exception(E.Message);
            }
        }

        private static void DisponseAdp(OleDbDataAdapter adp)
        {
            if (adp != null)
            {
                adp.Dispose();
                adp = null;
            }
        }

        /// <summary>
        /// 执行查询语句，returnsDataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            Open();
            using (OleDbDataAdapter command = new OleDbDataAdapter(SQLString, m_connection))
            {
                DataSet ds = new DataSet();
                try
                {
                    try
                    {
                        // The result table is named "ds"; the adapter is disposed on both the
                        // success and failure paths while the shared connection stays open.
                        command.Fill(ds, "ds");
                        return ds;
                    }
                    catch (System.Exception E)
                    {
                        DisponseAdp(command);
                        throw new Exception(E.Message);
                    }
                    finally
                    {
                        DisponseAdp(command);
                    }
                }
                catch (System.Exception E)
                {
                    throw new Exception(E.Message);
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
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;//cmdType;
            // Clearing first lets the shared oledbcommand be reused across ExecuteSqlEx calls
            // without collecting parameters from earlier statements.
            cmd.Parameters.Clear();
            if (cmdParms != null)
            {
                for (int i = 0; i < cmdParms.Length; i++)
                {
                    OleDbParameter parm = cmdParms[i];
                    // Null values are filled in the caller's parameter objects by type: empty
                    // string for VarChar and Char, DBNull for Date and the binary types, unchanged
                    // for all others.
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

                    cmd.Parameters.Add(parm);
                }
            }
        }
    }
}
