/*
 * Converts between byte arrays and uppercase hexadecimal text and reverses byte order. Each method
 * returns a new string or array and leaves its input unchanged.
 */
using System;
using System.Linq;
using System.Text;

namespace OBMEVAN.Utils
{
    class HexHelper
    {
        /// <summary>
        /// 将byte[]数组转换为十六进制字符串
        /// </summary>
        /// <param name="bytArray">byte[]</param>
        /// <param name="startIndex">开始的字节</param>
        /// <param name="length">要转换的长度</param>
        /// <returns>十六进制的字符串</returns>
        public static string Bytes2HexString(byte[] bytArray, int startIndex, int length)
        {
            StringBuilder strB = new StringBuilder();
            if (bytArray != null)
            {
                for (int i = 0; i < length; i++)
                {
                    // "X2" gives two uppercase digits per byte, so {0x0A, 0xFF} becomes "0AFF".
                    // startIndex + length must stay within the array.
                    strB.Append(bytArray[startIndex + i].ToString("X2"));
                }
            }
            return strB.ToString();
        }
        /// <summary>
        /// 将byte[]数组转换为十六进制字符串
        /// </summary>
        /// <param name="bytArray">需要转换的字节</param>
        /// <returns></returns>
        public static string Bytes2HexString(byte[] bytArray)
        {
            // This overload reads bytArray.Length before delegating, so unlike the three-argument
            // form it needs a non-null array.
            return Bytes2HexString(bytArray, 0, bytArray.Length);
        }

        /// <summary>
        /// 将16进制字符串转换为byte[]
        /// </summary>
        /// <param name="HexStr">十六进制的字符串</param>
        /// <returns></returns>
        public static byte[] HexString2Bytes(string HexStr)
        {
            HexStr = HexStr.Replace(" ", "");
            if (HexStr.Length % 2 != 0)
            {
                // An odd-length string gets a '0' before its last character: "ABC" becomes "AB0C"
                // and yields {0xAB, 0x0C}.
                HexStr = HexStr.Insert(HexStr.Length - 1, "0");
            }
            byte[] buffer = new byte[HexStr.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = Convert.ToByte(HexStr.Substring(i * 2, 2), 16);
            }
            return buffer;
        }

        public static byte[] ReverseBytes(byte[] data)
        {
            if (data == null) return null;
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                // Element i goes to the mirrored slot, so {1, 2, 3} becomes {3, 2, 1}.
                result[result.Length - 1 - i] = data[i];
            }
            return result;
        }
    }
}
