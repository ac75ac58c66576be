using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// Data-access class for first-card-open rules in the "FirstCard" table; errors come back as
    /// m_errorNo.
    /// </summary>
    public class FirstCardDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IFirstCard
    {
        public FirstCardDal(IApplication ia)
            : base(ia)
        {
        }

        private int m_errorNo = -999;
        private string tableName = "FirstCard";

        /// <summary>
        /// One record has no trailing line break; the list version ends each record with a CRLF.
        /// </summary>
        public int Add(ObjFirstCard model)
        {
            StringBuilder cmdtext = new StringBuilder();
            cmdtext.Append("DoorID=" + model.DoorID + "\t");
            cmdtext.Append("Pin=" + model.Pin + "\t");
            cmdtext.Append("TimezoneID=" + model.TimezoneID);
            try
            {
                return this.m_devServer.SetDeviceData(tableName, cmdtext.ToString(), "");
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// Sends rules in batches; null or empty input returns m_errorNo.
        /// </summary>
        public int Add(List<ObjFirstCard> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFirstCard model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    cmdtxtBuilder.Append("DoorID=" + model.DoorID + "\t");
                    cmdtxtBuilder.Append("Pin=" + model.Pin + "\t");
                    cmdtxtBuilder.Append("TimezoneID=" + model.TimezoneID + "\r\n");
                    // The first flush at i = 1000 carries 1001 records (items 0 to 1000); later
                    // flushes carry 1000 each.
                    if (i > 0 && i % 1000 == 0)
                    {
                        // Not inside the try block, so exceptions from intermediate batches reach
                        // the caller.
                        int upCount = this.m_devServer.SetDeviceData(tableName, cmdtxtBuilder.ToString(), "");
                        if (upCount < 0)
                        {
                            // Stops on the first negative result; earlier batches remain written.
                            return upCount;
                        }
                        cmdtxtBuilder = new StringBuilder();
                    }
                }

                int lret = 0;
                try
                {
                    // Returns 0 when nothing is left after the last flush, for example with
                    // exactly 1001 items.
                    if (!string.IsNullOrEmpty(cmdtxtBuilder.ToString()))
                        lret = this.m_devServer.SetDeviceData(tableName, cmdtxtBuilder.ToString(), "");
                    else
                        lret = 0;
                }
                catch
                {
                    lret = m_errorNo;
                }
                return lret;
            }
            return m_errorNo;
        }

        public new List<ObjFirstCard> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        public new List<OBMEVAN.Data.Model.PullSDK.ObjFirstCard> GetList(string filter, string options, ref int ret)
        {
            List<object> lstOri = base.GetList(filter, options, this.tableName, ref ret);
            if (lstOri != null && lstOri.Count > 0)
            {
                List<ObjFirstCard> lstObj = new List<ObjFirstCard>();
                for (int i = 0; i < lstOri.Count; i++)
                {
                    ObjFirstCard objOne = lstOri[i] as ObjFirstCard;
                    if (objOne != null)
                    {
                        lstObj.Add(objOne);
                    }
                }
                return lstObj;
            }
            // Null, not an empty list, when no rows come back.
            return null;
        }

        public override object GetModelEvent()
        {
            return new ObjFirstCard();
        }

        public int GetAllCount()
        {
            try
            {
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

        public int Delete(ObjFirstCard model)
        {
            if (model != null)
            {
                StringBuilder cmdtext = new StringBuilder();
                // One rule is the Pin on one door in one time zone; the list delete goes by Pin.
                cmdtext.Append("DoorID=" + model.DoorID + "\t");
                cmdtext.Append("Pin=" + model.Pin + "\t");
                cmdtext.Append("TimezoneID=" + model.TimezoneID);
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
        /// Pins are de-duplicated; if every Pin is blank nothing is sent and 0 is returned.
        /// </summary>
        public int Delete(List<ObjFirstCard> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFirstCard model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                List<string> lstPin = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    if (!string.IsNullOrEmpty(model.Pin) && !lstPin.Contains(model.Pin))
                    {
                        cmdtxtBuilder.Append("Pin=" + model.Pin + "\r\n");
                        lstPin.Add(model.Pin);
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
                // An empty condition clears the whole table.
                return this.m_devServer.DeleteDeviceData(tableName, "", "");
            }
            catch
            {
                return m_errorNo;
            }
        }

    }
}
