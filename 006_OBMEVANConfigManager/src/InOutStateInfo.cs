/*
 * Maps integer in/out state codes to display labels held in one static table. Load fills the table
 * with built-in defaults the first time it runs. When initLang has an "InOutState" node, Load then
 * replaces each label with the non-empty text read for that code's decimal string, writes the
 * default back for codes that have none, and calls initLang.Save. GetDic and GetInfo both call
 * Load before reading, so callers need no separate setup call.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace OBMEVAN.ConfigManager
{
    public class InOutStateInfo
    {
        /// <summary>
        /// One instance for the whole process; GetDic returns it directly, so a caller that edits
        /// it changes every later lookup.
        /// </summary>
        static Dictionary<int, String> m_dic = new Dictionary<int, String>();
        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                m_dic.Add(0, "入");
                m_dic.Add(1, "出");
                m_dic.Add(2, "无");
                m_dic.Add(10, "签到");
                m_dic.Add(11, "签退");
                m_dic.Add(12, "外出");
                m_dic.Add(13, "返回");
                m_dic.Add(14, "加班签到");
                m_dic.Add(15, "加班签退");
                m_dic.Add(17, "验证通过(无权)");

                System.Xml.XmlNode n = initLang.GetRootNode("InOutState");
                if (n != null)
                {
                    // Results are staged here and copied over afterwards, so m_dic is not modified
                    // while the loop above is enumerating it.
                    Dictionary<int, String> m_newDic = new Dictionary<int, String>();
                    foreach (KeyValuePair<int, String> kv in m_dic)
                    {
                        String key = initLang.GetAddNodeValueByName(((int)kv.Key).ToString(), n, true);
                        if (!String.IsNullOrEmpty(key))
                        {
                            m_newDic.Add((int)kv.Key, key);
                        }
                        else
                        {
                            m_newDic.Add((int)kv.Key, kv.Value);
                            initLang.SetAddNodeValue(((int)kv.Key).ToString(), kv.Value, n, false);
                        }
                    }
                    initLang.Save();
                    foreach (KeyValuePair<int, String> kv in m_newDic)
                    {
                        m_dic[kv.Key] = kv.Value;
                    }
                }
            }
        }

        public static Dictionary<int, String> GetDic()
        {
            Load();
            return m_dic;
        }

        /// <summary>
        /// Codes with no entry, such as 3 or 16, fall back to the text ShowMsgInfos gives for the
        /// SUnknownError key.
        /// </summary>
        public static string GetInfo(int inoutstateId)
        {
            int id = inoutstateId;
            Load();
            if (m_dic.ContainsKey(id))
            {
                return m_dic[id];
            }
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误");
        }
    }
}
