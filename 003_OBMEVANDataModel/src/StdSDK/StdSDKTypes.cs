/*
 * Collects the standalone-device data shapes. Group and UserVerifyType are plain property bags,
 * and the two enums give each member an explicit, non-contiguous integer. Because every value is
 * written out, reordering or inserting members leaves the existing numbers unchanged, but editing
 * a value changes what that member converts to.
 */
namespace OBMEVAN.Data.Model.StdSDK
{
    /// <summary>
    /// 独立式门禁的组: 组号、三个时间段、节假日是否有效和验证方式
    /// </summary>
    public class Group
    {
        public int GroupNo { get; set; }
        public int TimeZoneId1 { get; set; }
        public int TimeZoneId2 { get; set; }
        public int TimeZoneId3 { get; set; }
        /// <summary>
        /// Held as an int flag rather than a bool, like VerifyMode.
        /// </summary>
        public int ValidOnHoliday { get; set; }
        public int VerifyMode { get; set; }
    }

    /// <summary>
    /// 用户的验证方式
    /// </summary>
    public class UserVerifyType
    {
        public string Pin { get; set; }
        public int VerifyMode { get; set; }
    }

    /// <summary>
    /// 设备数据统计项: 数量和容量
    /// </summary>
    public enum MachineDataStatusCode
    {
        UserCnt = 2,
        FPCnt = 3,
        FaceCnt = 21,
        FPCapacity = 101,
        UserCapacity = 102
    }

    /// <summary>
    /// 设备信息项
    /// </summary>
    public enum DeviceInfoCode
    {
        DeviceNumber = 2,
        RS232Baudrate = 9,
        RecMode = 13,
        OnlyCard = 14,
        MifareMustRegistered = 15,
        FreeType = 16,
        FreeTime = 17,
        DateFormat = 34,
        VoiceTipsOn = 35,
        NetOn = 38,
        RS232On = 39,
        RS485On = 40,
        DoorDrvTime = 46,
        WgFailureId = 70,
        WgAreaCode = 71,
        WgPulseIntv = 72,
        WgPulseWidth = 73
    }
}
