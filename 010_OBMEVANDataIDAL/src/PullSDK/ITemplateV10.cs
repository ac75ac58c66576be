/*
 * Declares device-side version 10 fingerprint template operations through PullSDK: adds, typed
 * reads with a ref result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (TemplateV10Dal)
    /// </summary>
    public interface ITemplateV10
    {
        int Add(ObjTemplateV10 model);
        int Add(List<ObjTemplateV10> list);
        List<ObjTemplateV10> GetList(ref int ret);
        /// <summary>
        /// The filter and options strings narrow the read, and ret carries the result code back.
        /// </summary>
        List<ObjTemplateV10> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjTemplateV10 model);
        int Delete(List<ObjTemplateV10> list);
        int Delete();
    }
}
