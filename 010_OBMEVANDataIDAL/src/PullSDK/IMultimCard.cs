/*
 * Declares device-side multi-card records through PullSDK: single and list adds, typed reads with
 * a ref result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (MultimCardDal)
    /// </summary>
    public interface IMultimCard
    {
        int Add(ObjMultimCard model);
        int Add(List<ObjMultimCard> list);
        List<ObjMultimCard> GetList(ref int ret);
        /// <summary>
        /// The filter and options strings narrow the read, and ret carries the result code back.
        /// </summary>
        List<ObjMultimCard> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjMultimCard model);
        int Delete(List<ObjMultimCard> list);
        int Delete();
    }
}
