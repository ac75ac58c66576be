/*
 * Three string properties, Pin, DoorID and TimezoneID, none of which are parsed or validated here.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 首卡开门 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjFirstCard
    {
        public string Pin { get; set; }
        public string DoorID { get; set; }
        public string TimezoneID { get; set; }
    }
}
