namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// 批量执行时一条语句对后续语句的影响
    /// </summary>
    public enum EffentNextType
    {
        /// <summary>
        /// 对其他语句无影响
        /// </summary>
        None = 0,
        /// <summary>
        /// 当前语句(select count(...))有结果时才继续执行
        /// </summary>
        WhenHaveContine = 1,
        /// <summary>
        /// 当前语句(select count(...))无结果时才继续执行
        /// </summary>
        WhenNoHaveContine = 2,
        /// <summary>
        /// 当前语句影响行数为0时回滚全部
        /// </summary>
        ExcuteEffectRows = 3
    }
}
