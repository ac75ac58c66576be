/*
 * Enums for table cells. In ICellStyle, Top 1, Left 2, Right 4 and bottom 8 are single border
 * bits, and every combined member is the OR of the borders in its name: for example TopLeftRight 7
 * = 1|2|4 and TopLeftBottomRight 15.
 */
namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 单元格显示方式
    /// </summary>
    public enum ICellShowType
    {
        Label = 0,
        Image = 1,
        LableAndImage = 2,
        TextBox = 4,
        Combox = 8
    }

    /// <summary>
    /// 单元格边框样式
    /// </summary>
    public enum ICellStyle
    {
        None = 0,
        Top = 1,
        Left = 2,
        Right = 4,
        bottom = 8,
        TopLeft = 3,
        TopBottom = 9,
        TopRight = 5,
        LeftBottom = 10,
        LeftRight = 6,
        BottomRight = 12,
        TopLeftBottom = 11,
        TopLeftRight = 7,
        TopBottomRgiht = 13,
        LeftBottomRight = 14,
        TopLeftBottomRight = 15
    }

    /// <summary>
    /// 单元格类型
    /// </summary>
    public enum ICellType
    {
        RowCell = 0,
        ColumnCell = 1,
        TitleCell = 2
    }
}
