/*
 * Serializable alarm entry, keyed by ID, holding Operator, EnrollNumber, a nullable LogTime,
 * MachineAlias and an int AlarmType.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 报警日志
    /// </summary>
    [Serializable]
    public class AlarmLog
    {
        public int ID { get; set; }
        public string Operator { get; set; }
        public string EnrollNumber { get; set; }
        public DateTime? LogTime { get; set; }
        public string MachineAlias { get; set; }
        public int AlarmType { get; set; }
    }
}
