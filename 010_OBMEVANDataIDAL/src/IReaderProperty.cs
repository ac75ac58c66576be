/*
 * Declares a small set of storage operations for reader property records: add, update, delete by
 * id, maximum id, filtered DataSet reads and table setup.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 读头属性
    /// </summary>
    public interface IReaderProperty
    {
        bool Delete(int id);
        void InitTable();
        int Add(ReaderProperty model);
        bool Update(ReaderProperty model);
        int GetMaxId();
        DataSet GetList(string strWhere);
    }
}
