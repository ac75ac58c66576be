/*
 * Declares storage operations for alarm log records keyed by an int ID: existence check, add,
 * update, delete, DataRow conversion, filtered DataSet reads and table setup.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 报警日志
    /// </summary>
    public interface IAlarmLog
    {
        int GetMaxId();
        bool Exists(int ID);
        int Add(AlarmLog model);
        bool Update(AlarmLog model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        AlarmLog DataConvert(DataRow dr);
        AlarmLog GetModel(int ID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
