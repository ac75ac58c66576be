/*
 * Declares device-side biometric template operations through PullSDK. Lists come back typed, with
 * a result code passed out through the ref int ret.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (BioTemplateDal)
    /// </summary>
    public interface IBioTemplate
    {
        int Add(ObjBioTemplate model);
        int Add(List<ObjBioTemplate> list);
        List<ObjBioTemplate> GetList(ref int ret);
        /// <summary>
        /// This overload narrows the read to one BioTemplateType on top of the filter and options
        /// strings.
        /// </summary>
        List<ObjBioTemplate> GetList(string filter, string options, OBMEVAN.Data.Model.BioTemplateType bioType, ref int ret);
        List<ObjBioTemplate> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjBioTemplate model);
        int Delete(List<ObjBioTemplate> list);
        /// <summary>
        /// The parameterless Delete takes no filter, unlike the single-model and list forms.
        /// </summary>
        int Delete();
    }
}
