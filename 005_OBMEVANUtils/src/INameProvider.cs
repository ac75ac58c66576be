namespace OBMEVAN.Utils
{
    /// <summary>
    /// 名称获取器
    /// </summary>
    public interface INameProvider
    {
        /// <summary>
        /// 获取或设置名称
        /// </summary>
        string Name{get;set;}
    }
}
