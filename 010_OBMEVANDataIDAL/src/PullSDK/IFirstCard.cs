/*
 * Declares device-side first-card records through PullSDK: single and list adds, typed reads
 * returning a result code through ref, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (FirstCardDal)
    /// </summary>
    public interface IFirstCard
    {
        int Add(ObjFirstCard model);
        int Add(List<ObjFirstCard> list);
        List<ObjFirstCard> GetList(ref int ret);
        /// <summary>
        /// The filter and options strings narrow the read, and ret carries the result code back.
        /// </summary>
        List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjFirstCard model);
        int Delete(List<ObjFirstCard> list);
        int Delete();
    }
}
