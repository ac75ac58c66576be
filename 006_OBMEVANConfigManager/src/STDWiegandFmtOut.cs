/*
 * Keeps a static string-keyed table of texts and serves it through GetDic and GetInfo, each of
 * which calls Load before reading. Load does its work only while the table is empty: it takes the
 * STDWiegandFmtOut section of the language file through initLang, copies values for the keys it
 * holds, and saves the file. GetInfo falls back to the localized unknown-error text with the
 * requested id appended.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    public class STDWiegandFmtOut
    {
        private static Dictionary<string, string> m_dic = new Dictionary<string, string>();

        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                XmlNode root = initLang.GetRootNode("STDWiegandFmtOut");
                if (root != null)
                {
                    Dictionary<string, string> infos = new Dictionary<string, string>();
                    // Results are gathered in infos and copied back after the loop, because
                    // changing m_dic while a foreach is walking it can invalidate the enumerator.
                    foreach (var item in m_dic)
                    {
                        string temp = initLang.GetAddNodeValueByName(item.Key.ToString(), root, true);
                        if (!string.IsNullOrEmpty(temp))
                        {
                            infos.Add(item.Key, temp);
                        }
                        else
                        {
                            infos.Add(item.Key, item.Value);
                            initLang.SetAddNodeValue(item.Key.ToString(), item.Value, root, true);
                        }
                    }
                    initLang.Save();
                    foreach (var item in infos)
                    {
                        m_dic[item.Key] = item.Value;
                    }
                }

            }
        }

        public static Dictionary<string, string> GetDic()
        {
            Load();
            return m_dic;
        }
        public static string GetInfo(string inoutstateId)
        {
            Load();
            if (m_dic.ContainsKey(inoutstateId))
            {
                return m_dic[inoutstateId];
            }
            // For example an id "X" that is not present yields the unknown-error text followed
            // directly by "X", with no separator between them.
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误") + inoutstateId;
        }
    }
}
