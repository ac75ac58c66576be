/*
 * Reads and writes the device's UserAuthorize table, which pairs a Pin with a door id and a
 * timezone id, through the m_devServer inherited from BaseServer. Writes and deletes build text
 * records of Key=value fields joined by tabs, with records separated by CRLF, and send them in one
 * call or in batches. Reads go through the base GetList with this table name and keep only
 * ObjUserAuthorize rows. Int-returning methods turn a caught exception into the sentinel -999, and
 * the overloads that check input return it for null or empty input too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.Model;

namespace OBMEVAN.MachinesManager.Data
{
   public class UserAuthorizeDal : BaseServer,IUserAuthorize
    {
      
        

        /// <summary>
        /// m_errorNo is the sentinel -999 returned on caught exceptions and rejected input;
        /// tableName picks the device table for every call in this class.
        /// </summary>
        int m_errorNo=-999; string tableName = "UserAuthorize";
        public UserAuthorizeDal(IApplication ia) : base(ia) { }

        /// <summary>
        /// Builds a single record with no trailing CRLF, e.g. door 1, timezone 2, pin 5 gives
        /// AuthorizeDoorId=1, tab, AuthorizeTimezoneId=2, tab, Pin=5, and returns whatever
        /// SetDeviceData returns.
        /// </summary>
        public int Add(ObjUserAuthorize model)
        {
            StringBuilder builer = new StringBuilder();
            builer.Append("AuthorizeDoorId=" + model.AuthorizeDoorId + "\t");
            builer.Append("AuthorizeTimezoneId=" + model.AuthorizeTimezoneId + "\t");
            builer.Append("Pin=" + model.Pin);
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
        /// Sends rows in batches. A flush follows index i when i is a positive multiple of 1000, so
        /// the first batch holds indices 0 to 1000 (1001 rows) and later ones 1000 rows each; e.g.
        /// 2500 rows go out as 1001, 1000 and 499.
        /// </summary>
        public int Add(List<ObjUserAuthorize> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjUserAuthorize obj = null;
                StringBuilder bd = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    obj = list[i];
                    bd.Append("AuthorizeDoorId=" + obj.AuthorizeDoorId + "\t");
                    bd.Append("AuthorizeTimezoneId=" + obj.AuthorizeTimezoneId + "\t");
                    bd.Append("Pin=" + obj.Pin + "\r\n");
                    if (i > 0)
                    {
                        if (i % 1000 == 0)
                        {
                            int ret = m_devServer.SetDeviceData(tableName, bd.ToString(), "");

                            // A negative batch result ends the method at once and is returned as
                            // is; earlier batches are not resent or undone here.
                            if (ret < 0)
                                return ret;

                            bd = new StringBuilder();
                        }
                    }
                }
                
                try
                {
                    // The buffer is empty only when the last flush took the final row, i.e. when
                    // the list length minus one is a positive multiple of 1000; then 0 is returned
                    // without another call.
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
        public List<ObjUserAuthorize> GetList(ref int ret)
        {
            return GetList("", "",ref ret);
        }
        /// <summary>
        /// Fetches raw rows through the base GetList for this table, keeps those that cast to
        /// ObjUserAuthorize and drops the rest. Returns null, not an empty list, when the base
        /// returns null or no rows; ret is set by the base call.
        /// </summary>
        public List<ObjUserAuthorize> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, tableName, ref ret);
            if (list != null && list.Count > 0)
            {
                List<ObjUserAuthorize> listModel = new List<ObjUserAuthorize>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjUserAuthorize model = list[i] as ObjUserAuthorize; 
                    if (model != null)
                    {
                        listModel.Add(model);
                    }
                }
                return listModel;
            }
            else
                return null;
        }
        
        /// <summary>
        /// Returns a new, empty ObjUserAuthorize, the model type GetList keeps.
        /// </summary>
        public override object GetModelEvent()
        {
            return new ObjUserAuthorize();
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
        /// Deletes by Pin only, so the model's door and timezone are not part of the condition; a
        /// null model returns -999 without a device call.
        /// </summary>
        public int Delete(ObjUserAuthorize model)
        {
            if (model != null)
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
        /// Builds one Pin line per distinct non-empty Pin, using listFilter to skip repeats, and
        /// flushes in batches like Add. The flush test sits inside the distinct branch, so a batch
        /// is sent only when the row at a positive multiple of 1000 was itself appended; a repeat
        /// or empty Pin at that index lets the buffer keep growing until the next such index or the
        /// end.
        /// </summary>
        public int Delete(List<ObjUserAuthorize> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjUserAuthorize obj = null;
                StringBuilder bd = new StringBuilder();
                List<string> listFilter = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    obj = list[i];
                    if (!string.IsNullOrEmpty(obj.Pin) && !listFilter.Contains(obj.Pin))
                    {
                        bd.Append("Pin=" + obj.Pin + "\r\n");
                        listFilter.Add(obj.Pin);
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
                // When every Pin was empty or a repeat, or the last flush took the final line, 0
                // is returned with no further call.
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
