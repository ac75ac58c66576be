/*
 * Declares device-side in/out function records through PullSDK: adds, typed reads with a ref
 * result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (InOutFunDal)
    /// </summary>
    public interface IInOutFun
    {
        int Add(ObjInOutFun model);
        int Add(List<ObjInOutFun> list);
        List<ObjInOutFun> GetList(ref int ret);
        /// <summary>
        /// The filter and options strings narrow the read, and ret carries the result code back.
        /// </summary>
        List<ObjInOutFun> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjInOutFun model);
        int Delete(List<ObjInOutFun> list);
        int Delete();
    }
}
