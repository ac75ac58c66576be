/*
 * One time-zone row: TimezoneId plus 30 time strings, three for each day from Sunday to Saturday
 * and three each for Hol1, Hol2 and Hol3. None of them is parsed or checked for order.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 时间段 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjTimeZone
    {
        public string TimezoneId { get; set; }
        /// <summary>
        /// Each day has exactly three slots, Time1 to Time3, so a fourth period per day would need
        /// new properties here.
        /// </summary>
        public string SunTime1 { get; set; }
        public string SunTime2 { get; set; }
        public string SunTime3 { get; set; }
        public string MonTime1 { get; set; }
        public string MonTime2 { get; set; }
        public string MonTime3 { get; set; }
        public string TueTime1 { get; set; }
        public string TueTime2 { get; set; }
        public string TueTime3 { get; set; }
        public string WedTime1 { get; set; }
        public string WedTime2 { get; set; }
        public string WedTime3 { get; set; }
        public string ThuTime1 { get; set; }
        public string ThuTime2 { get; set; }
        public string ThuTime3 { get; set; }
        public string FriTime1 { get; set; }
        public string FriTime2 { get; set; }
        public string FriTime3 { get; set; }
        public string SatTime1 { get; set; }
        public string SatTime2 { get; set; }
        public string SatTime3 { get; set; }
        /// <summary>
        /// The Hol1 to Hol3 groups follow the same three-slot pattern as the weekdays, and unset
        /// slots read null.
        /// </summary>
        public string Hol1Time1 { get; set; }
        public string Hol1Time2 { get; set; }
        public string Hol1Time3 { get; set; }
        public string Hol2Time1 { get; set; }
        public string Hol2Time2 { get; set; }
        public string Hol2Time3 { get; set; }
        public string Hol3Time1 { get; set; }
        public string Hol3Time2 { get; set; }
        public string Hol3Time3 { get; set; }
    }
}
