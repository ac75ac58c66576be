namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 分页设置
    /// </summary>
    public class PageDateSet
    {
    }
}
