/*
 * Manages the device's "TimeZone" table, in which each ObjTimeZone row carries three time values
 * for each weekday and for Hol1, Hol2 and Hol3, keyed by TimezoneId. The Add methods write those
 * 30 values plus TimezoneId as tab-separated Name=value pairs, close each record with "\r\n", and
 * send them through SetDeviceData on m_devServer from BaseServer. Unlike the 1000-record chunks in
 * MultimCardDal and TemplateV10Dal, the list Add here sends every record in one call. Reads use
 * the base GetList helper and cast back to ObjTimeZone, and deletes match on TimezoneId.
 * Exceptions and null or empty lists yield m_errorNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.Model.PullSDK;
using System.Data.SqlClient;

namespace OBMEVAN.MachinesManager.Data
{
    public class TimeZoneDal : BaseServer, ITimeZone
    {
        #region 声明相关变量
        /// <summary>
        /// Returned when a device call throws or when a list argument is null or empty; device
        /// codes pass through unchanged.
        /// </summary>
        int m_errorNo = -999;
        /// <summary>
        /// Table name passed to every device call here, written with capitals as "TimeZone".
        /// </summary>
        string tableName = "TimeZone";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ia">应用层接口</param>
        public TimeZoneDal(IApplication ia)
            : base(ia)
        {
            
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model">时间段实体类</param>
        /// <returns></returns>
        public int Add(ObjTimeZone model)
        {
            StringBuilder sb = new StringBuilder();
            // The pairs follow the day names in alphabetical order (Fri, Hol1 to Hol3, Mon, Sat,
            // Sun, Thu, Tue, Wed), with slots 1 to 3 for each, and every value is written through
            // its default string conversion.
            sb.Append("FriTime1=" + model.FriTime1 + "\t");
            sb.Append("FriTime2=" + model.FriTime2 + "\t");
            sb.Append("FriTime3=" + model.FriTime3 + "\t");
            // Hol1, Hol2 and Hol3 each get three slots in the same way a weekday does, so the
            // record carries 30 time values in all.
            sb.Append("Hol1Time1=" + model.Hol1Time1 + "\t");
            sb.Append("Hol1Time2=" + model.Hol1Time2 + "\t");
            sb.Append("Hol1Time3=" + model.Hol1Time3 + "\t");
            sb.Append("Hol2Time1=" + model.Hol2Time1 + "\t");
            sb.Append("Hol2Time2=" + model.Hol2Time2 + "\t");
            sb.Append("Hol2Time3=" + model.Hol2Time3 + "\t");
            sb.Append("Hol3Time1=" + model.Hol3Time1 + "\t");
            sb.Append("Hol3Time2=" + model.Hol3Time2 + "\t");
            sb.Append("Hol3Time3=" + model.Hol3Time3 + "\t");
            sb.Append("MonTime1=" + model.MonTime1 + "\t");
            sb.Append("MonTime2=" + model.MonTime2 + "\t");
            sb.Append("MonTime3=" + model.MonTime3 + "\t");
            sb.Append("SatTime1=" + model.SatTime1 + "\t");
            sb.Append("SatTime2=" + model.SatTime2 + "\t");
            sb.Append("SatTime3=" + model.SatTime3 + "\t");
            sb.Append("SunTime1=" + model.SunTime1 + "\t");
            sb.Append("SunTime2=" + model.SunTime2 + "\t");
            sb.Append("SunTime3=" + model.SunTime3 + "\t");
            sb.Append("ThuTime1=" + model.ThuTime1 + "\t");
            sb.Append("ThuTime2=" + model.ThuTime2 + "\t");
            sb.Append("ThuTime3=" + model.ThuTime3 + "\t");
            sb.Append("TueTime1=" + model.TueTime1 + "\t");
            sb.Append("TueTime2=" + model.TueTime2 + "\t");
            sb.Append("TueTime3=" + model.TueTime3 + "\t");
            sb.Append("WedTime1=" + model.WedTime1 + "\t");
            sb.Append("WedTime2=" + model.WedTime2 + "\t");
            sb.Append("WedTime3=" + model.WedTime3 + "\t");
            // TimezoneId goes last, and this single record also ends with "\r\n", giving it the
            // same layout as one line of the batch text.
            sb.Append("TimezoneId=" + model.TimezoneId + "\r\n");
            try
            {
                // The device's return code is passed back unchanged, and only an exception is
                // mapped to m_errorNo.
                return m_devServer.SetDeviceData(tableName, sb.ToString(), "");
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="list">时间段对象集合</param>
        /// <returns></returns>
        public int Add(List<ObjTimeZone> list)
        {
            int iRet;
            if (list != null && list.Count > 0)
            {
                ObjTimeZone model = null;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Writes the same 31 pairs in the same order as the single Add, so each line
                    // of the batch text matches what Add(model) sends.
                    sb.Append("FriTime1=" + model.FriTime1 + "\t");
                    sb.Append("FriTime2=" + model.FriTime2 + "\t");
                    sb.Append("FriTime3=" + model.FriTime3 + "\t");
                    sb.Append("Hol1Time1=" + model.Hol1Time1 + "\t");
                    sb.Append("Hol1Time2=" + model.Hol1Time2 + "\t");
                    sb.Append("Hol1Time3=" + model.Hol1Time3 + "\t");
                    sb.Append("Hol2Time1=" + model.Hol2Time1 + "\t");
                    sb.Append("Hol2Time2=" + model.Hol2Time2 + "\t");
                    sb.Append("Hol2Time3=" + model.Hol2Time3 + "\t");
                    sb.Append("Hol3Time1=" + model.Hol3Time1 + "\t");
                    sb.Append("Hol3Time2=" + model.Hol3Time2 + "\t");
                    sb.Append("Hol3Time3=" + model.Hol3Time3 + "\t");
                    sb.Append("MonTime1=" + model.MonTime1 + "\t");
                    sb.Append("MonTime2=" + model.MonTime2 + "\t");
                    sb.Append("MonTime3=" + model.MonTime3 + "\t");
                    sb.Append("SatTime1=" + model.SatTime1 + "\t");
                    sb.Append("SatTime2=" + model.SatTime2 + "\t");
                    sb.Append("SatTime3=" + model.SatTime3 + "\t");
                    sb.Append("SunTime1=" + model.SunTime1 + "\t");
                    sb.Append("SunTime2=" + model.SunTime2 + "\t");
                    sb.Append("SunTime3=" + model.SunTime3 + "\t");
                    sb.Append("ThuTime1=" + model.ThuTime1 + "\t");
                    sb.Append("ThuTime2=" + model.ThuTime2 + "\t");
                    sb.Append("ThuTime3=" + model.ThuTime3 + "\t");
                    sb.Append("TueTime1=" + model.TueTime1 + "\t");
                    sb.Append("TueTime2=" + model.TueTime2 + "\t");
                    sb.Append("TueTime3=" + model.TueTime3 + "\t");
                    sb.Append("WedTime1=" + model.WedTime1 + "\t");
                    sb.Append("WedTime2=" + model.WedTime2 + "\t");
                    sb.Append("WedTime3=" + model.WedTime3 + "\t");
                    // Every record ends with "\r\n", and the buffer has no size cap, so it grows
                    // with the whole list.
                    sb.Append("TimezoneId=" + model.TimezoneId + "\r\n");
                }
                try
                {
                    // All records go out in a single device call, so its return code stands for
                    // the whole batch, and an exception from it becomes m_errorNo.
                    iRet = m_devServer.SetDeviceData(tableName, sb.ToString(), "");
                }
                catch
                {
                    iRet = m_errorNo;
                }
            }
            else
            {
                // A null or empty list counts as a failure and returns m_errorNo.
                return m_errorNo;
            }
            return iRet;
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        /// <param name="ret">返回值：非负数为成功提取对象个数，负数为失败错误码</param>
        /// <returns></returns>
        public List<ObjTimeZone> GetList(ref int ret)
        {
            // Delegates with an empty filter and empty options, so the whole table is read.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 获取对象列表（根据过滤条件）
        /// </summary>
        /// <param name="filter">提取对象时，指定参数</param>
        /// <param name="options">提取选项</param>
        /// <param name="ret">返回值：非负数为成功提取对象个数；负数失败错误码</param>
        /// <returns>时间段对象集合</returns>
        public List<ObjTimeZone> GetList(string filter, string options, ref int ret)
        {
            // The base helper reads "TimeZone", sets ret and returns untyped objects.
            List<object> modelList = GetList(filter, options, tableName, ref ret);
            if (modelList != null && modelList.Count > 0)
            {
                List<ObjTimeZone> objList = new List<ObjTimeZone>();
                for (int i = 0; i < modelList.Count; i++)
                {
                    // Entries that are not ObjTimeZone are skipped rather than causing an error.
                    ObjTimeZone tz = modelList[i] as ObjTimeZone;
                    if (tz != null)
                        objList.Add(tz);
                }
                return objList;
            }
            // Returns null when nothing was read; ret shows whether that came from a failure or an
            // empty table.
            return null;
        }

        /// <summary>
        /// 获取自定义类的实例
        /// </summary>
        /// <returns>如：ObjTimeZone</returns>
        public override object GetModelEvent()
        {
            // BaseServer hook override that returns a new empty ObjTimeZone on each call.
            return new ObjTimeZone();
        }

        /// <summary>
        /// 获取所有记录数
        /// </summary>
        /// <returns></returns>
        public int GetAllCount()
        {
            try
            {
                // Counts all rows, because both the filter and the options are empty.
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
        /// <param name="options">提取选项</param>
        /// <returns></returns>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                // Passes the filter and options to the device without changing them.
                return m_devServer.GetDeviceDataCount(tableName, filter, options);
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 根据主键删除时间段
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>大于0删除个数，小于0删除失败</returns>
        public int Delete(ObjTimeZone model)
        {
            int iRet;
            if (model != null)
            {
                StringBuilder sb = new StringBuilder();
                // Deletes by TimezoneId only, so the time slots are not part of the condition.
                sb.Append("TimezoneId=" + model.TimezoneId);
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
        public int Delete(List<ObjTimeZone> list)
        {
            int iRet;
            if (list != null && list.Count > 0)
            {
                ObjTimeZone model = null;
                // Collects one "\r\n"-terminated TimezoneId line per usable entry, so the device
                // receives every key in a single call.
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Entries with an empty TimezoneId are skipped. If all are skipped, nothing
                    // is sent to the device and 0 is returned.
                    if (!string.IsNullOrEmpty(model.TimezoneId))
                        sb.Append("TimezoneId=" + model.TimezoneId + "\r\n");
                }
                if (sb.Length == 0)
                    return 0;
                try
                {
                    // A single device call removes every listed TimezoneId, and its return code is
                    // the result for the whole list.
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
                // An empty condition and empty options delete every time zone row.
                return m_devServer.DeleteDeviceData(tableName, "", "");

            }
            catch
            {
                return m_errorNo;
            }
        }
    }
}
