/*
 * Maps 0 and 1 to the labels for the two content choices, and lets entries in the
 * STDWiegandInOutContent section of the language file replace them. GetDic and GetInfo call Load
 * first, and Load reads the file only once, because the defaults it adds make the table non-empty.
 * Missing keys are written back with their defaults, and the file is saved.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    //用于修改工号卡号的内容路径

    public class STD_WiegandInOutContent
    {
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static void Load()
        {
            if (m_dic.Count == 0)
            {
                //一次初始化
                m_dic.Add(0, "工号");
                m_dic.Add(1, "卡号");

                // With no STDWiegandInOutContent section the two defaults are kept unchanged.
                XmlNode root = initLang.GetRootNode("STDWiegandInOutContent");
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
            int id = inoutstateId;
            Load();
            if (m_dic.ContainsKey(id))
            {
                return m_dic[id];
            }
            // Unlike the other lookup classes, the unknown id is not appended: GetInfo(5) returns
            // only the unknown-error text.
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误");
        }


    }
}
