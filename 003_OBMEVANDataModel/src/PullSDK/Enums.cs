/*
 * Enumerations and the real-time event delegate used by the PullSDK row classes, such as
 * ObjInOutFun, ObjHoliday, ObjTemplateV10 and ObjRTLogInfo. Casting an unlisted number to any of
 * these enums still succeeds, so a code not named here passes through as a bare value.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 门号
    /// </summary>
    public enum DoorType
    {
        LockDoor1 = 1,
        LockDoor2 = 2,
        LockDoor3 = 3,
        LockDoor4 = 4
    }

    /// <summary>
    /// 事件类型: 设备的事件代码, 以及程序自己的事件 (1000 起)
    /// </summary>
    public enum EventType
    {
        ValidPunch = 0,
        MultiCardVerifyValid = 26,
        VerifyFP = 14,
        VerifyInvalidTimeZone = 21,
        VerifyInvalidTimePeriod = 22,
        VerifyErrorAntipass = 24,
        DoorCauseAlarm = 102,
        DoorOpen = 200,
        DoorClose = 201,
        SwitchButtonOpen = 202,
        VerifyAuxiliaryInput = 220,
        Punch = 1000,
        Connect = 1001,
        Disconnect = 1002,
        Unknown = 1003,
        Warning1n = 1004,
        VerifyOK = 1005,
        Event_log = 1006,
        EventLogCapacity = 1007,
        InputExecuted = 1008,
        VerifyInvalidUserTimePeriod = 1009
    }

    /// <summary>
    /// 手指编号 0-9, 设备可用 0-15
    /// </summary>
    public enum FingerType
    {
        /// <summary>
        /// Only Finger0 is numbered; each later member counts up by one, so Finger15 is 15.
        /// </summary>
        Finger0 = 0, Finger1, Finger2, Finger3, Finger4, Finger5, Finger6, Finger7,
        Finger8, Finger9, Finger10, Finger11, Finger12, Finger13, Finger14, Finger15
    }

    /// <summary>
    /// 模板标志
    /// </summary>
    public enum ValidType
    {
        Invalid = 0,
        Available = 1,
        POST = 2,
        Duress = 3
    }

    /// <summary>
    /// 验证方式
    /// </summary>
    public enum VerifiedType
    {
        None = 0,
        FP = 1,
        Pwd = 3,
        Card = 4
    }

    /// <summary>
    /// HolidayType and LoopType both start at 1, so their default value 0 matches no named member.
    /// </summary>
    public enum HolidayType { Type1 = 1, Type2 = 2, Type3 = 3 }

    public enum LoopType { NotLoop = 1, Loop = 2 }

    /// <summary>
    /// Any is 0, so an unset InAddr or OutAddr reads as Any.
    /// </summary>
    public enum InAddrType { Any = 0, In1 = 1, In2 = 2, In3 = 3, In4 = 4 }

    public enum OutAddrType { Any = 0, Out1 = 1, Out2 = 2, Out3 = 3, Out4 = 4 }

    public enum OutType { Lock = 0, Auxiliary = 1 }

    /// <summary>
    /// 设备数据表
    /// </summary>
    public enum Tables
    {
        /// <summary>
        /// These unnumbered members take the values 0 to 8 in listed order, and ToString() returns
        /// the lowercase name as written, for example "templatev10".
        /// </summary>
        user, userauthorize, holiday, timezone, transaction, firstcard, multimcard, inoutfun, templatev10
    }

    /// <summary>
    /// 出入状态
    /// </summary>
    public enum InOutCodeType
    {
        EntryRecord = 0,
        LeaveRecord = 1,
        OtherRecord = 2
    }

    /// <summary>
    /// 设备实时事件
    /// </summary>
    public delegate void DeviceRTEventHandler(OBMEVAN.Data.Model.Machines sender, ObjRTLogInfo RTLog);
}
