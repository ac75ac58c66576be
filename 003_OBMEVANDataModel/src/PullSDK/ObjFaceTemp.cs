/*
 * Face template row: Pin and Face are strings and the other six properties are ints, so anything
 * assigning them must supply int values.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 面部模板 (设备表的一行, 按列名以反射赋值)
    /// </summary>
    public class ObjFaceTemp
    {
        public int Size { get; set; }
        public string Pin { get; set; }
        public int FaceID { get; set; }
        public int Valid { get; set; }
        public int Reserved { get; set; }
        public int ActiveTime { get; set; }
        public int VfCount { get; set; }
        public string Face { get; set; }
    }
}
