/*
 * Manages the session connection held in batConn: Open attaches the begin, commit and rollback
 * completion handlers before opening it, and Close clears the record set first and then closes the
 * connection.
 */
namespace OBMEVAN.Data.DBUtility
{
    public partial class DbHelperADODB
    {
        /// <summary>
        /// 打开会话连接, 供 GetRecordSet、ExecuteScalar 和事务使用
        /// </summary>
        public void Open()
        {
            batConn = GetConnection();
            batConn.BeginTransComplete += batConn_BeginTransComplete;
            batConn.CommitTransComplete += batConn_CommitTransComplete;
            batConn.RollbackTransComplete += batConn_RollbackTransComplete;
            batConn.Open("", "", "", -1);
        }

        /// <summary>
        /// 关闭会话中的记录集和连接
        /// </summary>
        public void Close()
        {
            ClearRecordSet();
            // Skips Close when batConn is null or already closed, so Close may be called
            // repeatedly.
            if (batConn != null && batConn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                batConn.Close();
            }
        }
    }
}
