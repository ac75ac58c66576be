/*
 * Builds a cached map from auxiliary input ids to display names. Load fills built-in names once,
 * and when initLang.GetRootNode returns an InAddress section, names found there replace them. Ids
 * with no name in that section have their built-in names passed to initLang.SetAddNodeValue before
 * initLang.Save. GetDic and GetInfo call Load first, so the map is filled on first use.
 */
using System.Collections.Generic;
using System.Xml;

namespace OBMEVAN.ConfigManager
{
    public class InAddressInfo
    {

        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        /// <summary>
        /// 加载辅助输入名称字典
        /// </summary>
        public static void Load()
        {
            // The count acts as the loaded flag, so once the map holds entries, later calls change
            // nothing.
            if (m_dic.Count == 0)
            {
                m_dic.Add(-1, "无");
                m_dic.Add(1, "辅助输入1");
                m_dic.Add(2, "辅助输入2");
                m_dic.Add(3, "辅助输入3");
                m_dic.Add(4, "辅助输入4");

                m_dic.Add(9, "辅助输入9");
                m_dic.Add(10, "辅助输入10");
                m_dic.Add(11, "辅助输入11");
                m_dic.Add(12, "辅助输入12");

                // Ids 409 to 412 carry the names numbered 5 to 8; for example GetInfo(410) returns
                // the name for input 6 unless the section overrides it.
                m_dic.Add(409, "辅助输入5");
                m_dic.Add(410, "辅助输入6");
                m_dic.Add(411, "辅助输入7");
                m_dic.Add(412, "辅助输入8");

                XmlNode inAddressNode = initLang.GetRootNode("InAddress");
                if (inAddressNode != null)
                {
                    // Names are first collected here and copied into m_dic only after the loop and
                    // the save.
                    Dictionary<int, string> retDic = new Dictionary<int, string>();

                    foreach (KeyValuePair<int, string> kv in m_dic)
                    {
                        string retStr = initLang.GetAddNodeValueByName(kv.Key.ToString(), inAddressNode, true);
                        if (!string.IsNullOrEmpty(retStr))
                        {
                            retDic.Add(kv.Key, retStr);
                        }
                        else
                        {
                            retDic.Add(kv.Key, kv.Value);
                            initLang.SetAddNodeValue(kv.Key.ToString(), kv.Value, inAddressNode, false);
                        }
                    }
                    initLang.Save();
                    foreach (KeyValuePair<int, string> kv in retDic)
                    {
                        m_dic[kv.Key] = kv.Value;
                    }
                }
            }

        }
        /// <summary>
        /// 获取可用字典
        /// </summary>
        /// <returns>可用字典</returns>
        public static Dictionary<int, string> GetDic()
        {
            Load();
            // Returns the cached map itself, so changes a caller makes show up in later GetInfo
            // results.
            return m_dic;
        }

        /// <summary>
        /// 根据输入地址ID，获取名称
        /// </summary>
        /// <param name="inAddressInfoId">输入地址ID</param>
        /// <returns>输入地址名称</returns>
        public static string GetInfo(int inAddressInfoId)
        {
            int id = inAddressInfoId;
            Load();
            // Ids not in the map return the text ShowMsgInfos.GetInfo gives for SUnknownError,
            // with 未知错误 passed as the fallback.
            if (m_dic.ContainsKey(id))
                return m_dic[id];
            else
                return ShowMsgInfos.GetInfo("SUnknownError", "未知错误");
        }

    }
}
