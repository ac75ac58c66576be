/*
 * Maps date-format codes 0 to 9 to pattern texts, and lets entries in the STDDateFormat section of
 * the language file replace the built-in patterns. GetDic and GetInfo call Load first, and Load
 * reads the file only once, because the defaults it adds make the table non-empty. Codes missing
 * from the section are written back with their default pattern, and the file is saved.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    public class STD_DateFormat
    {
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                //一次初始化
                m_dic.Add(0, "YY-MM-DD");
                m_dic.Add(1, "YY/MM/DD");
                m_dic.Add(2, "YY.MM.DD");
                m_dic.Add(3, "MM-DD-YY");
                m_dic.Add(4, "MM/DD/YY");
                m_dic.Add(5, "MM.DD.YY");
                m_dic.Add(6, "DD-MM-YY");
                m_dic.Add(7, "DD/MM/YY");
                m_dic.Add(8, "DD.MM.YY");
                m_dic.Add(9, "YYYYMMDD");

                // The defaults are added before the file is read, so if reading fails they stay in
                // place and later calls skip the file.
                XmlNode root = initLang.GetRootNode("STDDateFormat");
                if (root != null)
                {
                    Dictionary<int, string> infos = new Dictionary<int, string>();
                    // Each key is looked up by its string form: code 4 is read from the entry "4"
                    // and keeps "MM/DD/YY" if that entry is empty.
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
        /// Returns the live static table rather than a copy.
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
            // A code outside 0 to 9, such as 12, gives the localized unknown-error text followed
            // by "12".
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误") + inoutstateId.ToString();
        }

    }
}
