/*
 * Declares storage for face templates keyed by TEMPLATEID. It offers single and list writes,
 * deletes by filter or pin list, DataRow conversion and per-user count and pin lookups. It also
 * sets a state migration flag on one template or on a list of them.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 面部模板
    /// </summary>
    public interface IFaceTemp
    {
        int GetMaxId();
        bool Exists(int TEMPLATEID);
        int Add(FaceTemp model);
        void Add(List<FaceTemp> list);
        bool Update(FaceTemp model);
        void Update(List<FaceTemp> list);
        bool Delete(int TEMPLATEID);
        bool DeleteList(string strWhere);
        bool DeleteByPinList(string PinList);
        FaceTemp DataConvert(DataRow dr);
        FaceTemp GetModel(int TEMPLATEID);
        DataSet GetList(string strWhere);
        Dictionary<int, int> GetUserId_FaceTempCountDic(string Filter);
        void InitTable();
        /// <summary>
        /// Returns a two-level dictionary: each outer int key maps to an inner dictionary of int to
        /// int.
        /// </summary>
        Dictionary<int, Dictionary<int,int>> GetPIN_FaceIdDic();
        DataTable GetFields(string Fields, string strWhere);
        /// <summary>
        /// Flags a single template by TEMPLATEID; UpdateList_StateMigrationFlag does the same for a
        /// list of ids.
        /// </summary>
        bool Update_StateMigrationFlag(int TEMPLATEID);
        bool UpdateList_StateMigrationFlag(List<int> lists);
    }
}
