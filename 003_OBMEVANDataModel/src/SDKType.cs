namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 设备所用的SDK
    /// </summary>
    public enum SDKType
    {
        /// <summary>
        /// 门禁控制器
        /// </summary>
        ZKSDK = 0,
        /// <summary>
        /// 独立式门禁
        /// </summary>
        StandaloneSDK = 1
    }
}
