namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 列头选择改变的事件处理
    /// </summary>
    public delegate void ColumnSelectIndexChangedHandle(ITable table, ITableCell selectCell);

    /// <summary>
    /// 当前编辑单元格改变的事件处理
    /// </summary>
    public delegate void CurrEditCellChangedHandl(ITableCell currCell);

    /// <summary>
    /// 刷新的事件处理
    /// </summary>
    public delegate void IsRefreshHandle(bool isRefresh);

    /// <summary>
    /// 行选择改变的事件处理
    /// </summary>
    public delegate void RowSelectIndexChangedHandle(ITable table, ITableRow selectRow);
}
