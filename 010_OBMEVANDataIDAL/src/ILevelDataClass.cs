/*
 * Declares a single read: a filtered DataSet of personnel door access permission data.
 */
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: 人员门禁权限
    /// </summary>
    public interface ILevelDataClass
    {
        DataSet GetList(string strWhere);
    }
}
