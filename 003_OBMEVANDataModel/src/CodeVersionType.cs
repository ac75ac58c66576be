/*
 * Two program version kinds: Main is 0 and En_Normal is 1.
 */
namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 程序版本类型
    /// </summary>
    public enum CodeVersionType
    {
        Main = 0,
        En_Normal = 1
    }
}
