/*
 * Exposes process-wide settings backed by AppSite entries. The static constructor reads IsRestart
 * once into a cached field, and ReloadParams refreshes it. The property setter updates the cache
 * and then writes and saves the entry.
 */
namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 全局变量类
    /// </summary>
    public class GlobalParams
    {
        private static bool isRestart = false;
        static GlobalParams()
        {
            ReloadParams();
        }

        public static void ReloadParams()
        {
            // Default true, so a missing or unparsable entry reads as true.
            isRestart = (bool)GetParam<bool>("IsRestart", true);
        }

        #region " 参数读写 "
        /// <summary>
        /// 读取参数值
        /// </summary>
        private static object GetParam<T>(string name, object _default = null)
        {
            string sRet = null;
            // Any failure from the settings store is ignored and treated as an empty value.
            try { sRet = AppSite.Instance.GetNodeValueByName(name); }
            catch { }
            sRet = sRet == null ? string.Empty : sRet;

            // The default also fixes the result type: if it is not a T, for example null,
            // default(T) is returned without reading the text.
            if (!(_default is T)) return default(T);

            if (typeof(T) == typeof(string))
            {
                return sRet;
            }
            if (typeof(T) == typeof(int))
            {
                int retInt;
                if (int.TryParse(sRet, out retInt)) return retInt;
                else return _default;
            }
            if (typeof(T) == typeof(bool))
            {
                bool retBool;
                if (bool.TryParse(sRet, out retBool)) return retBool;
                else return _default;
            }
            // Types other than string, int and bool always yield default(T).
            return default(T);
        }
        /// <summary>
        /// 设置参数值
        /// </summary>
        private static void SetParam(string name, string value)
        {
            value = value == null ? string.Empty : value;
            AppSite.Instance.SetNodeValue(name, value);
            // Each call saves the whole settings file immediately.
            AppSite.Instance.Save();
        }
        #endregion

        /// <summary>
        /// 更改设备参数后是否需要确定重启设备
        /// </summary>
        public static bool IsRestart
        {
            get { return GlobalParams.isRestart; }
            set
            {
                GlobalParams.isRestart = value;
                SetParam("IsRestart", value.ToString());
            }
        }

    }
}
