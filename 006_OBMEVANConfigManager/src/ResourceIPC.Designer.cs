namespace OBMEVAN.ConfigManager
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 强类型资源类 (ResourceIPC.resx)
    /// </summary>
    internal class ResourceIPC
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("OBMEVAN.ConfigManager.ResourceIPC", typeof(ResourceIPC).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap IPCButton { get { return (Bitmap)ResourceManager.GetObject("IPCButton"); } }
        internal static Bitmap IPCSelectedButton { get { return (Bitmap)ResourceManager.GetObject("IPCSelectedButton"); } }
    }
}
