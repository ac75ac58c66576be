using System.Collections.ObjectModel;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 子节点集合
    /// </summary>
    public class NodeCollection<T> : Collection<T>
    {
    }
}
