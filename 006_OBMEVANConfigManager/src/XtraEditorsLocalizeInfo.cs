/*
 * Serves editor-control texts by integer key. Each text is cached in a static dictionary after its
 * first lookup in the XtraEditorsLocalizeInfo section of the language file. A key missing from the
 * file is cached with the caller's default, written into the section and saved, so later calls
 * return that first default even if a different default is passed.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 基本的控件本地化文本
    /// </summary>
    public class XtraEditorsLocalizeInfo
    {        
        
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static string GetInfo(int key,string defalutValue)
        {
            if (m_dic.ContainsKey(key))
            {
                return m_dic[key];
            }
            XmlNode root = initLang.GetRootNode("XtraEditorsLocalizeInfo");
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
            // With no section nothing is cached, so every call checks the file again and returns
            // the default passed in.
            return defalutValue;
        }
    }
}
