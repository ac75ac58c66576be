/*
 * Maps the numbers 9 and 10 to version texts "9.0" and "10.0", and lets entries in the
 * STD_FpVersion section of the language file replace them. GetDic and GetInfo call Load first, and
 * Load reads the file only once, because the defaults it adds make the table non-empty. Missing
 * keys are written back with their defaults, and the file is saved.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    public class STD_FpVersion
    {
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                //一次初始化
                m_dic.Add(9, "9.0");
                m_dic.Add(10, "10.0");



                // This section name keeps the underscore, unlike STDCardMode or STDDateFormat.
                XmlNode root = initLang.GetRootNode("STD_FpVersion");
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
            // The keys are not a range starting at zero: 0 or 11, for example, return the
            // unknown-error text with the number appended.
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误") + inoutstateId.ToString();
        }

    }
}
