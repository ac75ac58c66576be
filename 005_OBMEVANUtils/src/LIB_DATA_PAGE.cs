using OBMEVAN.ConfigManager;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 获取当前分页函数
    /// </summary>
    /// <param name="pageSet"></param>
    public delegate void GetCurrPageDatahandle(PageDateSet pageSet);


}
