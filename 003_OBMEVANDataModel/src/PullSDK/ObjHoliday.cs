/*
 * Holiday date text plus two enums. Both enums start at 1, so an unset instance holds 0 in each.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 节假日 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjHoliday
    {
        public string Holiday { get; set; }
        public HolidayType HolidayType { get; set; }
        public LoopType Loop { get; set; }
    }
}
