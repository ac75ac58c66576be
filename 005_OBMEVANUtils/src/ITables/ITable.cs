/*
 * A Control that owns its column headers and the default cell height and background; the
 * constructor sets them to 20 and white. The header collection keeps a back-reference to its
 * table, so ClearSelect can reset every header to the table's current CellBackColor and ask the
 * table to repaint.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 表格控件
    /// </summary>
    public class ITable : Control
    {
        public ITable()
        {
            // Passing this gives the collection the table whose CellBackColor ClearSelect reads.
            Columns = new ITableColumnCollection(this);
            CellHeight = 20;
            CellBackColor = Color.White;
        }

        /// <summary>
        /// 列头集合
        /// </summary>
        public ITableColumnCollection Columns { get; private set; }

        /// <summary>
        /// 行高
        /// </summary>
        public int CellHeight { get; set; }

        /// <summary>
        /// 单元格背景色
        /// </summary>
        public Color CellBackColor { get; set; }
    }

    /// <summary>
    /// 列头集合
    /// </summary>
    public class ITableColumnCollection : List<ITableColumn>
    {
        private ITable _table;

        public ITableColumnCollection(ITable table)
        {
            _table = table;
        }

        /// <summary>
        /// 列头位置
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Paired with X as the header position; nothing here reads either one.
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// 清空列头的选择: 列头还原为单元格背景色
        /// </summary>
        public void ClearSelect()
        {
            foreach (ITableColumn column in this)
            {
                // The color is read at call time, so a CellBackColor changed later takes effect on
                // the next ClearSelect.
                column.BackColor = _table.CellBackColor;
                // List.Add does not set Table, so a header added directly to this list repaints
                // nothing until its Table is assigned.
                column.Refresh();
            }
        }
    }

    /// <summary>
    /// 列头单元格
    /// </summary>
    public class ITableColumn : ITableCell
    {
        /// <summary>
        /// 列名
        /// </summary>
        public string Name { get; set; }
    }
}
