/*
 * Maps ObjFaceTemp objects to and from the device table named "ssrface7" through the device server
 * inherited from BaseServer. Adds build tab-separated Name=value records of eight fields, and
 * batch adds join them with "\r\n" and send them in chunks of about five hundred. Deletes match on
 * Pin only. Reads run through the base GetList and keep only ObjFaceTemp items, in the order the
 * base call returns them. Exceptions from the wrapped device calls are turned into m_errorNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// No access modifier is given, so the class is internal and visible only inside its own
    /// assembly.
    /// </summary>
    class FaceTempDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IFaceTemp
    {
        public FaceTempDal(IApplication ia) : base(ia)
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
        private string tableName = "ssrface7";

        public int Add(ObjFaceTemp model)
        {
            StringBuilder cmdtext = new StringBuilder();
            // Fields are written in a fixed order with Face last; each value goes in as its string
            // form.
            cmdtext.Append("Size=" + model.Size + "\t");
            cmdtext.Append("FaceID=" + model.FaceID + "\t");
            cmdtext.Append("Valid=" + model.Valid + "\t");
            cmdtext.Append("Reserved=" + model.Reserved + "\t");
            cmdtext.Append("ActiveTime=" + model.ActiveTime + "\t");
            cmdtext.Append("VfCount=" + model.VfCount + "\t");
            cmdtext.Append("Pin=" + model.Pin + "\t");
            // The single record ends with a space, where Add(List) ends each record with "\r\n".
            cmdtext.Append("Face=" + model.Face + " ");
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
        /// of earlier chunks are only checked for being negative.
        /// </summary>
        public int Add(List<ObjFaceTemp> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFaceTemp model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    cmdtxtBuilder.Append("Size=" + model.Size + "\t");
                    cmdtxtBuilder.Append("FaceID=" + model.FaceID + "\t");
                    cmdtxtBuilder.Append("Valid=" + model.Valid + "\t");
                    cmdtxtBuilder.Append("Reserved=" + model.Reserved + "\t");
                    cmdtxtBuilder.Append("ActiveTime=" + model.ActiveTime + "\t");
                    cmdtxtBuilder.Append("VfCount=" + model.VfCount + "\t");
                    cmdtxtBuilder.Append("Pin=" + model.Pin + "\t");
                    cmdtxtBuilder.Append("Face=" + model.Face + "\r\n");
                    // Skipping i = 0 and checking after the append makes the first chunk indexes 0
                    // to 500 (501 records) and later chunks 500 each; 1200 items go out as 501,
                    // 500 and 199 records.
                    if (i > 0 && i % 500 == 0)
                    {
                        int upCount = this.m_devServer.SetDeviceData(tableName, cmdtxtBuilder.ToString(), "");
                        if (upCount < 0)
                        {
                            // A negative chunk result is returned at once, and the chunks sent
                            // before it stay on the device.
                            return upCount;
                        }
                        cmdtxtBuilder = new StringBuilder();
                    }
                }

                int lret = 0;
                try
                {
                    // With exactly 501 items the last record closed a chunk, the builder is empty,
                    // and 0 is returned although 501 records were sent.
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
            // A null or empty list returns m_errorNo without a device call.
            return m_errorNo;
        }

        public new List<ObjFaceTemp> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        public new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> GetList(string filter, string options, ref int ret)
        {
            // ret is filled by the base call; a null or empty base result makes this method return
            // null.
            List<object> lstOri = base.GetList(filter, options, this.tableName, ref ret);
            if (lstOri != null && lstOri.Count > 0)
            {
                List<ObjFaceTemp> lstObj = new List<ObjFaceTemp>();
                for (int i = 0; i < lstOri.Count; i++)
                {
                    // Items of any other type are dropped, so the result can be an empty list
                    // rather than null.
                    ObjFaceTemp objOne = lstOri[i] as ObjFaceTemp;
                    if (objOne != null)
                    {
                        lstObj.Add(objOne);
                    }
                }
                // No sorting is applied; rows keep the order the base call gives.
                return lstObj;
            }
            return null;
        }

        public override object GetModelEvent()
        {
            // Supplies a new, empty ObjFaceTemp through the override of BaseServer's
            // GetModelEvent.
            return new ObjFaceTemp();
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

        public int Delete(ObjFaceTemp model)
        {
            if (model != null)
            {
                StringBuilder cmdtext = new StringBuilder();
                // The condition holds only Pin, so FaceID and the other fields play no part in
                // which rows match.
                cmdtext.Append("Pin=" + model.Pin);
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
        /// Blank and repeated Pins are skipped; if all are blank nothing is sent to the device and
        /// 0 is returned.
        /// </summary>
        public int Delete(List<ObjFaceTemp> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFaceTemp model = null;
                StringBuilder cmdtxtBuilder = new StringBuilder();
                List<string> lstPin = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // List.Contains uses case-sensitive string equality, so Pins differing only in
                    // case are each sent.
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
