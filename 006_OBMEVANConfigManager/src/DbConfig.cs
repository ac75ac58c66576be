/*
 * Holds three process-wide connection strings as settable static properties that have no loading
 * logic of their own.
 */
namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 数据库属性配置返回
    /// </summary>
    public class DbConfig
    {
        public static string SqlConnectString
        {
            get;
            set;
        }
        public static string OleConnectString
        {
            get;
            set;
        }
        public static string OracleConnectString
        {
            get;
            set;
        }
    }

}
