/*
 * Describes one cell's size, color, visibility and span. It draws nothing itself, and Refresh only
 * asks the owning table to repaint.
 */
using System.Drawing;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 单元格
    /// </summary>
    public class ITableCell
    {
        private int _cellHeight;

        /// <summary>
        /// A new cell is visible and spans one column and one row.
        /// </summary>
        public ITableCell()
        {
            Visible = true;
            CellSpan = 1;
            RowSpan = 1;
        }

        /// <summary>
        /// 所在的表格, 由行添加单元格时设置
        /// </summary>
        public ITable Table { get; set; }

        /// <summary>
        /// 单元格高度; 同时设为当前高度, 合并行时当前高度增加
        /// </summary>
        public int CellHeight
        {
            get { return _cellHeight; }
            // Setting CellHeight overwrites Height, so set CellHeight first and any merged-row
            // height afterwards.
            set { _cellHeight = value; Height = value; }
        }

        public string ColumnName { get; set; }

        public Color BackColor { get; set; }

        public bool Visible { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// 跨列数
        /// </summary>
        public int CellSpan { get; set; }

        /// <summary>
        /// 跨行数
        /// </summary>
        public int RowSpan { get; set; }

        /// <summary>
        /// 重绘所在的表格
        /// </summary>
        public void Refresh()
        {
            // A cell not yet added to a row has no Table, and the call then does nothing.
            if (Table != null)
            {
                Table.Invalidate();
            }
        }
    }
}
