/*
 * Reads and writes rows of the device table named "fvtemplate" by turning ObjFVTemplate objects
 * into text records and handing them to the device server inherited from BaseServer. Each record
 * is a run of Name=value fields split by tabs; batch adds join records with "\r\n" and send them
 * in chunks of about a thousand. Reads go through the base GetList with this table name, keep only
 * the ObjFVTemplate items and sort them. Most device calls are wrapped so a thrown exception comes
 * back as m_errorNo, so callers need to check for that value as well as for negative device
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.MachinesManager.Data
{
    public class FVTemplateDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IFVTemplate
    {
        public FVTemplateDal(IApplication ia) : base(ia)
        {
        }

        /// <summary>
        /// Result returned when a wrapped device call throws, and when Add or Delete get a null
        /// model or a null or empty list.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name passed as the first argument of every device call in this class.
        /// </summary>
        private string tableName = "fvtemplate";

        public int Add(ObjFVTemplate model)
        {
            StringBuilder cmdtext = new StringBuilder();
            // For devices whose DevInfo.device_type is 102 the Fv_ID_Index field is left out; for
            // all others it is written first in the record.
            if (this.m_devServer.DevInfo.device_type != 102)
            {
                cmdtext.Append("Fv_ID_Index=" + model.Fv_ID_Index + "\t");
            }
            cmdtext.Append("Size=" + model.Size + "\t");
            cmdtext.Append("PIN2=" + model.Pin2 + "\t");
            cmdtext.Append("FingerID=" + model.FingerID + "\t");
            cmdtext.Append("Duress=" + model.Duress + "\t");
            cmdtext.Append("UserCode=" + model.UserCode + "\t");
            // The single record ends with a space, where Add(List) ends each record with "\r\n".
            cmdtext.Append("Fv=" + model.Fv + " ");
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
        /// Sends the records in chunks and returns only the result of the last device call; results
        /// of earlier chunks are kept only long enough to check that they are not negative.
        /// </summary>
        public int Add(List<ObjFVTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFVTemplate model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    if (this.m_devServer.DevInfo.device_type != 102)
                    {
                        cmdtxtBuilder.Append("Fv_ID_Index=" + model.Fv_ID_Index + "\t");
                    }
                    cmdtxtBuilder.Append("Size=" + model.Size + "\t");
                    cmdtxtBuilder.Append("PIN2=" + model.Pin2 + "\t");
                    cmdtxtBuilder.Append("FingerID=" + model.FingerID + "\t");
                    cmdtxtBuilder.Append("Duress=" + model.Duress + "\t");
                    cmdtxtBuilder.Append("UserCode=" + model.UserCode + "\t");
                    cmdtxtBuilder.Append("Fv=" + model.Fv + "\r\n");
                    // The check runs after the record is appended and skips i = 0, so the first
                    // chunk holds indexes 0 to 1000 (1001 records) and later chunks 1000 each;
                    // 2500 items go out as 1001, 1000 and 499 records.
                    if (i > 0 && i % 1000 == 0)
                    {
                        int upCount = this.m_devServer.SetDeviceData(tableName, cmdtxtBuilder.ToString(), "");
                        if (upCount < 0)
                        {
                            // A negative result from a chunk stops the loop and is returned at
                            // once; chunks already sent stay on the device.
                            return upCount;
                        }
                        // A fresh builder makes the next chunk start empty, so no record is sent
                        // twice.
                        cmdtxtBuilder = new StringBuilder();
                    }
                }
                int lret = 0;
                try
                {
                    // When the last record closed a chunk, as with exactly 1001 items, the builder
                    // is empty and 0 is returned even though records were sent.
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
            // A null or empty list returns m_errorNo without contacting the device.
            return m_errorNo;
        }

        public new List<ObjFVTemplate> GetList(ref int ret)
        {
            // Empty filter and options ask for every row of the table.
            return GetList("", "", ref ret);
        }

        public new List<ObjFVTemplate> GetList(string filter, string options, ref int ret)
        {
            // ret is filled by the base call; a null or empty result there makes this method
            // return null.
            List<object> lstOri = base.GetList(filter, options, this.tableName, ref ret);
            if (lstOri != null && lstOri.Count > 0)
            {
                List<ObjFVTemplate> lstObj = new List<ObjFVTemplate>();
                for (int i = 0; i < lstOri.Count; i++)
                {
                    // The "as" cast drops items of any other type, so an empty list can be
                    // returned when the base list was not empty.
                    ObjFVTemplate objOne = lstOri[i] as ObjFVTemplate;
                    if (objOne != null)
                    {
                        lstObj.Add(objOne);
                    }
                }

                if (lstObj != null && lstObj.Count > 0)
                {
                    // Rows are ordered by Pin2, then Fv, FingerID and Fv_ID_Index, using each
                    // type's default comparer; the ordering is stable, so fully equal keys keep
                    // their device order.
                    lstObj = lstObj.OrderBy(a => a.Pin2)
                         .ThenBy(b => b.Fv)
                         .ThenBy(c => c.FingerID)
                         .ThenBy(d => d.Fv_ID_Index).ToList();
                }
                return lstObj;
            }
            return null;
        }

        public override object GetModelEvent()
        {
            // Supplies a new, empty ObjFVTemplate through the override of BaseServer's
            // GetModelEvent.
            return new ObjFVTemplate();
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

        public int Delete(ObjFVTemplate model)
        {
            if (model != null)
            {
                StringBuilder cmdtext = new StringBuilder();
                // The condition holds both FingerID and PIN2, split by a tab, so only rows that
                // match both are targeted.
                cmdtext.Append("FingerID=" + model.FingerID + "\t");
                cmdtext.Append("PIN2=" + model.Pin2);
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

        public int Delete(List<ObjFVTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFVTemplate model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                List<string> lstPin2 = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // The list form matches on PIN2 alone, unlike Delete(model) which also narrows
                    // by FingerID; List.Contains uses case-sensitive string equality, so "a1" and
                    // "A1" are both sent.
                    if (!string.IsNullOrEmpty(model.Pin2) && !lstPin2.Contains(model.Pin2))
                    {
                        cmdtxtBuilder.Append("PIN2=" + model.Pin2 + "\r\n");
                        lstPin2.Add(model.Pin2);
                    }
                }
                // If every PIN2 is blank the request would be empty, the same filter Delete() uses
                // to clear the table, so nothing is sent.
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
