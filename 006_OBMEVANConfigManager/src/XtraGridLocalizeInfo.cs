/*
 * Serves grid-control texts by integer key, caching each one in a static dictionary after its
 * first lookup in the XtraGridLocalizeInfo section of the language file. For a key with no entry,
 * the default is cached, written and saved: GetInfo(5, "OK") then returns "OK" on every later
 * call, even GetInfo(5, "Yes").
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
     /// <summary>
     /// 表格控件本地化文本
     /// </summary>   
    public class XtraGridLocalizeInfo
    {       
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static string GetInfo(int key,string defalutValue)
        {
            if (m_dic.ContainsKey(key))
            {
                return m_dic[key];
            }
            XmlNode root = initLang.GetRootNode("XtraGridLocalizeInfo");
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
            // If the section is missing, the default is returned without caching, and the next
            // call reads the file again.
            return defalutValue;
        }
    }
}
