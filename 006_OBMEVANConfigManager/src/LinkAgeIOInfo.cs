/*
 * Translates integer event codes into display labels, using one static table shared by the whole
 * process. Load seeds the table with built-in defaults while it is empty. It then overlays text
 * from the "LinkAgeIO" node of initLang, writes back defaults for codes the node lacks, and saves
 * once at the end. GetDic and GetInfo both load on demand before reading.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace OBMEVAN.ConfigManager
{
    public class LinkAgeIOInfo
    {
        /// <summary>
        /// Keys run from -1 to 230 with gaps; the table is filled once, because Load checks Count
        /// before adding.
        /// </summary>
        static Dictionary<int, String> m_dic = new Dictionary<int, string>();
        public static void Load()
        {
            // The count turns non-zero with the first Add. So an exception thrown later in this
            // block, for example from an initLang call, leaves the defaults in place, and later
            // calls do not retry.
            if (m_dic.Count == 0)
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so each new code
                // added here needs a key not already in the list.
                m_dic.Add(-1, "无");
                m_dic.Add(0, "正常开门");
                m_dic.Add(1, "常开时间段内刷卡");
                m_dic.Add(2, "首卡开门(刷卡)");
                m_dic.Add(3, "多卡开门(刷卡)");
                m_dic.Add(4, "紧急状态密码开门");
                m_dic.Add(5, "常开时间段开门");
                m_dic.Add(8, "远程开门");
                m_dic.Add(9, "远程关门");
                m_dic.Add(14, "正常按指纹开门");
                m_dic.Add(15, "多卡开门(按指纹)");
                m_dic.Add(16, "常开时间段内按指纹");
                m_dic.Add(17, "卡加指纹开门");
                m_dic.Add(18, "首卡开门(按指纹)");
                m_dic.Add(19, "首卡开门(卡加指纹)");
                m_dic.Add(20, "刷卡间隔太短");
                m_dic.Add(21, "门非有效时段内刷卡");
                m_dic.Add(22, "非法时间段");
                m_dic.Add(23, "非法访问");
                m_dic.Add(24, "反潜");
                m_dic.Add(25, "互锁");
                m_dic.Add(26, "多卡验证(刷卡)");
                m_dic.Add(27, "访问被拒绝-卡未注册");
                m_dic.Add(28, "门开超时");
                m_dic.Add(29, "卡已过有效期");
                m_dic.Add(30, "密码错误");
                m_dic.Add(31, "按指纹间隔太短");
                m_dic.Add(32, "多卡验证(按指纹)");
                m_dic.Add(33, "指纹已过有效期");
                m_dic.Add(34, "访问被拒绝-指纹未注册");
                m_dic.Add(35, "门非有效时间段(按指纹)");
                m_dic.Add(36, "门非有效时间段(按出门按钮)");
                m_dic.Add(37, "常开时间段无法关门");
                m_dic.Add(101, "胁迫密码开门");
                m_dic.Add(102, "门被意外打开");
                m_dic.Add(103, "胁迫指纹开门");
                m_dic.Add(106, "市电掉电");
                m_dic.Add(107, "电池掉电");
                m_dic.Add(200, "门已打开");
                m_dic.Add(201, "门已关闭");
                m_dic.Add(202, "出门按钮开门");
                m_dic.Add(203, "多卡开门(卡加指纹)");
                m_dic.Add(204, "常开时间段结束");
                m_dic.Add(205, "远程开门常开");
                m_dic.Add(220, "辅助输入点断开");
                m_dic.Add(221, "辅助输入点短路");
                m_dic.Add(230, "指静脉未注册");

                // With no such node, the defaults are kept as they are and nothing is saved.
                System.Xml.XmlNode n = initLang.GetRootNode("LinkAgeIO");
                if (n != null)
                {
                    Dictionary<int, String> m_newDic = new Dictionary<int, string>();
                    foreach (KeyValuePair<int, String> kv in m_dic)
                    {
                        // Lookups use the key's decimal text, so -1 is looked up as "-1" and 230
                        // as "230".
                        String key = initLang.GetAddNodeValueByName(((int)kv.Key).ToString(), n, true);
                        if (!String.IsNullOrEmpty(key))
                        {
                            m_newDic.Add((int)kv.Key, key);
                        }
                        else
                        {
                            // A null or empty result keeps the default label and also passes that
                            // default to SetAddNodeValue for the same key.
                            m_newDic.Add((int)kv.Key, kv.Value);
                            initLang.SetAddNodeValue(((int)kv.Key).ToString(), kv.Value, n, false);
                        }
                    }
                    // Save runs once after the loop rather than once per key, and it runs even
                    // when every code already had text.
                    initLang.Save();
                    // Every key in m_newDic already exists in m_dic, so the indexer only
                    // overwrites labels and the key set stays the same.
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
        /// Codes 6 and 7 sit in a gap of the table, so GetInfo(6) returns the SUnknownError message
        /// rather than throwing.
        /// </summary>
        public static string GetInfo(int LinkAgeIOId)
        {
            int id = LinkAgeIOId;
            Load();
            if (m_dic.ContainsKey(id))
            {
                return m_dic[id];
            }
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误");
        }
    }
}
