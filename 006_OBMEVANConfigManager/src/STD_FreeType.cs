/*
 * Maps the codes 87 and 88 to two fixed texts, and lets entries in the STDFreeType section of the
 * language file replace them. GetDic and GetInfo call Load first, and Load reads the file only
 * once, because the defaults it adds make the table non-empty. Missing codes are written back with
 * their default text, and the file is saved.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    public class STD_FreeType
    {
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                //一次初始化
                m_dic.Add(87, "关机");
                m_dic.Add(88, "休眠");

                // With no STDFreeType section the two defaults are used as they are.
                XmlNode root = initLang.GetRootNode("STDFreeType");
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
            // Only 87 and 88 are known; any other code, such as 1, gives the unknown-error text
            // followed by "1".
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误") + inoutstateId.ToString();
        }


    }
}
