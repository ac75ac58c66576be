/*
 * Index, DoorId and five group slots, all strings. Because Group1 to Group5 are fixed properties,
 * a row holds at most five groups.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 多卡开门 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjMultimCard
    {
        public string Index { get; set; }
        public string DoorId { get; set; }
        public string Group1 { get; set; }
        public string Group2 { get; set; }
        public string Group3 { get; set; }
        public string Group4 { get; set; }
        public string Group5 { get; set; }
    }
}
