/*
 * Stores, reads, counts and deletes rows of the device table named "Holiday", each an ObjHoliday
 * with a Holiday value, a type and a loop setting. Records are tab-separated Name=value text
 * handed to the device server inherited from BaseServer; a batch add sends every record in one
 * request, with no chunking. Reads use the base GetList and keep only ObjHoliday items. Deletes
 * match on the Holiday value, and exceptions from device calls come back as m_errorNo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.MachinesManager.Data
{
    public class HolidayDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IHoliday
    {
        public HolidayDal(IApplication ia)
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
        private string tableName = "Holiday";

        public int Add(ObjHoliday model)
        {
            StringBuilder cmdtext = new StringBuilder();
            cmdtext.Append("Holiday=" + model.Holiday + "\t");
            // The (int) casts put the numeric value of HolidayType and Loop into the text rather
            // than a name.
            cmdtext.Append("HolidayType=" + (int)model.HolidayType + "\t");
            cmdtext.Append("Loop=" + (int)model.Loop + "");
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
        /// All records are joined with "\r\n" and sent as one request, however long the list is.
        /// </summary>
        public int Add(List<ObjHoliday> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjHoliday model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    cmdtxtBuilder.Append("Holiday=" + model.Holiday + "\t");
                    cmdtxtBuilder.Append("HolidayType=" + (int)model.HolidayType + "\t");
                    cmdtxtBuilder.Append("Loop=" + (int)model.Loop + "\r\n");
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

        public new List<ObjHoliday> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        public new List<ObjHoliday> GetList(string filter, string options, ref int ret)
        {
            // ret is filled by the base call; a null or empty base result makes this method return
            // null.
            List<object> lstOri = base.GetList(filter, options, this.tableName, ref ret);
            if (lstOri != null && lstOri.Count > 0)
            {
                List<ObjHoliday> lstObj = new List<ObjHoliday>();
                for (int i = 0; i < lstOri.Count; i++)
                {
                    // Items of any other type are dropped, so an empty list can be returned.
                    ObjHoliday objOne = lstOri[i] as ObjHoliday;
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
            // Supplies a new, empty ObjHoliday through the override of BaseServer's GetModelEvent.
            return new ObjHoliday();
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

        public int Delete(ObjHoliday model)
        {
            if (model != null)
            {
                StringBuilder cmdtext = new StringBuilder();
                // Only the Holiday value forms the condition; HolidayType and Loop are not used.
                cmdtext.Append("Holiday=" + model.Holiday);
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
        /// Blank values are skipped but duplicates are not removed; if all are blank nothing is
        /// sent and 0 is returned.
        /// </summary>
        public int Delete(List<ObjHoliday> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjHoliday model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    if (!string.IsNullOrEmpty(model.Holiday))
                    {
                        cmdtxtBuilder.Append("Holiday=" + model.Holiday + "\r\n");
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
