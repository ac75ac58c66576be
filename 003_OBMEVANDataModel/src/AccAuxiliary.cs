/*
 * Plain record for one auxiliary point of a device: its number, name, printer number and an In/Out
 * state whose In value is 0.
 */
namespace OBMEVAN.Data.Model
{
    public class AccAuxiliary
    {

        public long Id{set;get;}

        public int DeviceId { set; get; }


        public int AuxNo { get; set; }

        public string PrinterNumber { get; set; }


        public string AuxName { get; set; }


        public AccAuxiliaryState AuxState { get; set; }


        public enum AccAuxiliaryState
        {
            In = 0,
            Out = 1,
        }
    }
}
