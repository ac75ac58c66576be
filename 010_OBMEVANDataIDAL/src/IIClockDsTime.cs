/*
 * Declares storage operations for daylight saving time records keyed by an int id, with add,
 * update, delete, DataRow conversion and filtered DataSet reads.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 夏令时
    /// </summary>
    public interface IIClockDsTime
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(IClockDsTime model);
        bool Update(IClockDsTime model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        IClockDsTime DataConvert(DataRow dr);
        IClockDsTime GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
