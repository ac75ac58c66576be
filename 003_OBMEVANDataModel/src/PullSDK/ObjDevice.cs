/*
 * Three-value device descriptor that Machines.ToDeviceModel fills from DevSDKType, device_type and
 * door_count.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 下发命令所用的设备
    /// </summary>
    public class ObjDevice
    {
        public SDKType DevSDKType { get; set; }

        public int DeviceType { get; set; }

        public int door_count { get; set; }
    }
}
