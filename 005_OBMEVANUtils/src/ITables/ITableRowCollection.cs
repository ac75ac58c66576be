/*
 * Keeps the rows of an ITable in order, places each row below the column header and tracks one
 * selected row. When FullRowSelect is off, it also tracks one current cell. Selection is painted
 * by setting cell BackColor. SelectIndex, ClearSelect and FullRowSelect each restore the old
 * colours through ComeBackSelectRow before any new colour is set, and they raise
 * SelectIndexChanged. Remove renumbers the rows after the removed one so each RowIndex stays equal
 * to its list position. Refresh merges spanned cells by hiding the cells they cover and growing
 * the spanning cell, then redraws the table.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 表格行集合类管理ITableRow对象
    /// </summary>
    public class ITableRowCollection
    {
        /// <summary>
        /// 行选择完成后的事件
        /// </summary>
        public event RowSelectIndexChangedHandle SelectIndexChanged;
        /// <summary>
        /// Holds ITableRow objects; a row's position in this list equals its RowIndex.
        /// </summary>
        private ArrayList _rows = new ArrayList();
        /// <summary>
        /// -1 means no row is selected.
        /// </summary>
        private int _selectIndex = -1;
        private bool _fullRowSelect = true;  //是否整行选中
        private Color _selectColor = Color.Blue;
        /// <summary>
        /// 单元格集合构造函数
        /// </summary>
        /// <param name="table">表格对象</param>
        public ITableRowCollection(ITable table)
        {
            _table = table;
        }
        /// <summary>
        /// 表格对象
        /// </summary>
        public ITable Table { get { return _table; } }
        /// <summary>
        /// 添加一行
        /// </summary>
        /// <returns></returns>
        public int Add()
        {
            // A row gets a position and one cell per column, named after its column, only when the
            // table has columns; otherwise it is added empty. Its Y is index × CellHeight + header
            // height + header Y. For example, with CellHeight 20 and a 25-high header at Y 0, the
            // row at index 2 lands at 65.
            ITableRow row = new ITableRow(_table);
            row.RowIndex = _rows.Count;
            _rows.Add(row);
            if (_table != null)
            {

                if (_table.Columns.Count > 0)
                {
                    row.X = _table.Columns.X;
                    // The row is already in the list here, so Count-1 is its index; the overload
                    // below computes the same value before adding.
                    row.Y = (_rows.Count - 1) * _table.CellHeight + _table.Columns[0].CellHeight + _table.Columns.Y;
                    //添加单元格对象
                    for (int i = 0; i < _table.Columns.Count; i++)
                    {
                        ITableCell cell = new ITableCell();
                        cell.CellHeight = _table.CellHeight;
                        cell.ColumnName = _table.Columns[i].Name;
                        row.Add(cell);
                    }
                }
            }
            return _rows.Count-1;
        }
        /// <summary>
        /// 添加一行
        /// </summary>
        /// <param name="row"></param>
        public void Add(ITableRow row)
        {
            // Adding a row that is already present does nothing. Unlike Add(), this overload does
            // not create cells.
            if (!_rows.Contains(row))
            {
                row.RowIndex = _rows.Count;
                if (_table != null)
                {
                    if (_table.Columns.Count > 0)
                    {
                        row.X = _table.Columns.X;
                        row.Y = _rows.Count * _table.CellHeight + _table.Columns[0].CellHeight + _table.Columns.Y;
                    }
                }
                _rows.Add(row);
            }
        }
        /// <summary>
        /// 获取或设置当前选择的单元格对象
        /// </summary>
        public ITableCell CurrSelectCell
        {
            get { return _currSelectCell; }
            set { _currSelectCell = value; }
        }

        private ITable _table;
        private ITableRow _selectRow;
        private ITableCell _currSelectCell;

            /// <summary>
        /// 获取或设置选中行的颜色
        /// </summary>
        public Color SelectColor
        {
            get { return _selectColor; }
            set { _selectColor = value; }
        }
        /// <summary>
        /// 获取或设置是否整行选中
        /// </summary>
        public bool FullRowSelect
        {
            get { return _fullRowSelect; }
            set { 
                // The selection is cleared before the mode changes, because ComeBackSelectRow
                // restores colours according to the current mode. Switching first would restore
                // the wrong cells. Clearing also raises SelectIndexChanged with a null row.
                if(_fullRowSelect!=value)
                {
                    ClearSelect();
                    _fullRowSelect = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置选中的行索引
        /// </summary>
        public int SelectIndex
        {
            get
            {
                return _selectIndex;
            }
            set
            {
                // Without a table the setter does nothing, so the index stays -1.
                if (_table != null)
                {
                    //首先清空列头的选择;
                    _table.Columns.ClearSelect();
                    if (value >= 0 && value < _rows.Count)
                    {
                        _selectIndex = value;
                        if (_selectRow != null)
                        {
                            // Re-selecting the selected row returns without raising the event. In
                            // cell mode it first resets the current cell's colour but keeps the
                            // reference; in full-row mode nothing changes.
                            if (_selectRow.RowIndex == _selectIndex)
                            {
                                if (!FullRowSelect)
                                {
                                    if (_currSelectCell != null)
                                    {
                                        _currSelectCell.BackColor = _table.CellBackColor;
                                        _currSelectCell.Refresh();
                                    }
                                }
                                return;
                            }
                            // The old row's colours are restored before the new row is recorded
                            // and painted.
                            ComeBackSelectRow(_selectRow);
                        }
                        _selectRow = _rows[_selectIndex] as ITableRow;
                        // In cell mode the row is recorded here, but no cell is coloured.
                        if (FullRowSelect)
                        {
                            for (int i = 0; i < _selectRow.Count; i++)
                            {
                                _selectRow[i].BackColor = _selectColor;
                                _selectRow[i].Refresh();
                            }
                        }
                        //将选中行索引改变事件
                        if (SelectIndexChanged != null)
                        {
                            SelectIndexChanged(_table, _selectRow);
                        }
                    }
                    else
                    {
                        // Any out-of-range value, for example -1, clears the selection and raises
                        // SelectIndexChanged with a null row.
                        ComeBackSelectRow(_selectRow);
                        _selectRow = null;
                        _selectIndex = -1;
                        if (SelectIndexChanged != null)
                        {
                            SelectIndexChanged(_table, _selectRow);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// The event is raised even when nothing was selected.
        /// </summary>
        public void ClearSelect()
        {
            ComeBackSelectRow(_selectRow);
            _selectRow = null;
            _selectIndex = -1;
            if (SelectIndexChanged != null)
            {
                SelectIndexChanged(_table, _selectRow);
            }
        }
        //还原选中行 以前颜色
        private void ComeBackSelectRow(ITableRow selectRow)
        {
            if (selectRow != null)
            {
                // In full-row mode every cell of the row gets the table's CellBackColor back. In
                // cell mode only _currSelectCell is reset, whatever row is passed, and it is then
                // forgotten.
                if (FullRowSelect)
                {
                    for (int i = 0; i < selectRow.Count; i++)
                    {
                        selectRow[i].BackColor = _table.CellBackColor;
                        selectRow[i].Refresh();
                    }
                }
                else
                {
                    if (_currSelectCell != null)
                    {
                        _currSelectCell.BackColor = _table.CellBackColor;
                        _currSelectCell.Refresh();
                    }
                    _currSelectCell = null;
                }
            }
        }

        /// <summary>
        /// 移除指定索引的行
        /// </summary>
        /// <param name="index"></param>
        public void Remove(int index)
        {
            // Each later row moves up into the freed slot and loses one from its RowIndex. For
            // rows at Y 25, 45 and 65, removing index 1 moves the last row to Y 45 with index 1.
            // Each later row must have at least one cell, because its height is read from cell 0.
            if (index >= 0 && index < _rows.Count)
            {
                ITableRow row = _rows[index] as ITableRow;
                int y = row.Y;
                //掉下一行的y下移
                for (int i = index + 1; i < _rows.Count; i++)
                {
                    ITableRow nextRow = _rows[i] as ITableRow;
                    nextRow.RowIndex--;
                    nextRow.Y = y;
                    y += nextRow[0].CellHeight;
                }
                row.Clear();
                _rows.RemoveAt(index);
                // Removing the selected row drops the selection without restoring colours or
                // raising the event. Removing an earlier row shifts _selectIndex so it still
                // points at the same row.
                if (row == _selectRow)
                {
                    _selectRow = null;
                    _selectIndex = -1;
                }
                else if (index < _selectIndex)
                {
                    _selectIndex--;
                }
            }
        }
        /// <summary>
        /// 获取指定索引处的行对象
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ITableRow this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index >= 0 && index < _rows.Count)
                {
                    return _rows[index] as ITableRow;
                }
                return null;
            }
        }
        /// <summary>
        /// 清空对象集合
        /// </summary>
        public void Clear()
        {
            // Rows are cleared one by one only when a table is set. The selection is reset without
            // raising SelectIndexChanged.
            if (_table != null)
            {
                for (int i = 0; i < _rows.Count; i++)
                {
                    ITableRow row = _rows[i] as ITableRow;
                    if (row != null)
                    {
                        row.Clear();
                    }
                }
            }
            _rows.Clear();
            _selectRow = null;
            _selectIndex = -1;
        }
        /// <summary>
        /// 获取集合对象计数
        /// </summary>
        public int Count
        {
            get
            {
                return _rows.Count;
            }
        }
        //重置跨行、列单元格的Visible属性为true
        private void Reset()
        {
            if (_rows.Count > 0)
            {
                for (int i = 0; i < _rows.Count; i++)
                {
                    ITableRow row = _rows[i] as ITableRow;
                    row.ReSet();
                }
            }
        }
        /// <summary>
        /// 表格刷新
        /// </summary>
        public void Refresh()
        {
            //整理跨行、列单元格 并刷新表格
            if (Count > 0)
            {
                // Visibility is restored first, so cells hidden by an earlier pass show again
                // unless a span still covers them.
                Reset();
                for (int y = 0; y < Count; y++)
                {
                    for (int x = 0; x < this[y].Count; x++)
                    {
                        // Cells hidden by a span earlier in this pass are skipped, so a covered
                        // cell never starts its own span.
                        if (this[y][x].Visible)
                        {
                            ITableCell tempCell = this[y][x];
                            int tempX = x;
                            int widthSpan = 0;//跨行、列时单元格的 宽度、高度
                            // For example, a cell at x=1 with CellSpan 3 hides cells 2 and 3 and
                            // adds their widths to its own. x then jumps to 3, so the loop resumes
                            // at 4.
                            if (tempCell.CellSpan > 1)
                            {
                                for (int i = 0; i < tempCell.CellSpan - 1; i++)
                                {
                                    this[y][i + x + 1].Visible = false;
                                    widthSpan += this[y][i + x + 1].Width;
                                }
                                x += tempCell.CellSpan - 1;
                            }
                            tempCell.Width += widthSpan;

                            // The cell hides the same columns in each of the next RowSpan-1 rows,
                            // stopping at the last row. widthSpan is reused to sum the height of
                            // the first covered cell in each of those rows. With RowSpan 3 and
                            // CellSpan 2 at (0,1), cells (1,1), (1,2), (2,1) and (2,2) are hidden,
                            // and the heights of (1,1) and (2,1) are added.
                            if (tempCell.RowSpan > 1)
                            {
                                widthSpan = 0;
                                for (int i = 1; i < tempCell.RowSpan; i++)
                                {
                                    if (y + i < Count)
                                    {
                                        if (tempCell.CellSpan > 1)
                                        {
                                            for (int j = 0; j <= tempCell.CellSpan - 1; j++)
                                            {
                                                this[y + i][j + tempX].Visible = false;
                        
                                                if (j == 0)
                                                {
                                                    widthSpan += this[y + i][tempX].Height;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            this[y + i][tempX].Visible = false;
                                            widthSpan += this[y + i][tempX].Height;
                                        }
                                    }
                                }
                                tempCell.Height += widthSpan;
                            }
                        }
                    }
                }
                // The table is redrawn only when one is set; with no rows, Refresh does nothing at
                // all.
                if (Table != null)
                {
                    _table.Refresh();
                }
            }
        }
    }
}
