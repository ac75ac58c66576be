/*
 * Pairs an EventType and an InAddr input with an OutType and an OutAddr output. Unset, these read
 * ValidPunch, Any, Lock and Any, while Index, OutTime and Reserved stay strings.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 联动 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjInOutFun
    {
        public string Index { get; set; }
        public EventType EventType { get; set; }
        public InAddrType InAddr { get; set; }
        public OutType OutType { get; set; }
        public OutAddrType OutAddr { get; set; }
        public string OutTime { get; set; }
        public string Reserved { get; set; }
    }
}
