using System.Reflection;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// 插件基类: 宿主设置 Application 后调用 Load, 卸载时调用 UnLoad
    /// </summary>
    public abstract class PluginBase
    {
        /// <summary>
        /// 插件所在的程序集
        /// </summary>
        public Assembly PlugAssembly { get; set; }

        /// <summary>
        /// 宿主程序
        /// </summary>
        public IApplication Application { get; set; }

        public virtual void Load()
        {
        }

        public virtual void UnLoad()
        {
        }
    }
}
