/*
 * Serializable row for one biometric template of a user, holding UserID and BadgeNumber, creation
 * audit fields, string flags, BioType, Version, DataFormat, the template number and index, and
 * TemplateData as text.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 生物模板
    /// </summary>
    [Serializable]
    public class BioTemplate
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string BadgeNumber { get; set; }
        public string CreateOperator { get; set; }
        public DateTime? CreateTime { get; set; }
        public string ValidFlag { get; set; }
        public string IsDuress { get; set; }
        public int BioType { get; set; }
        public string Version { get; set; }
        public int DataFormat { get; set; }
        public int TemplateNO { get; set; }
        public int TemplateNOIndex { get; set; }
        /// <summary>
        /// This is the only nullable int, so a missing value is null rather than 0.
        /// </summary>
        public int? nOldType { get; set; }
        public string TemplateData { get; set; }
    }
}
