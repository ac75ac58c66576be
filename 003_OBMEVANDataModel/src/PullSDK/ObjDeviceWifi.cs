/*
 * Wireless settings together with MAC. WIFI, WirelessOn and WirelessDHCP are ints, while the SSID,
 * key, address, mask and gateway stay unparsed strings.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 无线网络 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjDeviceWifi
    {
        public string MAC { get; set; }
        public int WIFI { get; set; }
        public int WirelessOn { get; set; }
        public int WirelessDHCP { get; set; }
        public string WirelessSSID { get; set; }
        public string WirelessKey { get; set; }
        public string WirelessAddr { get; set; }
        public string WirelessMask { get; set; }
        public string WirelessGateWay { get; set; }
    }
}
