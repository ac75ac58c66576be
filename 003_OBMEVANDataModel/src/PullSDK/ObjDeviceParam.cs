/*
 * Device parameter holder with no logic. Most numeric settings are int, IsTFTMachine is the only
 * bool, and text such as IPAddress, FirmVer and SerialNumber is string. Unassigned ints read 0 and
 * unassigned strings read null. Several names match Machines properties only up to case or style,
 * such as AcFun and ACFun or MaxUserCount and max_user_count, so a copy by exact name would miss
 * them.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 设备参数 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjDeviceParam
    {
        /// <summary>
        /// Parameters is a single string, and this class neither splits nor interprets it.
        /// </summary>
        public string Parameters { get; set; }
        public string ComPwd { get; set; }
        public string IPAddress { get; set; }
        public string GATEIPAddress { get; set; }
        public string NetMask { get; set; }
        public string ZKFPVersion { get; set; }
        public string Platform { get; set; }
        public string DeviceName { get; set; }
        public string FirmVer { get; set; }
        public string SerialNumber { get; set; }
        public string MachineType { get; set; }
        /// <summary>
        /// Kept as text here, while Machines holds an int Baudrate.
        /// </summary>
        public string RS232BaudRate { get; set; }
        public string CompatOldFirmware { get; set; }
        public string FingerFunOn { get; set; }
        public string BiometricType { get; set; }
        public string BiometricVersion { get; set; }
        public string BiometricMaxCount { get; set; }
        public string BiometricUsedCount { get; set; }
        public string WirelessSSID { get; set; }
        public string WirelessKey { get; set; }
        public string WirelessAddr { get; set; }
        public string WirelessMask { get; set; }
        public string WirelessGateWay { get; set; }
        public bool IsTFTMachine { get; set; }
        public int PinWidth { get; set; }
        public int UserExtFmt { get; set; }
        public int VisilightFun { get; set; }
        public int MaskDetectionFunOn { get; set; }
        public int IRTempDetectionFunOn { get; set; }
        public int MaxUserFingerCount { get; set; }
        public int TemplateCount { get; set; }
        public int FaceCount { get; set; }
        public int MaxUserCount { get; set; }
        public int UserCount { get; set; }
        public int AcFun { get; set; }
        public int CardFun { get; set; }
        public int FaceFunOn { get; set; }
        public int FvFunOn { get; set; }
        public int MachineNumber { get; set; }
        public int Only1_1Mode { get; set; }
        public int OnlyCheckCard { get; set; }
        public int MifireMustRegistered { get; set; }
        public int RFCardOn { get; set; }
        public int Mifire { get; set; }
        public int MifireId { get; set; }
        public int FreeTime { get; set; }
        public int FreeType { get; set; }
        /// <summary>
        /// DateFormat and UILanguage are int here but short in Machines, so values above 32767
        /// cannot be copied across.
        /// </summary>
        public int DateFormat { get; set; }
        public int NoDisplayFun { get; set; }
        public int UILanguage { get; set; }
        public int VoiceTipsOn { get; set; }
        public int VRYVH { get; set; }
        public int KeyPadBeep { get; set; }
        public int TOMenu { get; set; }
        public int VOLUME { get; set; }
        public int NetOn { get; set; }
        public int RS232On { get; set; }
        public int RS485On { get; set; }
        public int WIFI { get; set; }
        public int WIFIOn { get; set; }
        public int WIFIDHCP { get; set; }
        public int WGCardWithSiteCode { get; set; }
        public int LockCount { get; set; }
        public int ReaderCount { get; set; }
        public int AuxInCount { get; set; }
        public int AuxOutCount { get; set; }
        public int IsOnlyRFMachine { get; set; }
        public int MaxAttLogCount { get; set; }
        public int MThreshold { get; set; }
        public int BackupTime { get; set; }
        public int Door4ToDoor2 { get; set; }
        public int SimpleEventType { get; set; }
        public int PC485AsInbio485 { get; set; }
        public int MasterInbio485 { get; set; }
        public int DeviceID { get; set; }
        public int CardFormatFunOn { get; set; }
        public int Ext485ReaderFunOn { get; set; }
        /// <summary>
        /// VerifyStyles and EventTypes are strings among ints and are stored without parsing.
        /// </summary>
        public string VerifyStyles { get; set; }
        public string EventTypes { get; set; }
        /// <summary>
        /// ExtAuxBoardFunOn and the MaxExt counts are independent ints; nothing ties the limits to
        /// the flag.
        /// </summary>
        public int ExtAuxBoardFunOn { get; set; }
        public int MaxExtLockCount { get; set; }
        public int MaxExtReaderCount { get; set; }
        public int MaxExtAuxInCount { get; set; }
        public int MaxExtAuxOutCount { get; set; }
        /// <summary>
        /// Language is a string here and is named language in Machines.
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// ReaderEncrypt and InfoHide each sit beside a FunOn property, and this class sets neither
        /// value from the other.
        /// </summary>
        public int ReaderEncryptFunOn { get; set; }
        public int ReaderEncrypt { get; set; }
        public int InfoHideFunOn { get; set; }
        public int InfoHide { get; set; }
    }
}
