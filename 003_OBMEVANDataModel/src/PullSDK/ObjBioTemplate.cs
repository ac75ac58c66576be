/*
 * Every property is a string, including numeric-looking ones such as Type, Format, No and Index.
 * No parsing happens here, so callers convert values as needed.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 生物模板 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjBioTemplate
    {
        public string Pin { get; set; }
        public string Valid { get; set; }
        public string Duress { get; set; }
        public string Type { get; set; }
        public string MajorVer { get; set; }
        public string MinorVer { get; set; }
        public string Format { get; set; }
        public string No { get; set; }
        public string Index { get; set; }
        public string Tmp { get; set; }
    }
}
