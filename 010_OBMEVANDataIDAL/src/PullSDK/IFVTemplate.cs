/*
 * Declares device-side finger vein template operations through PullSDK: add, typed list reads with
 * a ref result code, counts with optional filter and options, and deletes.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (FVTemplateDal)
    /// </summary>
    public interface IFVTemplate
    {
        int Add(ObjFVTemplate model);
        int Add(List<ObjFVTemplate> list);
        List<ObjFVTemplate> GetList(ref int ret);
        List<ObjFVTemplate> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjFVTemplate model);
        int Delete(List<ObjFVTemplate> list);
        /// <summary>
        /// The parameterless Delete takes no filter, unlike the model and list forms.
        /// </summary>
        int Delete();
    }
}
