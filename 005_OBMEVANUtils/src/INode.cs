namespace OBMEVAN.Utils
{
    /// <summary>
    /// 树节点接口
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// 获取节点的唯一标识
        /// </summary>
        string ID { get; set; }
        /// <summary>
        /// 获取或设置节点的父节点标识
        /// </summary>
        string ParentNodeID { get; set; }
        /// <summary>
        /// 获取或设置节点的名称
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// 获取或设置节点附加对象
        /// </summary>
        object Tag { get; set; }
        /// <summary>
        /// 获取或设置节点对应的父节点对象
        /// </summary>
        INode Parent { get; set; }
        /// <summary>
        /// 获取或设置节点对应的子节点集合(不能被直接更改)
        /// </summary>
        NodeCollection<INode> Childs { get; }
    }
}
