/*
 * Declares storage operations for operation log records: add, update, delete by id or id list,
 * DataRow conversion and filtered DataSet reads.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 操作日志
    /// </summary>
    public interface IActionLog
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(ActionLog model);
        bool Update(ActionLog model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        /// <summary>
        /// Takes the date as a string and returns an int, unlike the bool-returning Delete and
        /// DeleteList.
        /// </summary>
        int DeleteDateTime(string dateTime);
        ActionLog DataConvert(DataRow dr);
        ActionLog GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
