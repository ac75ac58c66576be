/*
 * Moves rows of the device table named "InOutFun" between ObjInOutFun objects and the device
 * server inherited from BaseServer. Each row has seven fields written as tab-separated Name=value
 * text; a batch add sends every record in one request joined by "\r\n". Reads use the base GetList
 * and keep only ObjInOutFun items. Deletes match on Index alone, and exceptions from device calls
 * are turned into m_errorNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.MachinesManager.Data
{
    public class InOutFunDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IInOutFun
    {
        public InOutFunDal(IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// Result returned when a device call throws, and when Add or Delete get a null model or a
        /// null or empty list.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name passed as the first argument of every device call in this class.
        /// </summary>
        private string tableName = "InOutFun";

        public int Add(ObjInOutFun model)
        {
            StringBuilder cmdtext = new StringBuilder();
            // EventType, InAddr, OutAddr and OutType are cast to int so their numeric value is
            // written; Index, OutTime and Reserved go in as their string form.
            cmdtext.Append("EventType=" + (int)model.EventType + "\t");
            cmdtext.Append("InAddr=" + (int)model.InAddr + "\t");
            cmdtext.Append("Index=" + model.Index + "\t");
            cmdtext.Append("OutAddr=" + (int)model.OutAddr + "\t");
            cmdtext.Append("OutTime=" + model.OutTime + "\t");
            cmdtext.Append("OutType=" + (int)model.OutType + "\t");
            // Reserved closes the single record with no separator after it.
            cmdtext.Append("Reserved=" + model.Reserved + "");
            int lret = 0;
            try
            {
                lret = this.m_devServer.SetDeviceData(tableName, cmdtext.ToString(), "");
            }
            catch
            {
                lret = m_errorNo;
            }
            return lret;
        }

        /// <summary>
        /// All records go out in one request with no chunking; only that call's result is returned.
        /// </summary>
        public int Add(List<ObjInOutFun> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjInOutFun model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    cmdtxtBuilder.Append("EventType=" + (int)model.EventType + "\t");
                    cmdtxtBuilder.Append("InAddr=" + (int)model.InAddr + "\t");
                    cmdtxtBuilder.Append("Index=" + model.Index + "\t");
                    cmdtxtBuilder.Append("OutAddr=" + (int)model.OutAddr + "\t");
                    cmdtxtBuilder.Append("OutTime=" + model.OutTime + "\t");
                    cmdtxtBuilder.Append("OutType=" + (int)model.OutType + "\t");
                    cmdtxtBuilder.Append("Reserved=" + model.Reserved + "\r\n");
                }
                int lret = 0;
                try
                {
                    // Every item appends a record, so a non-empty list always gives a non-empty
                    // request.
                    lret = this.m_devServer.SetDeviceData(tableName, cmdtxtBuilder.ToString(), "");
                }
                catch
                {
                    lret = m_errorNo;
                }
                return lret;
            }
            // A null or empty list returns m_errorNo without a device call.
            return m_errorNo;
        }

        public new List<ObjInOutFun> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        public new List<ObjInOutFun> GetList(string filter, string options, ref int ret)
        {
            // ret is filled by the base call; a null or empty base result makes this method return
            // null.
            List<object> lstOri = base.GetList(filter, options, this.tableName, ref ret);
            if (lstOri != null && lstOri.Count > 0)
            {
                List<ObjInOutFun> lstObj = new List<ObjInOutFun>();
                for (int i = 0; i < lstOri.Count; i++)
                {
                    // Items of any other type are dropped, so an empty list can be returned.
                    ObjInOutFun objOne = lstOri[i] as ObjInOutFun;
                    if (objOne != null)
                    {
                        lstObj.Add(objOne);
                    }
                }
                return lstObj;
            }
            return null;
        }

        public override object GetModelEvent()
        {
            // Supplies a new, empty ObjInOutFun through the override of BaseServer's
            // GetModelEvent.
            return new ObjInOutFun();
        }

        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count every row of the table.
                return this.m_devServer.GetDeviceDataCount(tableName, "", "");
            }
            catch
            {
                return m_errorNo;
            }
        }

        public int GetAllCount(string filter, string options)
        {
            try
            {
                return this.m_devServer.GetDeviceDataCount(tableName, filter, options);
            }
            catch
            {
                return m_errorNo;
            }
        }

        public int Delete(ObjInOutFun model)
        {
            if (model != null)
            {
                StringBuilder cmdtext = new StringBuilder();
                // Only Index forms the condition; the address, type and time fields of the model
                // are not used.
                cmdtext.Append("Index=" + model.Index);
                int lret = 0;
                try
                {
                    lret = this.m_devServer.DeleteDeviceData(tableName, cmdtext.ToString(), "");
                }
                catch
                {
                    lret = m_errorNo;
                }
                return lret;
            }
            return m_errorNo;
        }

        /// <summary>
        /// Blank indexes are skipped and duplicates kept; an all-blank list sends no request and
        /// returns 0.
        /// </summary>
        public int Delete(List<ObjInOutFun> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjInOutFun model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Index is checked as a string, so only null or "" counts as blank.
                    if (!string.IsNullOrEmpty(model.Index))
                    {
                        cmdtxtBuilder.Append("Index=" + model.Index + "\r\n");
                    }
                }
                if (cmdtxtBuilder.Length == 0)
                    return 0;
                int lret = 0;
                try
                {
                    lret = this.m_devServer.DeleteDeviceData(tableName, cmdtxtBuilder.ToString(), "");
                }
                catch
                {
                    lret = m_errorNo;
                }
                return lret;
            }
            return m_errorNo;
        }

        public int Delete()
        {
            try
            {
                // Empty condition and options, so no row is singled out by a field.
                return this.m_devServer.DeleteDeviceData(tableName, "", "");
            }
            catch
            {
                return m_errorNo;
            }
        }

    }
}
