/*
 * Issues serial-numbered tokens that pair a COM port with a serial taken from a counter shared by
 * all instances.
 */
namespace OBMEVAN.MachinesManager
{
    public class ComToken
    {
        protected static uint TokenCount;

        private uint _SN;
        private int _ComPort;

        public ComToken(int Port)
        {
            this._SN = ComToken.TokenCount;
            this._ComPort = Port;
            // At uint.MaxValue the counter restarts at 0, so serials repeat after 2^32 tokens.
            if (uint.MaxValue == ComToken.TokenCount)
            {
                ComToken.TokenCount = 0;
            }
            else
            {
                ComToken.TokenCount++;
            }
        }

        public int ComPort
        {
            get { return _ComPort; }
        }

        public uint TokenSN
        {
            get { return _SN; }
        }
    }
}
