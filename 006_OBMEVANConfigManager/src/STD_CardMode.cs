/*
 * Maps card-mode numbers 0 to 2 to display texts, and lets entries in the STDCardMode section of
 * the language file replace the built-in defaults. GetDic and GetInfo call Load first, so callers
 * need no setup order. Load reads the file only on its first call, because the defaults it adds
 * make the table non-empty. Keys missing from the section are written back with their default
 * text, and the file is saved.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 卡当指纹用   
    /// </summary>
    public class STD_CardMode
    {
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                //一次初始化
                m_dic.Add(0, "ID卡");
                m_dic.Add(1, "Mifire卡当ID卡");
                m_dic.Add(2, "Midfire卡当指纹卡");

                // With no STDCardMode section the built-in texts are kept unchanged and nothing is
                // written.
                XmlNode root = initLang.GetRootNode("STDCardMode");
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
        /// Returns the live static table, so a caller that edits it changes what GetInfo returns
        /// afterwards.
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
            // An unknown mode such as 7 gives the localized unknown-error text followed by "7".
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误") + inoutstateId.ToString();
        }


    }
}
