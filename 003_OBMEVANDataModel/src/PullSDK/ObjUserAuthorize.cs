/*
 * Links one user PIN to one door id and one time-zone id, all as strings.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 用户门禁权限 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjUserAuthorize
    {
        public string Pin { get; set; }
        public string AuthorizeDoorId { get; set; }
        public string AuthorizeTimezoneId { get; set; }
    }
}
