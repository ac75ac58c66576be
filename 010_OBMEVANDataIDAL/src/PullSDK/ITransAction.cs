/*
 * Declares device-side transaction records through PullSDK: single and list adds, typed reads with
 * a ref result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (TransActionDal)
    /// </summary>
    public interface ITransAction
    {
        int Add(ObjTransAction model);
        int Add(List<ObjTransAction> list);
        List<ObjTransAction> GetList(ref int ret);
        /// <summary>
        /// The filter and options strings narrow the read, and ret carries the result code back.
        /// </summary>
        List<ObjTransAction> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjTransAction model);
        int Delete(List<ObjTransAction> list);
        int Delete();
    }
}
