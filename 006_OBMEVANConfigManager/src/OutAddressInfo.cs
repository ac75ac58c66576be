/*
 * Maps auxiliary output address numbers to display labels through a static table. Load fills the
 * table on first use with defaults, then overlays them with text from the "OutAddress" node of
 * initLang. GetDic and GetInfo load on demand, and GetInfo builds a fallback string for numbers
 * outside the table.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace OBMEVAN.ConfigManager
{
    public class OutAddressInfo
    {
        /// <summary>
        /// Keys are not contiguous: -1, 1 to 4, 6, 8 to 10, then 409 and 410.
        /// </summary>
        static Dictionary<int, String> m_dic = new Dictionary<int, string>();
        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                m_dic.Add(-1, "无");
                m_dic.Add(1, "辅助输出1");
                m_dic.Add(2, "辅助输出2");
                m_dic.Add(3, "辅助输出3");
                m_dic.Add(4, "辅助输出4");
                m_dic.Add(6, "辅助输出6");
                m_dic.Add(8, "辅助输出8");
                m_dic.Add(9, "辅助输出9");
                m_dic.Add(10, "辅助输出10");
                m_dic.Add(409, "辅助输出5");
                m_dic.Add(410, "辅助输出6");

                System.Xml.XmlNode n = initLang.GetRootNode("OutAddress");
                if (n != null)
                {
                    Dictionary<int, String> m_newDic = new Dictionary<int, string>();
                    foreach (KeyValuePair<int, String> kv in m_dic)
                    {
                        String key = initLang.GetAddNodeValueByName(((int)kv.Key).ToString(), n, true);
                        if (!String.IsNullOrEmpty(key))
                        {
                            m_newDic.Add((int)kv.Key, key);
                        }
                        else
                        {
                            // Empty or missing text keeps the default label and passes it to
                            // SetAddNodeValue under the same key.
                            m_newDic.Add((int)kv.Key, kv.Value);
                            initLang.SetAddNodeValue(((int)kv.Key).ToString(), kv.Value, n, false);
                        }

                    }
                    initLang.Save();
                    // Only keys already in m_dic are overwritten here, so the set of known
                    // addresses is fixed by the defaults above.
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
        /// An unknown number is appended to the default fallback text. For example, GetInfo(5)
        /// passes that text followed by "5" to ShowMsgInfos under the SUnknownOutAddress key.
        /// </summary>
        public static string GetInfo(int outAddressInfoId)
        {
            int id = outAddressInfoId;
            Load();
            if (m_dic.ContainsKey(id))
            {
                return m_dic[id];
            }
            return ShowMsgInfos.GetInfo("SUnknownOutAddress", "未知辅助输出地址" + outAddressInfoId.ToString());
        }
    }
}
