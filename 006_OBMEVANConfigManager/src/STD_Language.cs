/*
 * Maps the codes 83 and 69 to language names, and lets entries in the STD_Language section of the
 * language file replace them. GetDic and GetInfo call Load first, and Load reads the file only
 * once, because the defaults it adds make the table non-empty. Missing codes are written back with
 * their default names, and the file is saved.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    public class STD_Language
    {
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                //一次初始化
                m_dic.Add(83, "中文");
                m_dic.Add(69, "英文");

                // With no STD_Language section the two defaults are kept and nothing is written.
                XmlNode root = initLang.GetRootNode("STD_Language");
                if (root != null)
                {
                    Dictionary<int, string> infos = new Dictionary<int, string>();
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
                            initLang.SetAddNodeValue(item.Key.ToString(), item.Value, root, false);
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

        /// <summary>
        /// Returns the live static table, so edits by callers are seen by GetInfo.
        /// </summary>
        public static Dictionary<int, string> GetDic()
        {
            Load();
            return m_dic;
        }
        public static string GetInfo(int inoutstateId)
        {
            Load();
            if (m_dic.ContainsKey(inoutstateId))
            {
                return m_dic[inoutstateId];
            }
            // Any code other than 83 or 69, such as 0, gives the unknown-error text followed by
            // "0".
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误") + inoutstateId.ToString();
        }
    }
}
