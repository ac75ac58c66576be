namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 设备
    /// </summary>
    public class Machines
    {
        /// <summary>
        /// 设备类型
        /// </summary>
        public int device_type { get; set; }

        /// <summary>
        /// 门数
        /// </summary>
        public int door_count { get; set; }

        /// <summary>
        /// 设备所用的SDK
        /// </summary>
        public SDKType DevSDKType { get; set; }

        /// <summary>
        /// 转换为下发命令所用的设备
        /// </summary>
        public PullSDK.ObjDevice ToDeviceModel()
        {
            return new PullSDK.ObjDevice
            {
                DevSDKType = this.DevSDKType,
                DeviceType = this.device_type,
                door_count = this.door_count
            };
        }
    }
}
