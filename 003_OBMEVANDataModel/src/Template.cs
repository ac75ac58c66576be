namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 指纹模板
    /// </summary>
    public class Template
    {
        public int USERID { get; set; }
        public string Pin { get; set; }
        public int FINGERID { get; set; }
        public int Valid { get; set; }

        /// <summary>
        /// 1 有效, 3 胁迫
        /// </summary>
        public short Flag { get; set; }

        /// <summary>
        /// 9.0 指纹模板
        /// </summary>
        public byte[] TEMPLATE3 { get; set; }

        /// <summary>
        /// 10.0 指纹模板
        /// </summary>
        public byte[] TEMPLATE4 { get; set; }

        public byte[] TempPlate { get; set; }
    }
}
