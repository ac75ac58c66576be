/*
 * Declares the storage contract for access monitor log records. It covers single and list inserts,
 * updates, and deletes by id, id-list string or filter string. It also converts a DataRow into an
 * AccMonitorLog and reads rows as a DataSet, either all at once or by page.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 访问监控记录
    /// </summary>
    public interface IAccMonitorLog
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(List<AccMonitorLog> list);
        int AddMulti(List<AccMonitorLog> list);
        int Add(AccMonitorLog model);
        bool Update(AccMonitorLog model);
        bool Delete(int id);
        bool DeleteAll();
        bool DeleteList(string idlist);
        int Delete(string where);
        AccMonitorLog DataConvert(DataRow dr);
        AccMonitorLog GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
        void InitTableTmp();
        /// <summary>
        /// The page is chosen by pageSize and currentPage together with a filter string, and the
        /// result comes back as a DataSet.
        /// </summary>
        DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere);
        int GetRecordCount(string where);
    }
}
