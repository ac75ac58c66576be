/*
 * Reads, writes, counts and deletes rows of the device's "multimcard" table through m_devServer,
 * which comes from BaseServer. Each write or delete builds a text condition of Name=value pairs.
 * Pairs are separated by tabs within a record, and "\r\n" ends each record when several are sent;
 * the text goes to the device call together with tableName. Reads go through the base GetList
 * helper, whose untyped objects are cast back to ObjMultimCard. A caught exception or a null or
 * empty list argument becomes m_errorNo, while negative codes from the device are passed through
 * unchanged.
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
    public class MultimCardDal : BaseServer,IMultimCard
    {
        #region 声明相关变量
        /// <summary>
        /// Returned when a device call throws or when a list argument is null or empty, so callers
        /// see this value as well as the device's own negative codes.
        /// </summary>
        int m_errorNo = -999;
        /// <summary>
        /// Device table name passed as the first argument to every SetDeviceData,
        /// GetDeviceDataCount and DeleteDeviceData call in this class.
        /// </summary>
        string tableName = "multimcard";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ia">应用层接口</param>
        public MultimCardDal(IApplication ia)
            : base(ia)
        {
            
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns></returns>
        public int Add(ObjMultimCard model)
        {
            // Builds one record in which DoorId and Index are always sent, while each GroupN pair
            // is left out when its value is null or empty, so DoorId=1, Group1=3, Index=5 becomes
            // three tab-separated pairs.
            StringBuilder sb = new StringBuilder();
            sb.Append("DoorId=" + model.DoorId + "\t");
            if (!string.IsNullOrEmpty(model.Group1))
                sb.Append("Group1=" + model.Group1 + "\t");
            if (!string.IsNullOrEmpty(model.Group2))
                sb.Append("Group2=" + model.Group2 + "\t");
            if (!string.IsNullOrEmpty(model.Group3))
                sb.Append("Group3=" + model.Group3 + "\t");
            if (!string.IsNullOrEmpty(model.Group4))
                sb.Append("Group4=" + model.Group4 + "\t");
            if (!string.IsNullOrEmpty(model.Group5))
                sb.Append("Group5=" + model.Group5 + "\t");
            // Index is the last field, with no trailing tab and no "\r\n", because only one record
            // is sent.
            sb.Append("Index=" + model.Index);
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
        /// <param name="list">对象集合</param>
        /// <returns></returns>
        public int Add(List<ObjMultimCard> list)
        {
            int iRet = 0;
            if (list != null && list.Count > 0)
            {
                ObjMultimCard model = null;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Unlike the single-record Add, every GroupN pair is written here even when it
                    // is empty, so an empty group is sent as "GroupN=".
                    sb.Append("DoorId=" + model.DoorId + "\t");
                    sb.Append("Group1=" + model.Group1 + "\t");
                    sb.Append("Group2=" + model.Group2 + "\t");
                    sb.Append("Group3=" + model.Group3 + "\t");
                    sb.Append("Group4=" + model.Group4 + "\t");
                    sb.Append("Group5=" + model.Group5 + "\t");
                    sb.Append("Index=" + model.Index + "\r\n");
                    // Flushes whenever i reaches a nonzero multiple of 1000, so the first chunk
                    // holds records 0 to 1000 (1001 records) and later chunks hold 1000 each; 2500
                    // items go out as 1001, 1000 and 499 records. This call sits outside the try,
                    // so an exception from it is not turned into m_errorNo.
                    if (i > 0 && (i % 1000) == 0)
                    {
                        int iErr = m_devServer.SetDeviceData(tableName, sb.ToString(), "");
                        // A negative code stops the loop and is returned, and the chunks sent
                        // before it stay written; a non-negative result from a chunk is not kept.
                        if (iErr < 0)
                        {
                            return iErr;
                        }
                        // Starts a fresh buffer so the next chunk does not resend records that
                        // were already delivered.
                        sb = new StringBuilder();
                    }
                }
                try
                {
                    // The buffer is empty only when the last index was itself a flush point, as
                    // with exactly 1001 items; then 0 is returned. Otherwise only this final
                    // call's result is returned.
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
                // A null or empty list is reported as an error rather than treated as a no-op.
                return m_errorNo;
            }
            return iRet;
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        /// <param name="ret">返回值：非负数为成功提取对象个数，负数为失败错误码</param>
        /// <returns></returns>
        public List<ObjMultimCard> GetList(ref int ret)
        {
            // Empty filter and options are passed through, so the base helper reads the table
            // without a condition.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 获取对象列表（根据过滤条件）
        /// </summary>
        /// <param name="filter">提取对象时，指定参数</param>
        /// <param name="options">提取选项</param>
        /// <param name="ret">返回值：非负数为成功提取对象个数；负数失败错误码</param>
        /// <returns>对象集合</returns>
        public List<ObjMultimCard> GetList(string filter, string options, ref int ret)
        {
            // The base helper reads tableName, sets ret and returns untyped objects.
            List<object> modelList = GetList(filter, options, tableName, ref ret);
            if (modelList != null && modelList.Count > 0)
            {
                List<ObjMultimCard> objList = new List<ObjMultimCard>();
                for (int i = 0; i < modelList.Count; i++)
                {
                    // Items that are not ObjMultimCard are dropped, so the list can be shorter
                    // than ret.
                    ObjMultimCard mc = modelList[i] as ObjMultimCard;
                    if (mc != null)
                        objList.Add(mc);
                }
                return objList;
            }
            // Returns null, not an empty list, when the helper gave null or no rows; ret separates
            // a failure from an empty table.
            return null;
        }

        /// <summary>
        /// 获取自定义类的实例
        /// </summary>
        /// <returns>如：ObjMultimcard</returns>
        public override object GetModelEvent()
        {
            // Override of the BaseServer hook that returns a new empty ObjMultimCard on each call.
            return new ObjMultimCard();
        }

        /// <summary>
        /// 获取所有记录数
        /// </summary>
        /// <returns></returns>
        public int GetAllCount()
        {
            try
            {
                // An empty filter and empty options count every row.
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
                return m_errorNo;
            }
        }

        /// <summary>
        /// 根据主键删除记录
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>大于0删除个数，小于0删除失败</returns>
        public int Delete(ObjMultimCard model)
        {
            int iRet;
            if (model != null)
            {
                StringBuilder sb = new StringBuilder();
                // The delete condition uses only Index, so DoorId and the group values play no
                // part in matching.
                sb.Append("Index=" + model.Index);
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
        public int Delete(List<ObjMultimCard> list)
        {
            int iRet;
            if (list != null && list.Count > 0)
            {
                ObjMultimCard model = null;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Entries with an empty Index are skipped. If every entry is skipped, nothing
                    // is sent, since Delete() uses an empty condition to clear the whole table.
                    if (!string.IsNullOrEmpty(model.Index))
                        sb.Append("Index=" + model.Index + "\r\n");
                }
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
                // An empty condition and empty options make the device delete every row of the
                // table.
                return m_devServer.DeleteDeviceData(tableName, "", "");

            }
            catch
            {
                return m_errorNo;
            }
        }
    }
}
