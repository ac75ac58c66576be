/*
 * Declares device-side user records through PullSDK: single and list adds, typed reads with a ref
 * result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (UserDal)
    /// </summary>
    public interface IUser
    {
        int Add(ObjUser model);
        int Add(List<ObjUser> list);
        List<ObjUser> GetList(ref int ret);
        List<ObjUser> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjUser model);
        int Delete(List<ObjUser> list);
        /// <summary>
        /// The parameterless Delete passes no filter, unlike the other two Delete forms.
        /// </summary>
        int Delete();
    }
}
