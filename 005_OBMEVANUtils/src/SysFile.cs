using System.IO;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 文件读写
    /// </summary>
    public static class SysFile
    {
        /// <summary>
        /// 读取整个文件
        /// </summary>
        public static byte[] ReadFile(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }
    }
}
