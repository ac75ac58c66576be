/*
 * Declares storage operations for custom report records keyed by an int Id, including a list
 * insert that returns an int.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 自定义报表
    /// </summary>
    public interface ICustomReport
    {
        int GetMaxId();
        bool Exists(int Id);
        int Add(CustomReport model);
        /// <summary>
        /// This list form of Add returns an int, as the single-model form does.
        /// </summary>
        int Add(List<CustomReport> lstModel);
        bool Update(CustomReport model);
        bool Delete(int Id);
        bool DeleteList(string Idlist);
        CustomReport DataConvert(DataRow dr);
        CustomReport GetModel(int Id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
