namespace LorriNo
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 强类型资源类 (Resource.resx)
    /// </summary>
    internal class Resource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("LorriNo.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Icon ico { get { return (Icon)ResourceManager.GetObject("ico"); } }
        internal static Bitmap close { get { return (Bitmap)ResourceManager.GetObject("close"); } }
        internal static Bitmap close1 { get { return (Bitmap)ResourceManager.GetObject("close1"); } }
        internal static Bitmap minimize { get { return (Bitmap)ResourceManager.GetObject("minimize"); } }
        internal static Bitmap minimize1 { get { return (Bitmap)ResourceManager.GetObject("minimize1"); } }
        internal static Bitmap maximize { get { return (Bitmap)ResourceManager.GetObject("maximize"); } }
        internal static Bitmap maximize1 { get { return (Bitmap)ResourceManager.GetObject("maximize1"); } }
    }
}
