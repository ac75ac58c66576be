/*
 * Handles the device's "templatev10" table of fingerprint templates through m_devServer from
 * BaseServer. The Add methods serialize each ObjTemplateV10 into tab-separated Name=value pairs,
 * casting the FingerID and Valid enums to int, and put "\r\n" between records in batches. GetList
 * maps rows back to ObjTemplateV10, reduces FingerID values above 15 by 16 while setting Valid to
 * POST, and sorts the result. Deletes target one finger of one Pin, every template of a set of
 * Pins, or the whole table. Exceptions and null or empty list arguments become m_errorNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.Model.PullSDK;
using System.Data.SqlClient;
using System.Data;

namespace OBMEVAN.MachinesManager.Data
{
    public class TemplateV10Dal : BaseServer, ITemplateV10
    {
        #region 声明相关变量
        /// <summary>
        /// Returned when a device call throws or a list argument is null or empty; negative codes
        /// from the device are passed back as they are.
        /// </summary>
        int m_errorNo = -999;
        /// <summary>
        /// Table name given to every device call in this class.
        /// </summary>
        string tableName = "templatev10";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ia">应用层接口</param>
        public TemplateV10Dal(IApplication ia)
            : base(ia)
        {
            
        }

        /// <summary>
        /// 添加指纹模板
        /// </summary>
        /// <param name="model">指纹模板实体类</param>
        /// <returns></returns>
        public int Add(ObjTemplateV10 model)
        {
            StringBuilder sb = new StringBuilder();
            // All eight fields are always sent, with the enums written as their numeric values, as
            // in FingerID=3, and UID placed last with no trailing tab.
            sb.Append("EndTag=" + model.EndTag + "\t");
            sb.Append("FingerID=" + (int)model.FingerID + "\t");
            sb.Append("Pin=" + model.Pin + "\t");
            sb.Append("Resverd=" + model.Resverd + "\t");
            sb.Append("Size=" + model.Size + "\t");
            sb.Append("Template=" + model.Template + "\t");
            sb.Append("Valid=" + (int)model.Valid + "\t");
            sb.Append("UID=" + model.UID);
            int iRet;
            try
            {
                iRet = m_devServer.SetDeviceData(tableName, sb.ToString(), "");
            }
            catch
            {
                iRet = m_errorNo;
            }
            return iRet;
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="list">指纹模板对象集合</param>
        /// <returns></returns>
        public int Add(List<ObjTemplateV10> list)
        {
            int iRet = 0;
            if (list != null && list.Count > 0)
            {
                ObjTemplateV10 model = null;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Uses the same field layout as the single Add, with "\r\n" closing each
                    // record.
                    sb.Append("EndTag=" + model.EndTag + "\t");
                    sb.Append("FingerID=" + (int)model.FingerID + "\t");
                    sb.Append("Pin=" + model.Pin + "\t");
                    sb.Append("Resverd=" + model.Resverd + "\t");
                    sb.Append("Size=" + model.Size + "\t");
                    sb.Append("Template=" + model.Template + "\t");
                    sb.Append("Valid=" + (int)model.Valid + "\t");
                    sb.Append("UID=" + model.UID + "\r\n");
                    // Flushes at i = 1000, 2000 and so on, so the first chunk carries 1001 records
                    // and later ones 1000 each. The call is outside the try, so an exception here
                    // propagates instead of becoming m_errorNo.
                    if (i > 0 && (i % 1000) == 0)
                    {
                        int iErr = m_devServer.SetDeviceData(tableName, sb.ToString(), "");
                        // A negative code ends the batch at once; chunks already sent are not
                        // undone, and positive chunk results are not added to the final return.
                        if (iErr < 0)
                        {
                            return iErr;
                        }
                        sb = new StringBuilder();
                    }
                }
                try
                {
                    // The buffer is empty when the final index was a flush point, as with 2001
                    // items; 0 is then returned. Otherwise only the last call's result comes back.
                    if (string.IsNullOrEmpty(sb.ToString()))
                        iRet = 0;
                    else
                        iRet = m_devServer.SetDeviceData(tableName, sb.ToString(), "");
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                // A null or empty list returns m_errorNo without contacting the device.
                return m_errorNo;
            }
            return iRet;
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        /// <param name="ret">返回值：非负数为成功提取对象个数，负数为失败错误码</param>
        /// <returns></returns>
        public List<ObjTemplateV10> GetList(ref int ret)
        {
            // Empty filter and options are forwarded to the filtered overload, so that overload's
            // FingerID mapping and sorting apply here too.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 获取对象列表（根据过滤条件）
        /// </summary>
        /// <param name="filter">提取对象时，指定参数</param>
        /// <param name="options">根据类参数提取不同的特征数据，如果参数为“all”表示提取所有指纹数据</param>
        /// <param name="ret">返回值：非负数为成功提取对象个数；负数失败错误码</param>
        /// <returns>指纹模板对象集合</returns>
        public List<ObjTemplateV10> GetList(string filter, string options, ref int ret)
        {
            // ret is set by the base helper, and modelList holds untyped objects that need
            // casting.
            List<object> modelList = GetList(filter, options, tableName, ref ret);
            if (modelList != null && modelList.Count > 0)
            {
                List<ObjTemplateV10> objList = new List<ObjTemplateV10>();
                for (int i = 0; i < modelList.Count; i++)
                {
                    ObjTemplateV10 tv10 = modelList[i] as ObjTemplateV10;
                    if (tv10 != null)
                    {
                        // A FingerID above 15 is reduced by 16 and the template is marked
                        // ValidType.POST, so 18 becomes FingerID 2 with Valid POST. Values from 0
                        // to 15 keep the Valid that was read.
                        if ((int)tv10.FingerID > 15)
                        {
                            tv10.FingerID = (FingerType)((int)tv10.FingerID - 16);
                            tv10.Valid = ValidType.POST;
                        }
                        objList.Add(tv10);
                    }
                }
                if (objList != null && objList.Count > 0)
                {
                    // Sorts by Pin, then Valid, then FingerID, which places all templates of one
                    // Pin next to each other; OrderBy is stable, so rows with equal keys keep the
                    // order they were read in.
                    objList = objList.OrderBy(a => a.Pin)
                        .ThenBy(b => b.Valid)
                        .ThenBy(c => c.FingerID).ToList();
                }
                return objList;
            }
            // Returns null when the helper gave null or no rows, and an empty list only when rows
            // existed but none cast.
            return null;
        }

        /// <summary>
        /// 获取自定义类的实例
        /// </summary>
        /// <returns>如：ObjTemplatev10</returns>
        public override object GetModelEvent()
        {
            // BaseServer hook override that returns a new empty ObjTemplateV10 on each call.
            return new ObjTemplateV10();
        }

        /// <summary>
        /// 获取所有记录数
        /// </summary>
        /// <returns></returns>
        public int GetAllCount()
        {
            try
            {
                // Counts every row, because both the filter and the options are empty.
                return m_devServer.GetDeviceDataCount(tableName, "", "");
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 获取判定条件的记录数
        /// </summary>
        /// <param name="filter">提取对象时，指定参数</param>
        /// <param name="options">根据类参数提取不同的特征数据，如果参数为“all”表示提取所有指纹数据</param>
        /// <returns></returns>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                return m_devServer.GetDeviceDataCount(tableName, filter, options);
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 根据主键删除具体指纹信息
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>大于0删除个数，小于0删除失败</returns>
        public int Delete(ObjTemplateV10 model)
        {
            int iRet;
            if (model != null)
            {
                StringBuilder sb = new StringBuilder();
                // The condition names both FingerID, as an int, and Pin, so only that one finger
                // of that Pin is matched.
                sb.Append("FingerID=" + (int)model.FingerID + "\t");
                sb.Append("Pin=" + model.Pin);
                try
                {
                    iRet = m_devServer.DeleteDeviceData(tableName, sb.ToString(), "");
                }
                catch
                {
                    iRet = m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
            return iRet;
        }

        /// <summary>
        /// 批量删除（根据主键）
        /// </summary>
        /// <param name="list">要删的实体集合</param>
        /// <returns>成功删除记录数，小于0则删除失败</returns>
        public int Delete(List<ObjTemplateV10> list)
        {
            int iRet;
            if (list != null && list.Count > 0)
            {
                ObjTemplateV10 model = null;
                StringBuilder sb = new StringBuilder();
                // Records the Pins already added, so a Pin that appears for several fingers goes
                // into the condition once.
                List<string> exitsPrimary = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    if (!string.IsNullOrEmpty(model.Pin) && !exitsPrimary.Contains(model.Pin))
                    {
                        // Only Pin goes into each condition line, so every template of that Pin is
                        // deleted, whatever FingerID the list entries carry.
                        sb.Append("Pin=" + model.Pin + "\r\n");
                        exitsPrimary.Add(model.Pin);
                    }
                }
                // If every Pin is empty, nothing is sent, since Delete() uses an empty condition
                // to clear the whole table.
                if (sb.Length == 0)
                    return 0;
                try
                {
                    iRet = m_devServer.DeleteDeviceData(tableName, sb.ToString(), "");
                }
                catch
                {
                    iRet = m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
            return iRet;
        }

        /// <summary>
        /// 删除所有记录
        /// </summary>
        /// <returns>成功删除记录数，小于0则删除失败</returns>
        public int Delete()
        {
            try
            {
                // An empty condition and empty options clear the whole templatev10 table.
                return m_devServer.DeleteDeviceData(tableName, "", "");

            }
            catch{
                return m_errorNo;
            }
        }
    }
}
