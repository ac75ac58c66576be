/*
 * Hands out one shared ComToken per COM port number, creating it on first request.
 */
using System.Collections.Generic;

namespace OBMEVAN.MachinesManager
{
    public class ComTokenManager
    {
        protected static Dictionary<int, ComToken> dicComPort_Token = new Dictionary<int, ComToken>();
        public static ComToken GetComToken(int ComPort)
        {
            ComToken currentComToken = null;
            // Locking makes the check and add atomic, so concurrent callers for one port receive
            // the same ComToken.
            lock (dicComPort_Token)
            {
                if (dicComPort_Token.ContainsKey(ComPort))
                {
                    currentComToken = dicComPort_Token[ComPort];
                }
                else
                {
                    currentComToken = new ComToken(ComPort);
                    dicComPort_Token.Add(ComPort, currentComToken);
                }
            }
            return currentComToken;
        }
    }
}
