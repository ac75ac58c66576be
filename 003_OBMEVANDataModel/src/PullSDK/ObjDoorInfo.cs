/*
 * Settings for one door. The DoorType is set through the constructor, the two password values are
 * strings, and every other setting is an int that reads 0 until assigned.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 门参数
    /// </summary>
    public class ObjDoorInfo
    {
        /// <summary>
        /// Declaring this constructor removes the implicit parameterless one, so every instance
        /// needs a DoorType and new ObjDoorInfo() does not compile.
        /// </summary>
        public ObjDoorInfo(DoorType doorType)
        {
            DoorType = doorType;
        }

        /// <summary>
        /// The setter is public, so the door can still be changed after construction.
        /// </summary>
        public DoorType DoorType { get; set; }
        public string DoorForcePassWord { get; set; }
        public string DoorSupperPassWord { get; set; }
        public int DoorCancelKeepOpenDay { get; set; }
        public int DoorCloseAndLock { get; set; }
        public int DoorDetectortime { get; set; }
        public int DoorDrivertime { get; set; }
        public int DoorFirstCardOpenDoor { get; set; }
        public int DoorIntertime { get; set; }
        public int DoorKeepOpenTimeZone { get; set; }
        public int DoorMultiCardOpenDoor { get; set; }
        public int DoorMultiCardInterTime { get; set; }
        public int DoorSensorType { get; set; }
        public int DoorSensorTimeout { get; set; }
        public int DoorValidTZ { get; set; }
        public int DoorVerifyType { get; set; }
        public int DoorReaderIOState { get; set; }
        public int DoorDelayOpenTime { get; set; }
        public int ManualCtlMode { get; set; }
        public int ERRTimes { get; set; }
        public int SRBOn { get; set; }
    }
}
