/*
 * Serializable report entry holding an int Id, ReportName and a free-text Memo.
 */
namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 自定义报表
    /// </summary>
    [System.Serializable]
    public class CustomReport
    {
        public int Id { get; set; }
        public string ReportName { get; set; }
        public string Memo { get; set; }
    }
}
