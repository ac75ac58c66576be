/*
 * Static helpers over System.Data.SqlClient. Each helper creates, opens and disposes its own
 * SqlConnection from connectionString, so no connection or transaction spans two calls. The
 * parameterized helpers prepare their command through PrepareCommand. Failures follow three
 * conventions: ExecuteSql(string) and Query log and throw a new Exception with the same message,
 * the parameterized ExecuteSql logs and returns -1, and GetSingle returns null without logging.
 * GetMaxID and Exists inherit GetSingle's null. GetDatabaseAddress only parses a string and
 * touches no database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OBMEVAN.Utils;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// SQL Server 数据访问基础类, 与 DbHelperOleDb 相同的用法; 每次调用打开并关闭一个连接
    /// </summary>
    public abstract class DbHelperSQL
    {
        /// <summary>
        /// Read once from DbHelperSqlDbEx.ConnectionString when the type is initialized. Because
        /// the field is public and writable, assigning it changes the target of every later call.
        /// </summary>
        public static string connectionString = DbHelperSqlDbEx.ConnectionString;

        /// <summary>
        /// 从连接字符串取得服务器、数据库、用户和密码
        /// </summary>
        public static void GetDatabaseAddress(string dbConnectionString, out bool isTrustedConnection, out string server, out string dataBase, out string userId, out string password)
        {
            // Outputs start as false and empty strings, so keys missing from the string leave them
            // that way, and a repeated key keeps its last value.
            isTrustedConnection = false;
            server = dataBase = userId = password = string.Empty;
            // A null string is treated as empty. Example: "Server=.;Database=db1;Integrated
            // Security=SSPI" yields server ".", dataBase "db1" and isTrustedConnection true, with
            // userId and password left empty.
            foreach (string item in (dbConnectionString ?? "").Split(';'))
            {
                string[] nameValue = item.Split('=');
                // Segments without exactly one '=' are skipped. This covers the empty piece after
                // a trailing ';' and also a value that contains '=', such as Password=a=b, which
                // is never read.
                if (nameValue.Length != 2)
                {
                    continue;
                }
                string value = nameValue[1].Trim();
                switch (nameValue[0].Trim().ToLower())
                {
                    case "data source":
                    case "server":
                        server = value;
                        break;
                    case "initial catalog":
                    case "database":
                        dataBase = value;
                        break;
                    case "user id":
                    case "uid":
                        userId = value;
                        break;
                    case "password":
                    case "pwd":
                        password = value;
                        break;
                    case "integrated security":
                        // The match ignores case, so "True" and "sspi" give true, while "yes" or
                        // "false" give false.
                        isTrustedConnection = value.ToLower() == "true" || value.ToLower() == "sspi";
                        break;
                }
            }
        }

        public static int GetMaxID(string FieldName, string TableName)
        {
            // Field and table names are concatenated into the SQL text. An empty table makes max()
            // NULL, which GetSingle turns into null, so the result is 1. A failed query also gives
            // 1. A maximum of 41 yields 42.
            object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
            return obj == null ? 1 : int.Parse(obj.ToString());
        }

        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            // Returns true only when the first cell is present and parses to a non-zero int, for
            // example a count of 3. A count of 0, no row or a failed query all give false.
            return obj != null && int.Parse(obj.ToString()) != 0;
        }

        /// <summary>
        /// 执行SQL语句, 返回影响的记录数; 出错时抛出异常
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            // A call that passes only the SQL text binds to this overload rather than the params
            // one, because C# prefers the non-expanded form. Such a call therefore throws instead
            // of returning -1. Both using blocks dispose the command and connection even when the
            // catch rethrows.
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                try
                {
                    connection.Open();
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception E)
                {
                    LogServer.WriteLog(E.Message, true);
                    throw new Exception(E.Message);
                }
            }
        }

        /// <summary>
        /// 执行带参数的SQL语句, 返回影响的记录数; 出错时返回 -1
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            return ExecuteSql(SQLString, true, cmdParms);
        }

        /// <summary>
        /// 执行带参数的SQL语句, 返回影响的记录数; 出错时返回 -1. 每次调用都使用自己的连接, 执行后关闭
        /// </summary>
        public static int ExecuteSql(string SQLString, bool isCloseConnection, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    connection.Open();
                    PrepareCommand(cmd, connection, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    // Detaches the caller's SqlParameter objects so they can be added to another
                    // command, since a parameter may belong to only one SqlParameterCollection at
                    // a time.
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (Exception E)
                {
                    LogServer.WriteLog(E.Message, true);
                    return -1;
                }
            }
        }

        /// <summary>
        /// 执行查询语句, 返回结果的第一行第一列; 无结果或出错时返回 null
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    connection.Open();
                    PrepareCommand(cmd, connection, SQLString, cmdParms);
                    object obj = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    // ExecuteScalar gives null for no rows and DBNull.Value for a SQL NULL cell.
                    // Both become null, so callers check only one value.
                    return (obj == null || obj == DBNull.Value) ? null : obj;
                }
                catch
                {
                    // Any failure, including a connection error, also returns null and is not
                    // logged.
                    return null;
                }
            }
        }

        /// <summary>
        /// 执行查询语句, 返回 DataSet (表名 "ds")
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlDataAdapter command = new SqlDataAdapter(SQLString, connection))
            {
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    // If the batch returns several result sets, Fill names the later tables ds1,
                    // ds2 and so on, after "ds".
                    command.Fill(ds, "ds");
                    return ds;
                }
                catch (Exception E)
                {
                    LogServer.WriteLog(E.Message, true);
                    throw new Exception(E.Message);
                }
            }
        }

        /// <summary>
        /// Binds the open connection and the text, then clears earlier parameters and adds each
        /// given one. A null Value is replaced with DBNull.Value because SqlClient treats a null
        /// Value as a parameter that was not supplied. The replacement changes the caller's own
        /// parameter objects.
        /// </summary>
        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, string cmdText, SqlParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Clear();
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                {
                    if (parm.Value == null)
                    {
                        parm.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parm);
                }
            }
        }
    }
}
