/*
 * Declares storage for device command records. It covers adds, updates and deletes keyed by id,
 * filter string or machine id list, bulk status changes, counts and paged DataSet reads.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 设备命令
    /// </summary>
    public interface IDevCmds
    {
        int GetMaxId();
        bool Exists(int id);
        /// <summary>
        /// Both Add and AddEx return void for a single model, while the list overload of Add
        /// returns an int.
        /// </summary>
        void Add(DevCmds model);
        void AddEx(DevCmds model);
        int Add(List<DevCmds> modelList);
        bool Update(DevCmds model);
        bool UpdateEx(DevCmds model);
        bool Update(List<DevCmds> lstModel);
        /// <summary>
        /// Sets one status value on every record matched by the filter string and returns an int.
        /// </summary>
        int UpdateStatus(int status, string strWhere);
        bool Delete(int id);
        bool DeleteList(string idlist);
        int DeleteDateTime(string where);
        int DeleteByMachineId(string idList);
        DevCmds DataConvert(DataRow dr);
        DevCmds GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
        void Clear();
        /// <summary>
        /// GetCount returns a long for a filter, while GetRecordsCount further down returns an int.
        /// </summary>
        long GetCount(string strWhere);
        DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere);
        int GetRecordsCount(string filter);
    }
}
