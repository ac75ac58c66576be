/*
 * Declares device-side time zone records through PullSDK: single and list adds, typed reads with a
 * ref result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (TimeZoneDal)
    /// </summary>
    public interface ITimeZone
    {
        int Add(ObjTimeZone model);
        int Add(List<ObjTimeZone> list);
        List<ObjTimeZone> GetList(ref int ret);
        List<ObjTimeZone> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjTimeZone model);
        int Delete(List<ObjTimeZone> list);
        /// <summary>
        /// The parameterless Delete passes no filter, unlike the other two Delete forms.
        /// </summary>
        int Delete();
    }
}
