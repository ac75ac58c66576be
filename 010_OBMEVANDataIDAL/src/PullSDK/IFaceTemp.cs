/*
 * Declares device-side face template operations through PullSDK: single and list adds, typed reads
 * with a ref result code, counts and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (FaceTempDal)
    /// </summary>
    public interface IFaceTemp
    {
        int Add(ObjFaceTemp model);
        int Add(List<ObjFaceTemp> list);
        List<ObjFaceTemp> GetList(ref int ret);
        /// <summary>
        /// The filter and options strings narrow the read, and the result code comes back through
        /// the ref parameter.
        /// </summary>
        List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjFaceTemp model);
        int Delete(List<ObjFaceTemp> list);
        int Delete();
    }
}
