namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// This describes one card reader on a door. ReaderState marks whether the reader is for entry
    /// or exit.
    /// </summary>
    public class AccReader
    {

        /// <summary>
        /// 门表id
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 门编号
        /// </summary>
        public int DoorId { get; set; }
        /// <summary>
        /// 读卡器编号
        /// </summary>
        public int ReaderNo { get; set; }

        /// <summary>
        /// 读卡器名称
        /// </summary>
        public string ReaderName { get; set; }
        /// <summary>
        /// 读卡器状态
        /// </summary>
        public AccReaderState ReaderState { get; set; }

        /// <summary>
        /// 读卡器状态枚举
        /// </summary>
        public enum AccReaderState
        {
            /// <summary>
            /// 进
            /// </summary>
            In = 0,
            /// <summary>
            /// 出
            /// </summary>
            Out = 1,
        }

        #region Copy and Paste
        /// <summary>
        /// 复制一个新的对象
        /// </summary>
        public AccReader Copy()
        {
            // This is a shallow copy. All members are values, strings or an enum, so the copy is
            // independent of the source object.
            return (AccReader)MemberwiseClone();
        }
        #endregion
    }
}
