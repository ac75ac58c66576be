/*
 * One found device: DevType and Port are the only ints, and Device, MAC, IP, SN, Protype, Ver,
 * GATEIPAddress, NetMask and MachineType are unparsed strings.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 搜索到的设备 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjMachine
    {
        public string Device { get; set; }
        public string MAC { get; set; }
        public string IP { get; set; }
        public int DevType { get; set; }
        public int Port { get; set; }
        public string SN { get; set; }
        public string Protype { get; set; }
        public string Ver { get; set; }
        public string GATEIPAddress { get; set; }
        public string NetMask { get; set; }
        public string MachineType { get; set; }
    }
}
