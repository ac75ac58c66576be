/*
 * Stores, reads, counts and deletes fingerprint templates on a device through the inherited
 * m_devServer, always against the templatev10 table. Writes turn each ObjBioTemplate into one line
 * of tab-separated Key=value pairs via BioTemplate2SB and send that text in a single call, or in
 * batches for lists. Reads go through the base GetList with the table name and keep only rows that
 * are ObjBioTemplate, while GetModelEvent overrides a base hook to return a new ObjBioTemplate.
 * Calls wrapped in try return m_errorNo on any exception, and null or empty input also returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.MachinesManager.UDisk;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL;

namespace OBMEVAN.MachinesManager.Data
{
    public class BioTemplateDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IBioTemplate
    {
        /// <summary>
        /// Sentinel -999, returned when the input is null or empty or a wrapped device call throws;
        /// device results otherwise pass through unchanged.
        /// </summary>
        int m_errorNo = -999;

        public BioTemplateDal(IApplication ia)
            : base(ia)
        {

        }

        #region IBioTemplate 成员
        //添加指纹
        public int Add(ObjBioTemplate model)
        {
            // The single record becomes one CRLF-terminated line and is sent in one SetDeviceData
            // call; the device's return code is passed back as is.
            StringBuilder strBuilder = new StringBuilder();
            BioTemplate2SB(model, strBuilder);
            try
            {
                return m_devServer.SetDeviceData(Tables.templatev10.ToString(), strBuilder.ToString(), "");
            }
            catch
            {

                return m_errorNo;
            }
        }

        /// <summary>
        /// Sends the list in batches rather than one payload. A flush happens after appending index
        /// i when i is a nonzero multiple of 1000, so the first batch holds 1001 records and later
        /// ones 1000: with 2500 records the calls carry 1001 (i=1000), 1000 (i=2000) and the
        /// remaining 499. A negative batch result stops the loop and is returned, with earlier
        /// batches already sent; otherwise the result of the last call is returned, not a total.
        /// </summary>
        public int Add(List<ObjBioTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    BioTemplate2SB(list[i], strBuilder);
                    if (i > 0 && i % 1000 == 0)//1000条数据插入一次
                    {
                        int ret = m_devServer.SetDeviceData(Tables.templatev10.ToString(), strBuilder.ToString(), "");
                        if (ret < 0) return ret;
                        // A fresh builder starts the next batch so lines already sent are not sent
                        // again.
                        strBuilder = new StringBuilder();
                    }
                }
                try
                {
                    // When the last flush lands on the last index, as with 1001 or 2001 records,
                    // the builder is empty and 0 is returned without a further call.
                    if (!string.IsNullOrEmpty(strBuilder.ToString()))
                    {
                        return m_devServer.SetDeviceData(Tables.templatev10.ToString(), strBuilder.ToString(), "");
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                // A null or empty list returns m_errorNo rather than 0.
                return m_errorNo;
            }
        }

        //组合 指纹sb 对象
        private static void BioTemplate2SB(ObjBioTemplate model, StringBuilder sb)
        {
            // Field order and separators form the record text: tabs between Key=value pairs and
            // CRLF after Tmp, so records appended one after another form one multi-line payload.
            // Values are formatted by string.Format as they are.
            sb.Append(string.Format("Pin={0}\t", model.Pin));
            sb.Append(string.Format("Valid={0}\t", model.Valid));
            sb.Append(string.Format("Duress={0}\t", model.Duress));
            sb.Append(string.Format("Type={0}\t", model.Type));
            sb.Append(string.Format("MajorVer={0}\t", model.MajorVer));
            sb.Append(string.Format("MinorVer={0}\t", model.MinorVer));
            sb.Append(string.Format("Format={0}\t", model.Format));
            sb.Append(string.Format("No={0}\t", model.No));
            sb.Append(string.Format("Index={0}\t", model.Index));
            sb.Append(string.Format("Tmp={0}\r\n", model.Tmp));
        }
        #region 获取 离线指纹表
        /// <summary>
        /// 获取 离线指纹表 数据
        /// </summary>
        /// <returns>离线指纹表 数据</returns>
        public List<ObjBioTemplate> GetList(ref int ret)
        {
            // Empty filter and options pass through to the three-argument overload, so no filter
            // or ordering is applied.
            return GetList("", "", ref ret);
        }

        //获取指纹
        public List<ObjBioTemplate> GetList(string filter, string options, OBMEVAN.Data.Model.BioTemplateType bioType, ref int ret)
        {
            Tables tableName = Tables.templatev10;
            List<ObjBioTemplate> mList = new List<ObjBioTemplate>();
            switch (bioType)
            {
                case BioTemplateType.Finger:
                    tableName = Tables.templatev10;
                    break;
                case BioTemplateType.Face:
                    break;
            }
            // Rows come back as objects and any that are not ObjBioTemplate are dropped by the as
            // cast. A null or empty result gives null rather than an empty list, so callers must
            // check for null; ret is passed by reference to the base call.
            List<object> mMukBioTemplateList = base.GetList(filter, options, tableName.ToString(), ref ret);
            if (mMukBioTemplateList != null && mMukBioTemplateList.Count > 0)
            {
                for (int i = 0; i < mMukBioTemplateList.Count; i++)
                {
                    ObjBioTemplate model = mMukBioTemplateList[i] as ObjBioTemplate;
                    if (model != null)
                        mList.Add(model);
                }
                return mList;
            }
            return null;
        }
        #endregion

        #region 获取 离线指纹表
        /// <summary>
        /// 获取所有 离线指纹表 数据
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">排序方式</param>
        public List<ObjBioTemplate> GetList(string filter, string options, ref int ret)
        {
            // Same cast-and-filter as the bioType overload, always on templatev10; null is
            // returned when the base call gives nothing or no rows.
            List<object> mMukBioTemplateList = base.GetList(filter, options, Tables.templatev10.ToString(), ref ret);
            if (mMukBioTemplateList != null && mMukBioTemplateList.Count > 0)
            {
                List<ObjBioTemplate> mList = new List<ObjBioTemplate>();
                for (int i = 0; i < mMukBioTemplateList.Count; i++)
                {
                    ObjBioTemplate model = mMukBioTemplateList[i] as ObjBioTemplate;
                    if (model != null)
                        mList.Add(model);
                }
                return mList;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Hands out a new, empty ObjBioTemplate on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            return new ObjBioTemplate();
        }

        #region 获取 离线指纹表 行数
        /// <summary>
        /// 获取离线指纹表数据总行数
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Counts with empty filter and options; an exception from the count call returns
                // m_errorNo instead of propagating.
                return m_devServer.GetDeviceDataCount(Tables.templatev10.ToString(), "", "");
            }
            catch
            {

                return m_errorNo;
            }
        }

        /// <summary>
        /// 获取离线指纹表数据总行数
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">排序方式</param>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                // Filter and options go to the device call unchanged.
                return m_devServer.GetDeviceDataCount(Tables.templatev10.ToString(), filter, options);
            }
            catch
            {

                return m_errorNo;
            }
        }
        #endregion

        #region 删除离线指纹
        /// <summary>
        ///删除 离线指纹表 数据 
        /// </summary>
        public int Delete(ObjBioTemplate model)
        {
            if (model != null)
            {
                StringBuilder strDelItems = new StringBuilder();
                // Only the Pin goes into the condition, so the model's other fields such as Index
                // or No do not narrow the delete.
                strDelItems.Append("Pin=" + model.Pin);
                try
                {
                    return m_devServer.DeleteDeviceData(Tables.templatev10.ToString(), strDelItems.ToString(), "");
                }
                catch
                {

                    return m_errorNo;
                }
            }
            else
            {
                // A null model returns m_errorNo without contacting the device.
                return m_errorNo;
            }
        }
        /// <summary>
        ///删除 离线指纹表 数据 
        /// </summary>
        public int Delete(List<ObjBioTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjBioTemplate mTemplate = null;
                StringBuilder sb = new StringBuilder();
                List<string> mPin = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    mTemplate = list[i];
                    // Null or empty pins are skipped and repeats dropped, so each distinct pin
                    // gets one CRLF-terminated Pin= line; for pins 1, 1, empty, 2 the condition
                    // has two lines, 1 then 2.
                    if (!string.IsNullOrEmpty(mTemplate.Pin) && !mPin.Contains(mTemplate.Pin))//过滤相同数据
                    {
                        sb.Append("Pin=" + mTemplate.Pin + "\r\n");
                        mPin.Add(mTemplate.Pin);
                    }
                }

                // If every pin was empty, nothing is sent and 0 is returned, since an empty
                // condition is the call shape Delete() uses to clear the whole table.
                if (sb.Length == 0)
                    return 0;
                try
                {
                    return m_devServer.DeleteDeviceData(Tables.templatev10.ToString(), sb.ToString(), "");
                }
                catch
                {

                    return m_errorNo;
                }
            }
            else
            {
                // A null or empty list returns m_errorNo.
                return m_errorNo;
            }
        }
        /// <summary>
        /// 删除 离线指纹表 所有数据
        /// </summary>
        public int Delete()
        {
            try
            {
                // Sends an empty condition and empty options, the form used here to remove every
                // row of templatev10.
                return m_devServer.DeleteDeviceData(Tables.templatev10.ToString(), "", "");
            }
            catch
            {

                return m_errorNo;
            }
        }
        #endregion
        #endregion
    }

}
