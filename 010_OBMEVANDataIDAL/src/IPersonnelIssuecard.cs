/*
 * Declares storage for personnel card issue records. It offers lookups by card number or user id,
 * single and list inserts, and deletes by id, id list, user id or user id list.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 人员发卡
    /// </summary>
    public interface IPersonnelIssuecard
    {
        int GetMaxId();
        bool ExistsCard(string cardNO);
        /// <summary>
        /// Takes a user id and returns an int rather than a model or a bool.
        /// </summary>
        int Search(int userID);
        bool Exists(int id);
        int Add(PersonnelIssuecard model);
        int Add(List<PersonnelIssuecard> mList);
        /// <summary>
        /// A second list insert beside Add(List), also returning an int.
        /// </summary>
        int AddEx(List<PersonnelIssuecard> mList);
        bool Update(PersonnelIssuecard model);
        bool DeleteByUserId(int userID);
        bool Delete(int id);
        bool DeleteList(string idlist);
        bool DeleteListByUserIDs(string idlist);
        PersonnelIssuecard DataConvert(DataRow dr);
        PersonnelIssuecard GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
