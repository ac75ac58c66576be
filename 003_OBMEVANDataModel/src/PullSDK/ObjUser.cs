/*
 * A plain property bag for one device user with no behaviour; every field is a string, including
 * StartTime and EndTime, except the integer Privilege.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 用户 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjUser
    {
        public string Id { get; set; }
        public string CardNo { get; set; }
        public string Pin { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Group { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public int Privilege { get; set; }
    }
}
