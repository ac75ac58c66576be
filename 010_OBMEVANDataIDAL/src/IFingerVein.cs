/*
 * Declares storage for finger vein templates keyed by FVID. It offers single and list writes,
 * deletes by id, id list or filter string, and per-user counts. It also reads selected fields and
 * sets migration flags.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 指静脉模板
    /// </summary>
    public interface IFingerVein
    {
        int GetMaxId();
        bool Exists(int FVID);
        int Add(FingerVein model);
        void Add(List<FingerVein> list);
        bool Update(FingerVein model);
        void Update(List<FingerVein> list);
        bool Delete(int FVID);
        bool DeleteList(string FVIDlist);
        FingerVein DataConvert(DataRow dr);
        FingerVein GetModel(int FVID);
        DataSet GetList(string strWhere);
        Dictionary<int, int> GetUserId_FingerVeinCountDic();
        DataTable GetFields(string Fields, string strWhere);
        void InitTable();
        /// <summary>
        /// Unlike DeleteList, this takes a filter string and returns an int rather than a bool.
        /// </summary>
        int DeleteBy(string where);
        bool Update_StateMigrationFlag(int FVID);
        bool UpdateList_StateMigrationFlag(List<int> lists);
    }
}
