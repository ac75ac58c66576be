/*
 * Declares storage for personnel records keyed by USERID. It offers existence checks on several
 * identifying values, single and list writes, and group membership changes applied through user id
 * list strings. Reads return DataSets, either filtered or paged, with an option to include photos.
 * It also provides two-way badge number and user id dictionaries and record counts.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 人员
    /// </summary>
    public interface IUserInfo
    {
        int GetMaxId();
        bool Exists(int USERID);
        /// <summary>
        /// These checks test the badge number, identity card number and card number in turn, each
        /// given as a string.
        /// </summary>
        bool ExistsBadgenumber(string number);
        bool ExistsIdentitycard(string IDnumber);
        bool ExistsCardNo(string cardno);
        int GetUserID(string number);
        bool ExistsDept(int deptID);
        int Add(UserInfo model);
        int Add(List<UserInfo> list);
        /// <summary>
        /// The user ids arrive as a single string, not a list.
        /// </summary>
        void AddMutilGroup(int groupid, string userIDlist);
        void DelMutilGroup(int groupid);
        void DelMutilGroup(string userIDlist);
        bool Update(UserInfo model);
        bool Update(List<UserInfo> list);
        int UpdateFields(string FieldValues, string filter);
        void DeleteGroupID(int groupId);
        void DeleteGroupID();
        bool Delete(int USERID);
        bool DeleteList(string USERIDlist);
        UserInfo DataConvert(DataRow dr);
        UserInfo GetModel(int USERID);
        /// <summary>
        /// WithPhoto defaults to false, so a call with only a filter leaves photos out.
        /// </summary>
        DataSet GetList(string strWhere, bool WithPhoto = false);
        DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere, bool WithPhoto = false);
        Dictionary<string, int> GetBadgenumber_UserIdDic(string sqlWhere);
        Dictionary<int, string> GetUserId_BadgenumberDic(string sqlWhere);
        void InitTable();
        int GetRecordsCount(string filter);
        /// <summary>
        /// A call with only a filter binds to the one-argument overload above, because C# prefers
        /// the candidate that needs no default value filled in; topNum applies only when it is
        /// passed.
        /// </summary>
        int GetRecordsCount(string filter, int topNum = 0);
        List<string> GetBadgenumberByUserids(string userids);
    }
}
