/*
 * Real-time event row. Date is a non-nullable DateTime, DevID an int and EType an EventType, and
 * the rest are strings. Unset, Date is DateTime.MinValue and EType is ValidPunch (0).
 */
using System;

namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 实时事件 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjRTLogInfo
    {
        public DateTime Date { get; set; }
        public int DevID { get; set; }
        public EventType EType { get; set; }
        public string DoorID { get; set; }
        public string DoorStatus { get; set; }
        public string InOutStatus { get; set; }
        public string IP { get; set; }
        public string Pin { get; set; }
        public string StatusInfo { get; set; }
        public string VerifyType { get; set; }
        public string WarningStatus { get; set; }
        public string CardNo { get; set; }
    }
}
