namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 系统用户
    /// </summary>
    public class AuthUser
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string username { get; set; }
    }
}
