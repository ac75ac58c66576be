/*
 * Reads and writes the device's User table through the m_devServer from BaseServer, shaping each
 * record by the connected device's type. Add and Delete build Key=value fields separated by tabs,
 * one record per CRLF-ended line, and send them in one call or in batches. GetList reads through
 * the base GetList with this table name, keeps ObjUser rows and sorts them. Name is left out for
 * four device types and Privilege is written only for a fixed set, so the same ObjUser produces
 * different text on different devices. Int-returning methods give -999 on a caught exception, and
 * the overloads that check input also give it for null or empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.Model.Enum;
using OBMEVAN.Data.Model;



namespace OBMEVAN.MachinesManager.Data
{
    public class UserDal : BaseServer,IUser
    {
        /// <summary>
        /// m_errorNo is the sentinel -999 for caught exceptions and rejected input; tableName picks
        /// the device table for every call here.
        /// </summary>
        int m_errorNo=-999;  string tableName = "User";

        public UserDal(IApplication ia) : base(ia) { }
        /// <summary>
        /// Builds one CRLF-ended record. The device_type checks read m_devServer.DevInfo at call
        /// time, so DevInfo must describe the connected device before this runs.
        /// </summary>
        public int Add(ObjUser model)
        {
           
            StringBuilder builer = new StringBuilder();
            if (AccCommon.CodeVersion == CodeVersionType.En_Normal)
                builer.Append("CardNo=" + model.CardNo + "\t");
            else
                builer.Append("CardNo=" + model.CardNo  + "\t");
          
            builer.Append("Pin=" + model.Pin + "\t");
            // Name is omitted for FINGERSENSOR, IRIS, FINGERANDFACE and ZFACE devices and written
            // for any other type.
            if (m_devServer.DevInfo.device_type != (int)EmLiveType.FINGERSENSOR && m_devServer.DevInfo.device_type != (int)EmLiveType.IRIS &&
                m_devServer.DevInfo.device_type !=(int)EmLiveType.FINGERANDFACE && m_devServer.DevInfo.device_type != (int)EmLiveType.ZFACE)
                builer.Append("Name=" + model.Name + "\t");

            builer.Append("Password=" + model.Password + "\t");
            builer.Append("Group=" + model.Group + "\t");
            // Privilege is written only for these types, plus the raw type 1000. The list overload
            // below uses the same types.
            if (m_devServer.DevInfo.device_type == (int)EmLiveType.C3 || m_devServer.DevInfo.device_type == (int)EmLiveType.PullSDK_NEW8 ||
                m_devServer.DevInfo.device_type == (int)EmLiveType.OnlyFace || m_devServer.DevInfo.device_type == (int)EmLiveType.FACE_MVP || m_devServer.DevInfo.device_type == 1000)
                builer.Append("Privilege=" + model.Privilege + "\t");
            // EndTime is the last field and is followed by CRLF rather than a tab.
            builer.Append("StartTime=" + model.StartTime + "\t");
            builer.Append("EndTime=" + model.EndTime + "\r\n");
            try
            {
                return m_devServer.SetDeviceData(tableName, builer.ToString(), "");
            }
            catch (Exception)
            {
                return m_errorNo;
            }
        }


        /// <summary>
        /// Writes the same fields as the single Add but in another order, with Pin last on each
        /// line. A flush follows index i when i is a positive multiple of 1000, so 1500 users go
        /// out as 1001 and then 499.
        /// </summary>
        public int Add(List<ObjUser> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjUser obj = null;
                StringBuilder bd = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    obj = list[i];
                    bd.Append("CardNo=" + obj.CardNo + "\t");
                    
                    
                    bd.Append("Password=" + obj.Password + "\t");
                    bd.Append("Group=" + obj.Group + "\t");
                    bd.Append("StartTime=" + obj.StartTime + "\t");
                    bd.Append("EndTime=" + obj.EndTime + "\t");
                    // The Name and Privilege rules of the single Add are applied again to every
                    // row.
                    if (m_devServer.DevInfo.device_type != (int)EmLiveType.FINGERSENSOR && m_devServer.DevInfo.device_type != (int)EmLiveType.IRIS &&
                m_devServer.DevInfo.device_type != (int)EmLiveType.FINGERANDFACE && m_devServer.DevInfo.device_type != (int)EmLiveType.ZFACE)
                        bd.Append("Name=" + obj.Name + "\t");

                    if (m_devServer.DevInfo.device_type == (int)EmLiveType.C3 || m_devServer.DevInfo.device_type == (int)EmLiveType.PullSDK_NEW8 ||
                        m_devServer.DevInfo.device_type == (int)EmLiveType.OnlyFace || m_devServer.DevInfo.device_type == (int)EmLiveType.FACE_MVP || m_devServer.DevInfo.device_type == 1000)
                        bd.Append("Privilege=" + obj.Privilege + "\t");
                    bd.Append("Pin=" + obj.Pin + "\r\n");
                    if (i > 0)
                    {
                        if (i % 1000 == 0)
                        {
                           
                            int ret = m_devServer.SetDeviceData(tableName, bd.ToString(), "");

                            // A negative batch result is returned at once; rows after that batch
                            // are not sent.
                            if (ret < 0)
                                return ret;

                            bd = new StringBuilder();
                        }
                    }
                }

                try
                {
                    // Empty only when the final row triggered a flush, i.e. count minus one is a
                    // positive multiple of 1000; 0 is returned then.
                    if (!string.IsNullOrEmpty(bd.ToString()))
                        return m_devServer.SetDeviceData(tableName, bd.ToString(), "");
                    else
                        return 0;
                }
                catch (Exception)
                {
                    return m_errorNo;
                }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// Passes empty filter and options strings to the filtered overload.
        /// </summary>
        public List<ObjUser> GetList(ref int ret)
        {
            return GetList("", "",ref ret);
        }
        /// <summary>
        /// Keeps rows that cast to ObjUser, then sorts by Pin, then Name, then CardNo with the
        /// default comparers. Pin compares as text, so Pin 10 sorts before Pin 9. Returns null when
        /// the base returns null or no rows, and an empty list when none of the rows cast.
        /// </summary>
        public List<ObjUser> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, tableName, ref ret);
            if (list != null && list.Count > 0)
            {
                List<ObjUser> listModel = new List<ObjUser>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjUser model = list[i] as ObjUser; 
                    if (model != null)
                    {
                        listModel.Add(model);
                    }
                }
                if (listModel != null && listModel.Count > 0)
                {
                    listModel = listModel.OrderBy(delegate(ObjUser obj) { return obj.Pin; }).ThenBy(delegate(ObjUser objU) { return objU.Name; }).ThenBy(d => d.CardNo).ToList();
                }
                return listModel;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns a new, empty ObjUser, the model type GetList keeps.
        /// </summary>
        public override object GetModelEvent()
        {
            return new ObjUser();
        }

        public int GetAllCount()
        {
            try
            {
                return m_devServer.GetDeviceDataCount(tableName, "", "");
            }
            catch (Exception)
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// Passes filter and options straight to GetDeviceDataCount; a caught exception gives -999.
        /// </summary>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                return m_devServer.GetDeviceDataCount(tableName, filter, options);
            }
            catch (Exception)
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// Requires a non-null model with a non-empty Pin, otherwise -999 without a device call;
        /// only Pin goes into the delete condition.
        /// </summary>
        public int Delete(ObjUser model)
        {
            if (model != null&& !string.IsNullOrEmpty( model.Pin))
            {
                StringBuilder builer = new StringBuilder();
                builer.Append("Pin=" + model.Pin);
                try
                {
                    return m_devServer.DeleteDeviceData(tableName, builer.ToString(), "");
                }
                catch (Exception)
                {
                    return m_errorNo;
                }
            }
            else
                return m_errorNo;
        }


        /// <summary>
        /// Appends a Pin line for each non-empty Pin without removing repeats, flushing at positive
        /// multiples of 1000 as Add does. The flush check is inside the non-empty branch, so an
        /// empty Pin at such an index skips that flush and the buffer keeps growing.
        /// </summary>
        public int Delete(List<ObjUser> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjUser obj = null;
                StringBuilder bd = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    obj = list[i];
                    if (!string.IsNullOrEmpty(obj.Pin))
                    {
                        bd.Append("Pin=" + obj.Pin + "\r\n");
                        if (i > 0)
                        {
                            if (i % 1000 == 0)
                            {
                                int ret = m_devServer.DeleteDeviceData(tableName, bd.ToString(), "");

                                if (ret < 0)
                                    return ret;

                                bd = new StringBuilder();
                            }
                        }
                    }
                }
                // There is nothing to send when every Pin was empty or the last flush took the
                // final line; 0 is returned then.
                if (string.IsNullOrEmpty(bd.ToString()))
                    return 0;
                try
                {
                    return m_devServer.DeleteDeviceData(tableName, bd.ToString(), "");
                }
                catch (Exception)
                {
                    return m_errorNo;
                }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// Sends a delete with empty filter and options strings.
        /// </summary>
        public int Delete()
        {
            try
            {
                return m_devServer.DeleteDeviceData(tableName, "", "");
            }
            catch (Exception)
            {
                return m_errorNo;
            }
        }
    }
}
