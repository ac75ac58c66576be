/*
 * Holds one access-control transaction as flat fields; every field is text except Verified and
 * EventType, which are enum-typed.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 门禁记录 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjTransAction
    {
        public string Cardno { get; set; }
        public string Pin { get; set; }
        public VerifiedType Verified { get; set; }
        public string DoorID { get; set; }
        public EventType EventType { get; set; }
        public string InOutState { get; set; }
        public string Time_second { get; set; }
    }
}
