/*
 * A serializable record for one reader: its own id, the device and door it belongs to, its
 * address, and integer flags for disable, direction, verification and type.
 */
namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 读头属性
    /// </summary>
    [System.Serializable]
    public class ReaderProperty
    {
        public int Id { get; set; }
        public int DevID { get; set; }
        public int DoorId { get; set; }
        public int Address { get; set; }
        public int Disable { get; set; }
        public int InOut { get; set; }
        public int VerifyType { get; set; }
        public int Type { get; set; }
        public string create_operator { get; set; }
    }
}
