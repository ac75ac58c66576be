/*
 * Turns an alarm status byte into a readable list of alarm labels. Load builds a static table for
 * alarm numbers 1 to 5 from defaults, overlaid with "PullSDKAlarmInfo" text from initLang. GetInfo
 * walks the eight bits of the byte and looks up each set bit as an alarm number.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace OBMEVAN.ConfigManager
{
    public class PullSDKAlarmInfo
    {
        /// <summary>
        /// Only keys 1 to 5 are seeded, so bits for alarm numbers 6 to 8 take the unknown-alarm
        /// path in GetInfo.
        /// </summary>
        static Dictionary<int, String> m_dic = new Dictionary<int, string>();
        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                m_dic.Add(1, "门被意外打开");
                m_dic.Add(2, "防拆报警");
                m_dic.Add(3, "胁迫密码开门");
                m_dic.Add(4, "胁迫指纹开门");
                m_dic.Add(5, "门开超时");

                System.Xml.XmlNode n = initLang.GetRootNode("PullSDKAlarmInfo");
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
        /// Bit i (0 to 7) stands for alarm number i + 1. For state 0x05, bits 0 and 2 are set,
        /// giving the labels for 1 and 3, each followed by ";". A state of 0 returns an empty
        /// string, and every part, including the last, ends with ";".
        /// </summary>
        public static string GetInfo(byte state)
        {
            Load();
            int index = 0;
            string str = "";
            for (int i = 0; i < 8; i++)
            {
                index = i + 1;
                if ((state & (1 << i)) > 0)
                {
                    if (m_dic.ContainsKey(index))
                    {
                        str += m_dic[index] + ";";
                    }
                    else
                    {
                        // Unmatched bits still appear, as the unknown-alarm text followed by ": "
                        // and the alarm number; for bit 7 that number is 8.
                        str += ShowMsgInfos.GetInfo("UnknownAlarm", "未知报警") + ": " + index + ";";
                    }
                }
            }
            return str;
        }
    }
}
