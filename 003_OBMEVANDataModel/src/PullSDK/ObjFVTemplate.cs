/*
 * All seven properties are strings, including Size, FingerID and Duress, so the class stores
 * values as given and performs no conversion.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 指静脉模板 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjFVTemplate
    {
        public string Pin2 { get; set; }
        public string Fv_ID_Index { get; set; }
        public string Size { get; set; }
        public string FingerID { get; set; }
        public string Duress { get; set; }
        public string UserCode { get; set; }
        public string Fv { get; set; }
    }
}
