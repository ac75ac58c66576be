/*
 * Serializes appends to one log file with a process-wide lock; the exception overload always
 * stamps the time and appends ex after a line break.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 日志: 写入程序目录下的 log.txt
    /// </summary>
    public static class LogServer
    {
        private static readonly object locker = new object();

        /// <summary>
        /// 写一行日志, withTime 为 true 时行首加时间
        /// </summary>
        public static void WriteLog(string msg, bool withTime)
        {
            lock (locker)
            {
                // AppendAllText creates log.txt if it is absent; the time prefix ends with a space
                // before msg.
                File.AppendAllText(Path.Combine(Application.StartupPath, "log.txt"),
                    (withTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") : "") + msg + Environment.NewLine);
            }
        }

        /// <summary>
        /// 写一行日志及异常
        /// </summary>
        public static void WriteLog(string msg, Exception ex)
        {
            WriteLog(msg + Environment.NewLine + ex, true);
        }
    }
}
