/*
 * Runs SQL Server commands and queries over one static SqlConnection that every caller shares.
 * Open lazily creates that connection from the static connection string, then opens it, or reopens
 * it if it was closed or broken. Each ExecuteSql overload and Query calls Open first and leaves
 * the connection open afterwards, so Close is a separate call. The m_iOpen flag records whether
 * this class opened the connection, and Close acts only when it is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Utils;

namespace OBMEVAN.Data.DBUtility
{
    public abstract class DbHelperSqlDbEx
    {
        //Database connection strings
        public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }
        /// <summary>
        /// Read by CreateConnection only when the shared connection is built. Once m_connection
        /// exists, assigning ConnectionString does not change the connection in use.
        /// </summary>
        private static string connectionString = "Data Source=.;Database=ZKaccess;Integrated Security =false;Password=YOUR_PASSWORD;User ID=sa;";

        private static SqlConnection m_connection = null;
        /// <summary>
        /// True after Open succeeded and until Close or CreateConnection clears it; Open and Close
        /// use it together with the connection's actual State.
        /// </summary>
        private static bool m_iOpen = false;

        private static void CreateConnection()
        {
            if (m_connection != null)
            {
                try
                {
                    // An existing connection that is open or connecting is closed at once.
                    // Otherwise, while it reports Executing, this polls once a second and gives up
                    // after 5 tries, about 5 seconds, then closes it anyway. Any exception during
                    // that close is swallowed so a fresh connection is always created.
                    if (m_connection.State == ConnectionState.Open || m_connection.State == ConnectionState.Connecting)
                        m_connection.Close();
                    else
                    {
                        int i = 0;
                        while (m_connection.State == ConnectionState.Executing)
                        {
                            i++;
                            System.Threading.Thread.Sleep(1000);
                            if (i >= 5)
                            {
                                break;
                            }
                        }
                        m_connection.Close();
                    }
                }
                catch { }
            }
            m_connection = new SqlConnection(connectionString);
            m_iOpen = false;
        }

        public static bool Open()
        {
            // Returns true whenever a connection object exists after this check, including when it
            // was already open and nothing had to be done.
            if (m_connection == null)
                CreateConnection();
            if (m_connection != null)
            {
                // Calling Open repeatedly is harmless. The connection is opened only while m_iOpen
                // is false or the connection has been closed or broken, and it is not already open.
                if ((!m_iOpen || m_connection.State == ConnectionState.Closed || m_connection.State == ConnectionState.Broken)
                    && m_connection.State != ConnectionState.Open)
                {
                    // A broken connection must be closed before Open can be called on it again.
                    if (m_connection.State == ConnectionState.Broken)
                        m_connection.Close();
                    m_connection.Open();
                    m_iOpen = true;
                }
                return true;
            }
            else
                return false;
        }
        public static bool Close()
        {
            // Returns false and does nothing if the connection was never opened through Open or is
            // no longer in the Open state.
            if (m_connection != null && m_iOpen && m_connection.State == ConnectionState.Open)
            {
                m_connection.Close();
                m_iOpen = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 	Execute sql statement,  don't generate record set 
        /// </summary>
        /// <param name="SQLString">sql string or tablename</param>
        /// <param name="args">Sql parameter</param>
        /// <returns>Affected records count</returns>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            Open();
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    // Parameters are cleared after execution so the same SqlParameter objects can
                    // be attached to another command. A failure is rethrown as a plain Exception
                    // that carries only the message, so the original exception type is not passed
                    // on.
                    PrepareCommand(cmd, m_connection, null, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (Exception E)
                {
                    throw new Exception(E.Message);
                }
                finally
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// Execute sql statement,  don't generate record set, and return the opertion status
        /// </summary>
        /// <param name="SQLString Sql">string or tablename</param>
        /// <param name="args">Sql parameter</param>
        /// <returns>是否成功</returns>
        public static int ExecuteSql(string SQLString, bool isCloseConnection, params SqlParameter[] cmdParms)
        {
            Open();
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    // Unlike the overload above, any failure returns -1 instead of throwing, so
                    // callers must check for -1.
                    PrepareCommand(cmd, m_connection, null, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch
                {
                    return -1;
                }
                finally
                {
                    cmd.Dispose();
                }
            }
        }

        public static int ExecuteSql(string SQLString)
        {
            Open();
            using (SqlCommand cmd = new SqlCommand(SQLString, m_connection))
            {
                int rows = -1;
                try
                {
                    // Runs the text with no parameters. A failure is rethrown as a plain Exception
                    // with the original message, and the connection stays open.
                    rows = cmd.ExecuteNonQuery();
                }
                catch (Exception E)
                {
                    throw new Exception(E.Message);
                }
                finally
                {
                    cmd.Dispose();
                }
                return rows;
            }
        }

        /// <summary>
        ///  Query and get result table
        /// </summary>
        /// <param name="SQLString">sql string or table name</param>
        /// <param name="args">parameter</param>
        /// <returns></returns>
        public static DataSet Query(string SQLString)
        {
            Open();
            DataSet ds = new DataSet();
            try
            {
                SqlDataAdapter command = new SqlDataAdapter(SQLString, m_connection);
                try
                {
                    // The result is loaded into a table named "ds" in the returned DataSet.
                    // Because Open already opened the shared connection, Fill leaves it open
                    // afterwards.
                    command.Fill(ds, "ds");
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return ds;
        }

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null)
                cmd.Transaction = trans;
            // Always text; stored-procedure names are not supported through this path.
            cmd.CommandType = CommandType.Text;

            cmd.Parameters.Clear();
            if (cmdParms != null)
                for (int i = 0; i < cmdParms.Length; i++)
                {
                    SqlParameter p = cmdParms[i];
                    // A null Value on an input or input-output parameter is replaced with
                    // DBNull.Value on the caller's own parameter object, because SqlClient treats
                    // a null Value as a parameter that was not supplied.
                    if ((p.Direction == ParameterDirection.InputOutput || p.Direction == ParameterDirection.Input)
                        && (p.Value == null))
                        p.Value = DBNull.Value;
                    cmd.Parameters.Add(p);
                }
        }
    }
}
