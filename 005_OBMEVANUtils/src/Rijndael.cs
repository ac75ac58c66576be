/*
 * Exposes one shared instance through Instatnce, and its Decrypt throws NotSupportedException for
 * every input.
 */
using System;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 解密 AppSite.Xml 中加密保存的连接字符串; 程序中没有密钥, 所以 Decrypt 拒绝所有的值
    /// </summary>
    public class Rijndael
    {
        private static readonly Rijndael instance = new Rijndael();

        public static Rijndael Instatnce
        {
            get { return instance; }
        }

        public string Decrypt(string cipherText)
        {
            throw new NotSupportedException("The key for the encrypted connection string is not available.");
        }
    }
}
