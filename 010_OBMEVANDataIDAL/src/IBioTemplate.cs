/*
 * Declares storage for biometric templates. It offers single and list writes, deletes by template
 * id, user id or pin lists, and existence checks. Reads come back as a DataSet, a DataTable of
 * selected fields, per-user count dictionaries or a record count.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 生物模板
    /// </summary>
    public interface IBioTemplate
    {
        int Add(BioTemplate model);
        int Add(List<BioTemplate> list);
        bool Update(BioTemplate model);
        int Update(List<BioTemplate> list);
        bool Delete(int ID);
        int DeleteList(List<int> list);
        int DeleteUserIDList(List<int> list);
        int DeletePinList(List<string> list);
        /// <summary>
        /// Here InitTable returns an int, while most other interfaces in this namespace declare it
        /// void.
        /// </summary>
        int InitTable();
        int GetMaxId();
        bool Exists(int ID);
        /// <summary>
        /// Checks identity by five values taken together: badge number, biometric type, version,
        /// template number and template index.
        /// </summary>
        bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex);
        BioTemplate GetModel(int ID);
        BioTemplate DataRowToModel(DataRow row);
        DataSet GetList(string strWhere);
        DataTable GetFields(string Fields, string strWhere);
        /// <summary>
        /// Counts templates per user for one biometric type and version, keyed by int user id; the
        /// next overload keys the same counts by pin string.
        /// </summary>
        Dictionary<int, int> GetUserId_BioTemplateCountDic(BioTemplateType BioType, string Version);
        Dictionary<string, int> GetUserPin_BioTemplateCountDic(BioTemplateType BioType, string Version);
        DataTable GetFields(string SqlStatements);
        int GetRecordCount(string strWhere);
    }
}
