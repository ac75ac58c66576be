using System;
using System.ComponentModel.Design;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// 宿主程序: 提供服务容器和数据库连接字符串
    /// </summary>
    public interface IApplication : IServiceContainer
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        string ConnectionString { get; }

        /// <summary>
        /// 数据库连接字符串改变
        /// </summary>
        event EventHandler ConnectionStringCahengedEvent;
    }
}
