/*
 * Settings holder for one device whose only logic is ToDeviceModel. Most properties are int,
 * DateFormat and UILanguage are short, and FingerFunOn, the Wireless and Biometric values, and the
 * address fields are strings. Unassigned ints read 0 and unassigned strings read null.
 */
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

        public int ID { get; set; }

        public string IP { get; set; }

        public string platform { get; set; }

        public string MachineAlias { get; set; }

        public string sn { get; set; }

        public string FirmwareVersion { get; set; }

        public string UDataTableDescription { get; set; }

        public string CompatOldFirmware { get; set; }

        public string language { get; set; }

        public int MachineNumber { get; set; }

        public int FpVersion { get; set; }

        public int UserExtFmt { get; set; }

        /// <summary>
        /// IsTFTMachine is the only bool here; properties such as NetOn and WIFIOn are ints.
        /// </summary>
        public bool IsTFTMachine { get; set; }

        /// <summary>
        /// The Biometric values are strings, as in ObjDeviceParam, so these counts are text and
        /// must be parsed before any arithmetic.
        /// </summary>
        public string BiometricType { get; set; }

        public string BiometricVersion { get; set; }

        public string BiometricMaxCount { get; set; }

        public string BiometricUsedCount { get; set; }

        public int acpanel_type { get; set; }

        public int reader_count { get; set; }

        public int aux_in_count { get; set; }

        public int aux_out_count { get; set; }

        public string device_name { get; set; }

        public int IsOnlyRFMachine { get; set; }

        public int PinWidth { get; set; }

        public int max_finger_count { get; set; }

        public int fingercount { get; set; }

        public int FaceCount { get; set; }

        public int max_user_count { get; set; }

        public int usercount { get; set; }

        public int ACFun { get; set; }

        public int WIFI { get; set; }

        public int WIFIOn { get; set; }

        public int WIFIDHCP { get; set; }

        public string WirelessSSID { get; set; }

        public string WirelessKey { get; set; }

        public string WirelessAddr { get; set; }

        public string WirelessMask { get; set; }

        public string WirelessGateWay { get; set; }

        public int CardFun { get; set; }

        public int FaceFunOn { get; set; }

        /// <summary>
        /// ipaddress, subnet_mask and gateway are separate from IP, and nothing in this class keeps
        /// them in step.
        /// </summary>
        public string ipaddress { get; set; }

        public string subnet_mask { get; set; }

        public string gateway { get; set; }

        /// <summary>
        /// Baudrate is an int, while ObjDeviceParam carries the string RS232BaudRate.
        /// </summary>
        public int Baudrate { get; set; }

        public int Only1_1Mode { get; set; }

        public int OnlyCheckCard { get; set; }

        public int MifireMustRegistered { get; set; }

        public int RFCardOn { get; set; }

        public int Mifire { get; set; }

        public int MifireId { get; set; }

        public int NetOn { get; set; }

        public int RS232On { get; set; }

        public int RS485On { get; set; }

        public int FreeType { get; set; }

        public int FreeTime { get; set; }

        /// <summary>
        /// DateFormat and UILanguage are short here but int in ObjDeviceParam, so copying them from
        /// it needs an explicit cast, and values above 32767 do not fit.
        /// </summary>
        public short DateFormat { get; set; }

        public int NoDisplayFun { get; set; }

        public short UILanguage { get; set; }

        public int VoiceTipsOn { get; set; }

        public int TOMenu { get; set; }

        public int VOLUME { get; set; }

        public int VRYVH { get; set; }

        public int KeyPadBeep { get; set; }

        /// <summary>
        /// FingerFunOn is a string, unlike the int FaceFunOn and FvFunOn.
        /// </summary>
        public string FingerFunOn { get; set; }

        public int FvFunOn { get; set; }

        public int SiteCode { get; set; }

        public int VisilightFun { get; set; }

        public int MaskDetectionFunOn { get; set; }

        public int IRTempDetectionFunOn { get; set; }

        /// <summary>
        /// 设备所用的SDK
        /// </summary>
        public SDKType DevSDKType { get; set; }

        /// <summary>
        /// 转换为下发命令所用的设备
        /// </summary>
        public PullSDK.ObjDevice ToDeviceModel()
        {
            // Builds a new ObjDevice on each call from only DevSDKType, device_type and
            // door_count; none of the other settings are carried over.
            return new PullSDK.ObjDevice
            {
                DevSDKType = this.DevSDKType,
                DeviceType = this.device_type,
                door_count = this.door_count
            };
        }
    }
}
