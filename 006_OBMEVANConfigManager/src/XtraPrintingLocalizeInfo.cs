/*
 * Serves print-control texts by integer key, caching each one in a static dictionary after its
 * first lookup in the XtraPrintingLocalizeInfo section of the language file. A key with no entry
 * is cached with the caller's default, written into the section and saved, so the first default
 * given for a key is the one kept.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 打印控件本地化文本
    /// </summary>
    public class XtraPrintingLocalizeInfo
    {
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static string GetInfo(int key, string defalutValue)
        {
            if (m_dic.ContainsKey(key))
            {
                return m_dic[key];
            }
            XmlNode root = initLang.GetRootNode("XtraPrintingLocalizeInfo");
            if (root != null)
            {
                string temp = initLang.GetAddNodeValueByName(key.ToString(), root, true);
                if (!string.IsNullOrEmpty(temp))
                {
                    m_dic.Add(key, temp);
                    return temp;
                }
                else
                {
                    m_dic.Add(key, defalutValue);
                    initLang.SetAddNodeValue(key.ToString(), defalutValue, root, false);
                    initLang.Save();
                }
            }
            // With no section nothing is cached or written, and each call returns the default
            // passed in.
            return defalutValue;
        }
    }
}
