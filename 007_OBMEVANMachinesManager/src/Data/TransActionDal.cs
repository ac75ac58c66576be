/*
 * Accesses the device's "TransAction" event records through m_devServer from BaseServer. Each
 * ObjTransAction is written as seven tab-separated Name=value pairs, with EventType and Verified
 * sent as ints and "\r\n" between records in batches. The list Add sends everything in one call,
 * and reads cast the base GetList results back to ObjTransAction. Deletes match on all seven
 * fields of each record, or clear the table. Exceptions and null or empty lists map to m_errorNo,
 * except in the filtered count, which returns -1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.Model.PullSDK;
using System.Data.SqlClient;

namespace OBMEVAN.MachinesManager.Data
{
    public class TransActionDal : BaseServer, ITransAction
    {
        #region 声明相关变量
        /// <summary>
        /// Code for a caught exception or a null or empty list argument; device codes are returned
        /// as they are.
        /// </summary>
        int m_errorNo = -999;
        /// <summary>
        /// Table name used by every device call in this class.
        /// </summary>
        string tableName = "TransAction";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ia">应用层接口</param>
        public TransActionDal(IApplication ia)
            : base(ia)
        {
            
        }

        /// <summary>
        /// 添加事件记录
        /// </summary>
        /// <param name="model">事件记录实体类</param>
        /// <returns></returns>
        public int Add(ObjTransAction model)
        {
            StringBuilder sb = new StringBuilder();
            // The field order Cardno, DoorID, Pin, EventType, InOutState, Time_second, Verified
            // and its tab separators are repeated in both Add methods and both Delete methods.
            sb.Append("Cardno=" + model.Cardno + "\t");
            sb.Append("DoorID=" + model.DoorID + "\t");
            sb.Append("Pin=" + model.Pin + "\t");
            sb.Append("EventType=" + (int)model.EventType + "\t");
            sb.Append("InOutState=" + model.InOutState + "\t");
            sb.Append("Time_second=" + model.Time_second + "\t");
            // Verified is last and is cast to int, with no trailing tab for a single record.
            sb.Append("Verified=" + (int)model.Verified);
            try
            {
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
        /// <param name="list">事件记录对象集合</param>
        /// <returns></returns>
        public int Add(List<ObjTransAction> list)
        {
            int iRet;
            if (list != null && list.Count > 0)
            {
                ObjTransAction model = null;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Writes one line per record, and the whole list goes out in a single
                    // SetDeviceData call with no chunking.
                    sb.Append("Cardno=" + model.Cardno + "\t");
                    sb.Append("DoorID=" + model.DoorID + "\t");
                    sb.Append("Pin=" + model.Pin + "\t");
                    sb.Append("EventType=" + (int)model.EventType + "\t");
                    sb.Append("InOutState=" + model.InOutState + "\t");
                    sb.Append("Time_second=" + model.Time_second + "\t");
                    sb.Append("Verified=" + (int)model.Verified + "\r\n");
                }
                try
                {
                    // The device's code is returned for the whole batch, and an exception becomes
                    // m_errorNo.
                    iRet = m_devServer.SetDeviceData(tableName, sb.ToString(), "");
                }
                catch {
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
        /// 获取事件记录
        /// </summary>
        /// <param name="ret">返回值：非负数为成功提取对象个数，负数为失败错误码</param>
        /// <returns></returns>
        public List<ObjTransAction> GetList(ref int ret)
        {
            // Empty filter and empty options, so every event record is requested.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 获取对象列表（根据过滤条件）
        /// </summary>
        /// <param name="filter">提取对象时，指定参数</param>
        /// <param name="options">提取选项</param>
        /// <param name="ret">返回值：非负数为成功提取对象个数；负数失败错误码</param>
        /// <returns>事件记录对象集合</returns>
        public List<ObjTransAction> GetList(string filter, string options, ref int ret)
        {
            // The base helper reads tableName and sets ret.
            List<object> modelList = GetList(filter, options, tableName, ref ret);
            if (modelList != null && modelList.Count > 0)
            {
                List<ObjTransAction> objList = new List<ObjTransAction>();
                // Objects that are not ObjTransAction are skipped, so the result can hold fewer
                // items than ret.
                foreach (object obj in modelList)
                {
                    ObjTransAction tranAction = obj as ObjTransAction;
                    if (tranAction != null)
                        objList.Add(tranAction);
                }
                return objList;
            }
            // Returns null when the helper returned null or no rows; an empty list appears only if
            // rows existed but none cast.
            return null;
        }

        /// <summary>
        /// 获取自定义类的实例
        /// </summary>
        /// <returns>如：ObjTransaction</returns>
        public override object GetModelEvent()
        {
            // BaseServer hook override that returns a new empty ObjTransAction on each call.
            return new ObjTransAction();
        }

        /// <summary>
        /// 获取所有记录数
        /// </summary>
        /// <returns></returns>
        public int GetAllCount()
        {
            try
            {
                // Counts every event row, because the filter and options are empty.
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
                return m_devServer.GetDeviceDataCount(tableName, filter, options);
            }
            catch
            {
                // On an exception this overload returns -1 rather than m_errorNo, so callers see a
                // different negative code from the one the unfiltered count gives.
                return -1;
            }
        }

        /// <summary>
        /// 删除具体事件记录
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>大于0删除个数，小于0删除失败</returns>
        public int Delete(ObjTransAction model)
        {
            int iRet;
            if (model != null)
            {
                StringBuilder sb = new StringBuilder();
                // All seven fields form the condition, so the target is a record matching every
                // value, not a single key.
                sb.Append("Cardno=" + model.Cardno + "\t");
                sb.Append("DoorID=" + model.DoorID + "\t");
                sb.Append("Pin=" + model.Pin + "\t");
                sb.Append("EventType=" + (int)model.EventType + "\t");
                sb.Append("InOutState=" + model.InOutState + "\t");
                sb.Append("Time_second=" + model.Time_second + "\t");
                sb.Append("Verified=" + (int)model.Verified);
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
        /// 批量删除
        /// </summary>
        /// <param name="list">要删的实体集合</param>
        /// <returns>成功删除记录数，小于0则删除失败</returns>
        public int Delete(List<ObjTransAction> list)
        {
            int iRet;
            if (list != null && list.Count > 0)
            {
                ObjTransAction model = null;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Records with an empty Pin are skipped. If all are skipped, nothing is sent,
                    // since Delete() uses an empty condition to clear the whole table.
                    if (!string.IsNullOrEmpty(model.Pin))
                    {
                        // Each kept record adds a full seven-field line with the same layout as in
                        // Delete(model).
                        sb.Append("Cardno=" + model.Cardno + "\t");
                        sb.Append("DoorID=" + model.DoorID + "\t");
                        sb.Append("Pin=" + model.Pin + "\t");
                        sb.Append("EventType=" + (int)model.EventType + "\t");
                        sb.Append("InOutState=" + model.InOutState + "\t");
                        sb.Append("Time_second=" + model.Time_second + "\t");
                        sb.Append("Verified=" + (int)model.Verified + "\r\n");
                    }
                }
                if (sb.Length == 0)
                    return 0;
                try
                {
                    // All lines go to the device in one call, and its return is the count or error
                    // for the whole list.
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
                // An empty condition and empty options clear the whole TransAction table.
                return m_devServer.DeleteDeviceData(tableName, "", "");

            }
            catch
            {
                return m_errorNo;
            }
        }
    }
}
