/*
 * Declares storage operations for Wiegand format records keyed by an int id: existence checks,
 * add, update, delete, DataRow conversion and filtered DataSet reads.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 韦根格式
    /// </summary>
    public interface IAccWiegandfmt
    {
        int GetMaxId();
        bool Exists(int id);
        /// <summary>
        /// This overload checks by name string instead of by id.
        /// </summary>
        bool Exists(string wiegand_name);
        int Add(AccWiegandfmt model);
        bool Update(AccWiegandfmt model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccWiegandfmt DataConvert(DataRow dr);
        AccWiegandfmt GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
