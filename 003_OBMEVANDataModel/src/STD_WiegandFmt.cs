/*
 * Groups the Wiegand output settings (format, failure id, area code, pulse interval and width,
 * content) with the input settings (format, bit count, pulse width and interval, content); only
 * the two formats are strings.
 */
namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 独立式门禁的韦根输入输出格式
    /// </summary>
    public class STD_WiegandFmt
    {
        public string OutWiegandFmt { get; set; }
        public int OutFailureId { get; set; }
        public int OutAreaCode { get; set; }
        public int OutPulseInterval { get; set; }
        public int OutPulseWidth { get; set; }
        public int OutContent { get; set; }
        public string InWiegandFmt { get; set; }
        public int InBitCount { get; set; }
        public int InPulseWidth { get; set; }
        public int InPulseInterval { get; set; }
        public int InContent { get; set; }
    }
}
