/*
 * Declares device-side user authorization records through PullSDK: single and list adds, typed
 * reads with a ref result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (UserAuthorizeDal)
    /// </summary>
    public interface IUserAuthorize
    {
        int Add(ObjUserAuthorize model);
        int Add(List<ObjUserAuthorize> list);
        List<ObjUserAuthorize> GetList(ref int ret);
        /// <summary>
        /// The filter and options strings narrow the read, and ret carries the result code back.
        /// </summary>
        List<ObjUserAuthorize> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjUserAuthorize model);
        int Delete(List<ObjUserAuthorize> list);
        int Delete();
    }
}
