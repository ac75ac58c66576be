/*
 * Declares device-side holiday records through PullSDK: single and list adds, typed list reads
 * with a ref result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (HolidayDal)
    /// </summary>
    public interface IHoliday
    {
        int Add(ObjHoliday model);
        int Add(List<ObjHoliday> list);
        List<ObjHoliday> GetList(ref int ret);
        List<ObjHoliday> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjHoliday model);
        int Delete(List<ObjHoliday> list);
        /// <summary>
        /// The parameterless Delete passes no filter, unlike the other two Delete forms.
        /// </summary>
        int Delete();
    }
}
