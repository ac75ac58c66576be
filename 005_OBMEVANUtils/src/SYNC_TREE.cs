using System;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 鼠标行为模拟
    /// </summary>
    [Flags]
    public enum MouseEventFlag : uint
    {
        /// <summary>
        /// 移动
        /// </summary>
        Move = 0x0001,
        /// <summary>
        /// 按下左键
        /// </summary>
        LeftDown = 0x0002,
        /// <summary>
        /// 松开左键
        /// </summary>
        LeftUp = 0x0004,
        /// <summary>
        /// 按下右键
        /// </summary>
        RightDown = 0x0008,
        /// <summary>
        /// 释放右键
        /// </summary>
        RightUp = 0x0010,
        /// <summary>
        /// 按下中键
        /// </summary>
        MiddleDown = 0x0020,
        /// <summary>
        /// 释放中键
        /// </summary>
        MiddleUp = 0x0040,
        /// <summary>
        /// 按下X键
        /// </summary>
        XDown = 0x0080,
        /// <summary>
        /// 释放X键
        /// </summary>
        XUp = 0x0100,
        /// <summary>
        /// 鼠标滚轮
        /// </summary>
        Wheel = 0x0800,
        /// <summary>
        /// 模拟桌面
        /// </summary>
        VirtualDesk = 0x4000,
        /// <summary>
        /// 绝对定位方式
        /// </summary>
        Absolute = 0x8000
    }

    /// <summary>
    /// 点结构
    /// </summary>
    public struct POINT
    {
        /// <summary>
        /// X坐标
        /// </summary>
        public int X;
        /// <summary>
        /// Y坐标
        /// </summary>
        public int Y;
    }
}
