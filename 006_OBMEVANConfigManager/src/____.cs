namespace OBMEVAN.ConfigManager
{
    //STD_Localizer文件夹专供相关需要使用本地化语言的类继承使用，用于带你和配置文件语言配置中信息
}
