namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// 批量执行中的一条语句及其参数
    /// </summary>
    public class SqlStatement
    {
        public string CommandText { get; set; }

        /// <summary>
        /// 参数数组, 如 OleDbParameter[]
        /// </summary>
        public object Parameters { get; set; }

        /// <summary>
        /// 本语句对后续语句的影响
        /// </summary>
        public EffentNextType EffentNextType { get; set; }
    }
}
