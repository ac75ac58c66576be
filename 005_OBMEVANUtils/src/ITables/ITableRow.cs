/*
 * Keeps the ordered cells of one row; Add stamps each cell with the row's table so that the cell's
 * Refresh can reach it. Clear removes cells without resetting their Table.
 */
using System.Collections.Generic;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 表格行
    /// </summary>
    public class ITableRow
    {
        private ITable _table;
        private List<ITableCell> _cells = new List<ITableCell>();

        public ITableRow(ITable table)
        {
            _table = table;
        }

        public int RowIndex { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Count
        {
            get { return _cells.Count; }
        }

        public ITableCell this[int index]
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
            get { return _cells[index]; }
        }

        public void Add(ITableCell cell)
        {
            cell.Table = _table;
            _cells.Add(cell);
        }

        public void Clear()
        {
            _cells.Clear();
        }

        /// <summary>
        /// 重置跨行、列隐藏的单元格为可见
        /// </summary>
        public void ReSet()
        {
            foreach (ITableCell cell in _cells)
            {
                // Only Visible is reset; CellSpan and RowSpan keep their values.
                cell.Visible = true;
            }
        }
    }
}
