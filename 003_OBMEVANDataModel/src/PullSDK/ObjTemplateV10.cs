/*
 * Fingerprint row in which FingerID and Valid are enums and the rest are strings. Unset, those two
 * read Finger0 and Invalid, both 0.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 指纹模板(10.0) (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjTemplateV10
    {
        public string UID { get; set; }
        public string Size { get; set; }
        public string Pin { get; set; }
        public FingerType FingerID { get; set; }
        public ValidType Valid { get; set; }
        public string Template { get; set; }
        public string Resverd { get; set; }
        public string EndTag { get; set; }
    }
}
