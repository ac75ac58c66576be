/*
 * Converts between the program's user, biometric and access-control objects and the table-based
 * ".u" files on a device's U-disk. Import methods build a DataTable of string columns, have
 * RemovableDiskDataManager.GetData fill it for one DiskDataType, and parse each row into model
 * objects. Export methods do the reverse: they fill a table with matching columns and hand it with
 * a target directory to RemovableDiskDataManager.ExportData, whose negative result is passed back
 * unchanged. InitializeFiles prepares such a directory from the device record by writing
 * tabledesc.u and options.u and creating one empty file per table named in the table description.
 * The class keeps no fields, so calls do not share state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.UDisk;
using OBMEVAN.Data.Model;
using System.IO;
using OBMEVAN.Data.Model.PullSDK;
using System.Data;
using OBMEVAN.Utils;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// Implements IUDataManager over RemovableDiskDataManager; every method builds its own
    /// DataTable, so no data passes between calls except through files on disk.
    /// </summary>
    public class PullUDiskDal : IUDataManager
    {
        /// <summary>
        /// 根据设备信息初始化u盘目录信息
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public bool InitializeFiles(DirectoryInfo dir, Machines Machine)
        {
            // A missing directory is only created when the device record carries a table
            // description; without one the method returns false and touches nothing on disk.
            if (!dir.Exists)
            {
                if (string.IsNullOrEmpty(Machine.UDataTableDescription))
                {
                    return false;
                }

                // The directory is created by path and then wrapped in a new DirectoryInfo, so the
                // later lookups and path joins work on an object made after the directory exists.
                Directory.CreateDirectory(dir.FullName);
                dir = new DirectoryInfo(dir.FullName);
            }

            // An existing tabledesc.u is kept as it is, even if Machine.UDataTableDescription
            // differs; the description is written only when the file is absent.
            FileInfo tabledesc = RemovableDiskDataManager.GetFileInDir("tabledesc.u", dir);
            if (tabledesc == null)
            {
                // This check also covers a directory that already existed: if it holds no
                // tabledesc.u and the device has no description, initialisation fails here with
                // false.
                if (string.IsNullOrEmpty(Machine.UDataTableDescription))
                {
                    return false;
                }

                // Paths are joined with a literal backslash rather than Path.Combine, so the file
                // names assume Windows path separators.
                tabledesc = new FileInfo(dir.FullName + "\\" + "tabledesc.u");
                FileStream fs = new FileStream(tabledesc.FullName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(Machine.UDataTableDescription);
                sw.Close();
                fs.Close();
            }

            // options.u is likewise only written when missing, so device details in an existing
            // file are never refreshed by this method.
            FileInfo options = RemovableDiskDataManager.GetFileInDir("options.u", dir); 
            if (options == null)
            {
                options = new FileInfo(dir.FullName + "\\" + "options.u");
                FileStream fs = new FileStream(options.FullName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                // Produces key=value lines joined by CRLF, in the order MachineType, DeviceID,
                // DeviceName, SN, FirmVer, UserCnt, FingerCnt; the two counts are always written
                // as 0.
                string strOptions = string.Format("MachineType={0}\r\nDeviceID={1}\r\nDeviceName={2}\r\nSN={3}\r\nFirmVer={4}\r\nUserCnt={5}\r\nFingerCnt={6}", Machine.device_type, Machine.MachineNumber, Machine.MachineAlias, Machine.sn, Machine.FirmwareVersion, 0, 0);
                sw.Write(strOptions);
                sw.Close();
                fs.Close();
                sw = null;
                fs = null;
            }

            // The table names come back as the dictionary keys read from tabledesc.u in this
            // directory, which is why that file must be in place before this step.
            Dictionary<string, string> dicTableDesc = RemovableDiskDataManager.GetTableDescDictionary(dir);
            foreach (string key in dicTableDesc.Keys)
            {
                // FileMode.Create truncates an existing file, so each table file named in the
                // description ends up empty, including any data it held before this call.
                new FileStream(new FileInfo(dir.FullName + "\\" + key + ".u").FullName, FileMode.Create, FileAccess.Write).Close();
            }
            // True means the directory, both description files and every table file now exist;
            // failures from file I/O surface as exceptions rather than false.
            return true;
        }

        /// <summary>
        /// 获取人员列表信息
        /// </summary>
        /// <param name="lstUserInfo"></param>
        /// <param name="PinWidth"></param>
        /// <param name="IsTFT"></param>
        /// <returns></returns>
        public int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false)
        {
            int _int;

            // These ten columns are the user table layout; ExportUserInfo builds the same columns
            // in the same order, and GetData is handed this table to fill.
            DataTable dt = new DataTable();
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("CardNo", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("Password", typeof(string));
            dt.Columns.Add("Group", typeof(string));
            dt.Columns.Add("StartTime", typeof(string));
            dt.Columns.Add("EndTime", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Privilege", typeof(string));
            dt.Columns.Add("SuperAuthorize", typeof(string));

            // No directory is passed here; GetData decides where the User data is read from, using
            // Encoding.Default for the text.
            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.User, Encoding.Default, dt);
            lstUserInfo = new List<UserInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                UserInfo ui = new UserInfo();
                DataRow row = dt.Rows[i];

                // A UID that does not parse leaves UserId at its default, and the row is still
                // added to the list.
                if (int.TryParse(row["UID"].ToString(), out _int))
                {
                    ui.UserId = _int; 
                }
                // A card number of "0" is treated as no card and stored as an empty string.
                ui.CardNo = row["CardNo"].ToString() == "0" ? "" : row["CardNo"].ToString();
                ui.BadgeNumber = row["Pin"].ToString();
                ui.PassWord = row["Password"].ToString();

                if (int.TryParse(row["Group"].ToString(), out _int))
                {
                    ui.MorecardGroupId = _int;
                }

                // Both an empty value and "0" mean no start date, leaving AccStartDate unset; any
                // other value must be a yyyyMMdd string for reTime to succeed.
                if (row["StartTime"].ToString() != "" && row["StartTime"].ToString() != "0")
                {
                    ui.AccStartDate = reTime(row["StartTime"].ToString());
                }

                // The end date follows the same rule as the start date: empty or "0" leaves
                // AccEndDate unset.
                if (row["EndTime"].ToString() != "" && row["EndTime"].ToString() !="0")
                {
                    ui.AccEndDate = reTime(row["EndTime"].ToString());
                }

                ui.Name = row["Name"].ToString();

                // Device privilege 0 stays 0, both 3 and 14 become 3, and any other number is kept
                // as is; an unparseable value leaves Privilege at its default. ExportUserInfo
                // writes 3 and 14 back as 14, so a device value of 14 comes back as 14 after a
                // round trip.
                if (int.TryParse(row["Privilege"].ToString(), out _int))
                {
                    switch (_int)
                    {
                        case 0: //User
                            ui.Privilege = 0;
                            break;
                        case 3://Admin
                        case 14://Admin
                            ui.Privilege = 3;
                            break;
                        default:
                            ui.Privilege = _int;
                            break;
                    }
                }

                lstUserInfo.Add(ui);
            }
            // Every data row yields one UserInfo, so the count equals the number of rows GetData
            // produced.
            return lstUserInfo.Count;
        }

        /// <summary>
        /// 导入指纹模板
        /// </summary>
        /// <param name="FpVersion"></param>
        /// <param name="lstTemplate"></param>
        /// <returns></returns>
        public int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate)
        {
            // Only fingerprint version 10 is read; any other version returns an empty list and 0
            // without touching the disk.
            if (FpVersion != 10)
            {
                lstTemplate = new List<Template>();
                return 0;
            }

            int FpIndex;
            int validFlag;
            int UID;

            DataTable dt = new DataTable();
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Template", typeof(string));
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Resverd", typeof(string));
            dt.Columns.Add("EndTag", typeof(string));

            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.Template, Encoding.Default, dt);
            lstTemplate = new List<Template>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Template tp = new Template();
                DataRow row = dt.Rows[i];
                // A row is kept only when UID, FingerID and Valid all parse as integers and
                // Template is non-empty; other rows are dropped silently and do not count.
                if (int.TryParse(row["UID"].ToString(), out UID) && 
                    int.TryParse(row["FingerID"].ToString(), out FpIndex) &&
                    int.TryParse(row["Valid"].ToString(), out validFlag) &&
                    !string.IsNullOrEmpty(row["Template"].ToString()))
                {
                    tp.USERID = UID;
                    tp.Pin = row["Pin"].ToString();
                    // Only the low four bits hold the finger index; export packs a duress bit 0x10
                    // above them. For example FingerID 19 (0x13) gives finger 3.
                    tp.FINGERID = (FpIndex & 0x0f);
                    tp.Valid = validFlag;
                    // The same Valid number is stored both as Valid and, cast to short, as Flag;
                    // ExportFingerPrint reads Flag to decide the duress bit.
                    tp.Flag = (short)validFlag;
                    // The template text is Base64; a value that is not valid Base64 throws
                    // FormatException and ends the whole import.
                    tp.TEMPLATE4 = Convert.FromBase64String(row["Template"].ToString());
                    lstTemplate.Add(tp);
                }
            }
            return lstTemplate.Count;
        }

        /// <summary>
        /// 导入指静脉模板
        /// </summary>
        /// <param name="lstFingerVein"></param>
        /// <returns></returns>
        public int ImportFingerVein(out List<FingerVein> lstFingerVein)
        {
            int duress;
            int size;
            int fingerID;
            int Fv_ID_Index;
            DataTable dt = new DataTable();
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("PIN2", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Duress", typeof(string));
            dt.Columns.Add("UserCode", typeof(string));
            dt.Columns.Add("Fv", typeof(string));
            dt.Columns.Add("Fv_ID_Index", typeof(string));

            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.FingerVein, Encoding.Default, dt);
            lstFingerVein = new List<FingerVein>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // int.TryParse sets its out value to 0 on failure, so unparseable Duress, Size,
                // FingerID or Fv_ID_Index fields become 0 instead of skipping the row.
                int.TryParse(dt.Rows[i]["Duress"].ToString(), out duress);
                int.TryParse(dt.Rows[i]["Size"].ToString(), out size);
                int.TryParse(dt.Rows[i]["FingerID"].ToString(), out fingerID);
                int.TryParse(dt.Rows[i]["Fv_ID_Index"].ToString(), out Fv_ID_Index);

                FingerVein fv = new FingerVein();
                fv.Pin = dt.Rows[i]["PIN2"].ToString();
                fv.Size = size;
                fv.FingerID = fingerID;
                fv.DuressFlag = duress;
                fv.UserCode = dt.Rows[i]["UserCode"].ToString();
                // Unlike the fingerprint import, no row is filtered out: an empty Fv gives an
                // empty byte array, and text that is not Base64 throws FormatException.
                fv.Template = Convert.FromBase64String(dt.Rows[i]["Fv"].ToString());
                fv.Fv_ID_Index = Fv_ID_Index;
                lstFingerVein.Add(fv);
            }
            return lstFingerVein.Count;
        }

        /// <summary>
        /// 导入生物模板
        /// </summary>
        /// <param name="bioTemplateType"></param>
        /// <param name="lstFingerVein"></param>
        /// <returns></returns>
        public int ImportBioTemplate(BioTemplateType bioTemplateType, out List<BioTemplate> lstFingerVein)
        {
            lstFingerVein = new List<BioTemplate>();
            return 0;
        }

        public int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp)
        {
            int UID;
            int Valid;
            int Size;
            int FaceID;
            int ActiveTime;
            int Reserved;
            int vfount;
            long Pin;
            DataTable dt = new DataTable();
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("FaceID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Reserved", typeof(string));
            dt.Columns.Add("ActiveTime", typeof(string));
            dt.Columns.Add("VfCount", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("Face", typeof(string));

            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.FaceTemplate, Encoding.Default, dt);
            lstFaceTemp = new List<FaceTemp>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // As with finger veins, each numeric field that fails to parse becomes 0 and the
                // row is still imported.
                int.TryParse(dt.Rows[i]["UID"].ToString(), out UID);
                int.TryParse(dt.Rows[i]["Valid"].ToString(), out Valid);
                int.TryParse(dt.Rows[i]["Size"].ToString(), out Size);
                int.TryParse(dt.Rows[i]["FaceID"].ToString(), out FaceID);
                int.TryParse(dt.Rows[i]["ActiveTime"].ToString(), out ActiveTime);
                int.TryParse(dt.Rows[i]["Reserved"].ToString(), out Reserved);
                int.TryParse(dt.Rows[i]["VfCount"].ToString(), out vfount);
                // The pin goes through long, so it is normalised: "00123" becomes "123", and a
                // non-numeric pin becomes "0".
                long.TryParse(dt.Rows[i]["Pin"].ToString(), out Pin);
                FaceTemp faceTemp = new FaceTemp();
                faceTemp.UserId = UID;
                faceTemp.FaceId = FaceID;
                faceTemp.Valid = Valid;
                faceTemp.Size = Size;
                faceTemp.ActiveTime = ActiveTime;
                faceTemp.Pin = Pin.ToString();
                faceTemp.Reserve = Reserved;
                faceTemp.VFCOUNT = vfount;
                // The face data is Base64 text; invalid text throws FormatException and stops the
                // import.
                faceTemp.Template = Convert.FromBase64String(dt.Rows[i]["Face"].ToString());
                lstFaceTemp.Add(faceTemp);
            }
            return lstFaceTemp.Count;
        }

        /// <summary>
        /// 导出人员信息
        /// </summary>
        /// <param name="lstUserInfo"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine, Dictionary<int, AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ = false)
        {
            int retVal;
            // Same column layout as ImportUserInfo, so exported files read back through the same
            // parsing.
            DataTable dt = new DataTable();
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("CardNo", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("Password", typeof(string));
            dt.Columns.Add("Group", typeof(string));
            dt.Columns.Add("StartTime", typeof(string));
            dt.Columns.Add("EndTime", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Privilege", typeof(string));
            dt.Columns.Add("SuperAuthorize", typeof(string));

            {
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    UserInfo ui = lstUserInfo[i];
                    DataRow row = dt.NewRow();

                    row["UID"] = ui.UserId;
                    row["CardNo"] = ui.CardNo;
                    row["Pin"] = ui.BadgeNumber;
                    row["Password"] = ui.PassWord;
                    row["Group"] = ui.MorecardGroupId;

                    // Dates are written as yyyyMMdd, the form reTime splits on import; a missing
                    // date is written as an empty string, which the import treats as no date.
                    row["StartTime"] = ui.AccStartDate == null ? "" : (ui.AccStartDate.Value).ToString("yyyyMMdd");
                    row["EndTime"] = ui.AccEndDate == null ? "" : (ui.AccEndDate.Value).ToString("yyyyMMdd");

                    row["Name"] = ui.Name;
                    // Both branches give the same result: privileges 3 and 14 are written as 14
                    // and every other value, including admin levels not listed, as 0.
                    switch (Machine.CompatOldFirmware)
                    {
                        case "0":
                            switch (ui.Privilege)
                            {
                                case 0:
                                    row["Privilege"] = 0;
                                    break;
                                case 3:
                                case 14:
                                    row["Privilege"] = 14;
                                    break;
                                default:
                                    row["Privilege"] = 0;
                                    break;
                            }
                            break;
                        default:
                            if (ui.Privilege == 3 || ui.Privilege == 14)
                            {
                                row["Privilege"] = 14;
                            }
                            else
                            {
                                row["Privilege"] = 0;
                            }
                            break;
                    }

                    // SuperAuthorize is always written as 0, whatever the user record holds.
                    row["SuperAuthorize"] = 0;

                    dt.Rows.Add(row);
                }
            }
            // ExportData receives the table and the target directory; a result of zero or more
            // counts as success.
            retVal = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.User, dt, dir);
            // On success the caller gets the number of rows written, here one per user in the
            // list; a negative code from ExportData is returned unchanged.
            if (retVal >= 0)
            {
                return dt.Rows.Count;
            }
            return retVal;
        }

        /// <summary>
        /// 导出指纹模板
        /// </summary>
        /// <param name="lstFPTemplate"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            int retVal;
            DataTable dt = new DataTable();
            // Same eight columns as ImportFingerPrint, so the table written here can be read back
            // by it.
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Template", typeof(string));
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Resverd", typeof(string));
            dt.Columns.Add("EndTag", typeof(string));
            {
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    Template tm = lstFPTemplate[i];
                    DataRow row = dt.NewRow();

                    row["UID"] = tm.USERID;
                    row["Pin"] = tm.Pin;
                    // The duress bit 0x10 is set when Flag is 3. For example finger 2 with Flag 3
                    // is written as 2 | 16 = 18, and the import masks it back to 2.
                    row["FingerID"] = (tm.FINGERID) | (tm.Flag == 3 ? 0x10 : 0);
                    row["Valid"] = tm.Flag;
                    // The device's FpVersion picks the template: version 10 writes TEMPLATE4, any
                    // other version writes TEMPLATE3.
                    if (Machine.FpVersion == 10)
                    {
                        // A template without data for the chosen version is skipped; its row was
                        // created but never added, so it is not written and not counted.
                        if (tm.TEMPLATE4 == null)
                        {
                            continue;
                        }
                        row["Template"] = Convert.ToBase64String(tm.TEMPLATE4);
                        row["Size"] = tm.TEMPLATE4.Length;
                    }
                    else
                    {
                        if (tm.TEMPLATE3 == null)
                        {
                            continue;
                        }
                        row["Template"] = Convert.ToBase64String(tm.TEMPLATE3);
                        row["Size"] = tm.TEMPLATE3.Length;
                    }
                    dt.Rows.Add(row);
                }
            }
            // The return value on success is the number of rows actually added, which can be lower
            // than the list length because of skipped templates.
            retVal = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.Template, dt, dir);
            if (retVal >= 0)
            {
                return dt.Rows.Count;
            }
            return retVal;
        }

        /// <summary>
        /// 导出生物模板数据
        /// </summary>
        /// <param name="lstFPTemplate"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportFingerPrintTemplate(List<BioTemplate> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            int retVal;
            DataTable dt = new DataTable();
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Template", typeof(string));
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Resverd", typeof(string));
            dt.Columns.Add("EndTag", typeof(string));
            {
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    BioTemplate tm = lstFPTemplate[i];
                    DataRow row = dt.NewRow();

                    row["UID"] = tm.UserID;
                    row["Pin"] = tm.BadgeNumber;
                    // TemplateNO gets the same 0x10 duress bit as in ExportFingerPrint, here set
                    // when IsDuress is the string "1".
                    row["FingerID"] = (tm.TemplateNO) | ((tm.IsDuress == "1") ? 0x10 : 0);
                    row["Valid"] = tm.IsDuress;
                    // Entries without template data are skipped before the row is added, so they
                    // are neither written nor counted.
                    if (tm.TemplateData == null)
                    {
                        continue;
                    }
                    // TemplateData is stored as it stands, without the Base64 conversion
                    // ExportFingerPrint applies to byte arrays.
                    row["Template"] = tm.TemplateData;
                    row["Size"] = tm.TemplateData.Length;                

                    dt.Rows.Add(row);
                }
            }
            // Writes to the same Template data type as ExportFingerPrint; on success the count of
            // rows added is returned.
            retVal = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.Template, dt, dir);
            if (retVal >= 0)
            {
                return dt.Rows.Count;
            }
            return retVal;
        }

        /// <summary>
        /// 导出指静脉模板
        /// </summary>
        /// <param name="lstFVTemplate"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            int retVal;
            int count = 0;
            FingerVein fv;
            DataTable dt;
            Dictionary<int, List<int>> dicUserFinger;
            List<int> lstFinger;

            // Maps each UserID to the finger IDs already counted, so the return value counts
            // distinct user-and-finger pairs rather than rows.
            dicUserFinger = new Dictionary<int, List<int>>();

            dt = new DataTable();
            // The export table has no column order matching the import's, but the column names are
            // the same; ImportFingerVein adds no columns beyond these seven.
            dt.Columns.Add("PIN2", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Duress", typeof(string));
            dt.Columns.Add("UserCode", typeof(string));
            dt.Columns.Add("Fv", typeof(string));
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Fv_ID_Index", typeof(string));

            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                fv = lstFVTemplate[i];

                // Entries without template bytes are skipped before any row is built, so they are
                // neither written nor counted.
                if (fv.Template == null)
                {
                    continue;
                }
                DataRow row = dt.NewRow();

                row["PIN2"] = fv.Pin;
   
                row["FingerID"] = fv.FingerID;
                row["Duress"] = fv.DuressFlag;
                row["UserCode"] = fv.UserCode;
                row["Fv"] = Convert.ToBase64String(fv.Template);
                row["Size"] = fv.Size;
                row["Fv_ID_Index"] = fv.Fv_ID_Index;
                dt.Rows.Add(row);

                // The count grows only for a new UserID or a new finger of a known one. For
                // example (user 1, finger 0) twice plus (user 1, finger 1) writes three rows but
                // counts 2.
                if (!dicUserFinger.ContainsKey(lstFVTemplate[i].UserID))
                {
                    count++;
                    lstFinger = new List<int>();
                    lstFinger.Add(lstFVTemplate[i].FingerID);
                    dicUserFinger.Add(lstFVTemplate[i].UserID, lstFinger);
                }
                else
                {
                    lstFinger = dicUserFinger[lstFVTemplate[i].UserID];
                    if (!lstFinger.Contains(lstFVTemplate[i].FingerID))
                    {
                        count++;
                        lstFinger.Add(lstFVTemplate[i].FingerID);
                    }
                }
            }

            // On success the distinct pair count is returned, not the row count; a negative
            // ExportData code is passed through.
            retVal = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FingerVein, dt, dir);
            if (retVal >= 0)
            {
                return count;
            }
            return retVal;
        }

        /// <summary>
        /// 导出指静脉模板数据
        /// </summary>
        /// <param name="lstFVTemplate"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportFingerVeinTemplate(List<BioTemplate> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            int retVal;
            int count = 0;
            DataTable dt;
 
            dt = new DataTable();
            dt.Columns.Add("PIN2", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Duress", typeof(string));
            dt.Columns.Add("UserCode", typeof(string));
            dt.Columns.Add("Fv", typeof(string));
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Fv_ID_Index", typeof(string));

            retVal = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FingerVein, dt, dir);
            if (retVal >= 0)
            {
                return count;
            }
            return retVal;
        }

        /// <summary>
        /// 导出脸部模板
        /// </summary>
        /// <param name="lstFaceTemplate"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine)
        {
            int retVal;
            FaceTemp ft;
            DataTable dt;
            // Collects each distinct non-null pin so the method can report how many people have
            // faces written.
            List<string> lstPin = new List<string>();

            dt = new DataTable();
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("FaceID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Reserved", typeof(string));
            dt.Columns.Add("ActiveTime", typeof(string));
            dt.Columns.Add("VfCount", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("Face", typeof(string));

            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                ft = lstFaceTemplate[i];

                DataRow row = dt.NewRow();

                row["Size"] = ft.Size;
                row["UID"] = ft.UserId;
                row["FaceID"] = ft.FaceId;
                row["Valid"] = ft.Valid;
                row["Reserved"] = ft.Reserve;
                row["ActiveTime"] = ft.ActiveTime;
                row["VfCount"] = ft.VFCOUNT;
                row["Pin"] = ft.Pin;
                // Every entry is written; there is no null check here, and Convert.ToBase64String
                // throws ArgumentNullException for a null Template.
                row["Face"] = Convert.ToBase64String(ft.Template);
                dt.Rows.Add(row);
                // Several face templates for one pin add only one entry, so two templates for the
                // same person count once.
                if (ft.Pin != null && !lstPin.Contains(ft.Pin))
                {
                    lstPin.Add(ft.Pin);
                }
            }

            retVal = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FaceTemplate, dt, dir);
            if (retVal >= 0)
            {
                // Success returns the number of distinct pins, not the number of face rows
                // written.
                return lstPin.Count;
            }
            return retVal;
        }

        /// <summary>
        /// 导出脸部模板数据
        /// </summary>
        /// <param name="lstFaceTemplate"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportFaceTemplate(List<BioTemplate> lstFaceTemplate, DirectoryInfo dir, Machines Machine)
        {
            int retVal;
            BioTemplate ft;
            DataTable dt;
            List<string> lstPin = new List<string>();

            dt = new DataTable();
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("FaceID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Reserved", typeof(string));
            dt.Columns.Add("ActiveTime", typeof(string));
            dt.Columns.Add("VfCount", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("Face", typeof(string));

            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                ft = lstFaceTemplate[i];

                DataRow row = dt.NewRow();

                // Size is taken from TemplateData.Length, so an entry with null TemplateData
                // throws NullReferenceException here.
                row["Size"] = ft.TemplateData.Length;
                row["UID"] = ft.UserID.ToString();
                // The BioTemplate form carries no face ID, reserved value, active time or
                // verification count, so these are written as "0".
                row["FaceID"] = "0";
                row["Valid"] = ft.ValidFlag;
                row["Reserved"] = "0";
                row["ActiveTime"] = "0";
                row["VfCount"] = "0";
                row["Pin"] = ft.BadgeNumber;
                // TemplateData goes into the Face column as it stands, without the Base64
                // conversion used by the FaceTemp overload.
                row["Face"] = ft.TemplateData;
                dt.Rows.Add(row);

                // As in the other face overload, the result counts distinct non-null badge numbers
                // rather than rows.
                if (ft.BadgeNumber != null && !lstPin.Contains(ft.BadgeNumber))
                {
                    lstPin.Add(ft.BadgeNumber);
                }


            }

            retVal = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FaceTemplate, dt, dir);
            if (retVal >= 0)
            {
                return lstPin.Count;
            }
            return retVal;
        }

        /// <summary>
        /// 导出人员权限列表
        /// </summary>
        /// <param name="lstUserAuthorize"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine)
        {
            // One row per entry links a pin to a timezone ID and a door ID; no entries are merged
            // or checked.
            DataTable dt = new DataTable();
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("AuthorizeTimezoneId", typeof(string));
            dt.Columns.Add("AuthorizeDoorId", typeof(string));
            {
                for (int i = 0; i < lstUserAuthorize.Count; i++)
                {
                    ObjUserAuthorize ua = lstUserAuthorize[i];
                    DataRow row = dt.NewRow();

                    row["Pin"] = ua.Pin;
                    row["AuthorizeTimezoneId"] = ua.AuthorizeTimezoneId;
                    row["AuthorizeDoorId"] = ua.AuthorizeDoorId;
                    dt.Rows.Add(row);
                }
            }

            // Unlike the user and template exports, the result of ExportData is returned directly,
            // not a row count.
            return RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.UserAuthorize, dt, dir);
        }

        /// <summary>
        /// 导出门禁时间段
        /// </summary>
        /// <param name="lstTimeZone"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine)
        {
            // Thirty-one columns: the timezone ID, then three time ranges for each weekday from
            // Sunday to Saturday and for each of the three holiday types.
            DataTable dt = new DataTable();
            dt.Columns.Add("TimezoneId", typeof(string));
            dt.Columns.Add("SunTime1", typeof(string));
            dt.Columns.Add("SunTime2", typeof(string));
            dt.Columns.Add("SunTime3", typeof(string));
            dt.Columns.Add("MonTime1", typeof(string));
            dt.Columns.Add("MonTime2", typeof(string));
            dt.Columns.Add("MonTime3", typeof(string));
            dt.Columns.Add("TueTime1", typeof(string));
            dt.Columns.Add("TueTime2", typeof(string));
            dt.Columns.Add("TueTime3", typeof(string));
            dt.Columns.Add("WedTime1", typeof(string));
            dt.Columns.Add("WedTime2", typeof(string));
            dt.Columns.Add("WedTime3", typeof(string));
            dt.Columns.Add("ThuTime1", typeof(string));
            dt.Columns.Add("ThuTime2", typeof(string));
            dt.Columns.Add("ThuTime3", typeof(string));
            dt.Columns.Add("FriTime1", typeof(string));
            dt.Columns.Add("FriTime2", typeof(string));
            dt.Columns.Add("FriTime3", typeof(string));
            dt.Columns.Add("SatTime1", typeof(string));
            dt.Columns.Add("SatTime2", typeof(string));
            dt.Columns.Add("SatTime3", typeof(string));
            dt.Columns.Add("Hol1Time1", typeof(string));
            dt.Columns.Add("Hol1Time2", typeof(string));
            dt.Columns.Add("Hol1Time3", typeof(string));
            dt.Columns.Add("Hol2Time1", typeof(string));
            dt.Columns.Add("Hol2Time2", typeof(string));
            dt.Columns.Add("Hol2Time3", typeof(string));
            dt.Columns.Add("Hol3Time1", typeof(string));
            dt.Columns.Add("Hol3Time2", typeof(string));
            dt.Columns.Add("Hol3Time3", typeof(string));
            {
                for (int i = 0; i < lstTimeZone.Count; i++)
                {
                    AccTimeseg at = lstTimeZone[i];
                    DataRow row = dt.NewRow();
                    // Each slot is packed by EncodeTimeZone into one integer holding start and end
                    // as HHmm; a slot with either bound unset is written as 0.
                    row["TimezoneId"] = at.id;
                    row["SunTime1"] = EncodeTimeZone(at.sunday_start1, at.sunday_end1);
                    row["SunTime2"] = EncodeTimeZone(at.sunday_start2, at.sunday_end2);
                    row["SunTime3"] = EncodeTimeZone(at.sunday_start3, at.sunday_end3);
                    row["MonTime1"] = EncodeTimeZone(at.monday_start1, at.monday_end1);
                    row["MonTime2"] = EncodeTimeZone(at.monday_start2, at.monday_end2);
                    row["MonTime3"] = EncodeTimeZone(at.monday_start3, at.monday_end3);
                    row["TueTime1"] = EncodeTimeZone(at.tuesday_start1, at.tuesday_end1);
                    row["TueTime2"] = EncodeTimeZone(at.tuesday_start2, at.tuesday_end2);
                    row["TueTime3"] = EncodeTimeZone(at.tuesday_start3, at.tuesday_end3);
                    row["WedTime1"] = EncodeTimeZone(at.wednesday_start1, at.wednesday_end1);
                    row["WedTime2"] = EncodeTimeZone(at.wednesday_start2, at.wednesday_end2);
                    row["WedTime3"] = EncodeTimeZone(at.wednesday_start3, at.wednesday_end3);
                    row["ThuTime1"] = EncodeTimeZone(at.thursday_start1, at.thursday_end1);
                    row["ThuTime2"] = EncodeTimeZone(at.thursday_start2, at.thursday_end2);
                    row["ThuTime3"] = EncodeTimeZone(at.thursday_start3, at.thursday_end3);
                    row["FriTime1"] = EncodeTimeZone(at.friday_start1, at.friday_end1);
                    row["FriTime2"] = EncodeTimeZone(at.friday_start2, at.friday_end2);
                    row["FriTime3"] = EncodeTimeZone(at.friday_start3, at.friday_end3);
                    row["SatTime1"] = EncodeTimeZone(at.saturday_start1, at.saturday_end1);
                    row["SatTime2"] = EncodeTimeZone(at.saturday_start2, at.saturday_end2);
                    row["SatTime3"] = EncodeTimeZone(at.saturday_start3, at.saturday_end3);
                    row["Hol1Time1"] = EncodeTimeZone(at.holidaytype1_start1, at.holidaytype1_end1);
                    row["Hol1Time2"] = EncodeTimeZone(at.holidaytype1_start2, at.holidaytype1_end2);
                    row["Hol1Time3"] = EncodeTimeZone(at.holidaytype1_start3, at.holidaytype1_end3);
                    row["Hol2Time1"] = EncodeTimeZone(at.holidaytype2_start1, at.holidaytype2_end1);
                    row["Hol2Time2"] = EncodeTimeZone(at.holidaytype2_start2, at.holidaytype2_end2);
                    row["Hol2Time3"] = EncodeTimeZone(at.holidaytype2_start3, at.holidaytype2_end3);
                    row["Hol3Time1"] = EncodeTimeZone(at.holidaytype3_start1, at.holidaytype3_end1);
                    row["Hol3Time2"] = EncodeTimeZone(at.holidaytype3_start2, at.holidaytype3_end2);
                    row["Hol3Time3"] = EncodeTimeZone(at.holidaytype3_start3, at.holidaytype3_end3);
                    dt.Rows.Add(row);
                }
            }

            // The value from ExportData is returned as is.
            return RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.TimeZone, dt, dir);
        }

        /// <summary>
        /// 导出假日
        /// </summary>
        /// <param name="lstHoliday"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Holiday", typeof(string));
            dt.Columns.Add("HolidayType", typeof(string));
            dt.Columns.Add("Loop", typeof(string));
            {
                for (int i = 0; i < lstHoliday.Count; i++)
                {
                    AccHolidays h = lstHoliday[i];
                    // Both dates are read through Value, so a holiday without a start or end date
                    // throws InvalidOperationException.
                    DateTime dtStart = h.start_date.Value;
                    TimeSpan ts = h.end_date.Value - dtStart;

                    // One row is written per day, both ends included. For example dates three days
                    // apart give ts.Days 3 and four rows; an end before the start gives a negative
                    // span and no rows.
                    for (int day = 0; day <= ts.Days; day++)
                    {
                        DataRow row = dt.NewRow();
                        // Each expanded day keeps the holiday's type and yearly loop flag, so a
                        // range of days is written as separate single-day entries.
                        row["Holiday"] = dtStart.AddDays(day).ToString("yyyyMMdd");
                        row["HolidayType"] = h.holiday_type;
                        row["Loop"] = h.loop_by_year;
                        dt.Rows.Add(row);
                    }                    
                }
            }

            // The value from ExportData is returned as is.
            return RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.Holiday, dt, dir);
        }

        /// <summary>
        /// 导出特定人员首卡开门参数
        /// </summary>
        /// <param name="lstFirstCard"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("DoorID", typeof(string));
            dt.Columns.Add("TimezoneID", typeof(string));
            // Each first-card entry becomes one row of pin, door ID and timezone ID.
            for (int i = 0; i < lstFirstCard.Count; i++)
            {
                DataRow row = dt.NewRow();
                row["Pin"] = lstFirstCard[i].Pin;
                row["DoorID"] = lstFirstCard[i].DoorID;
                row["TimezoneID"] = lstFirstCard[i].TimezoneID;
                dt.Rows.Add(row);
            }

            // The value from ExportData is returned as is.
            return RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FirstCard, dt, dir);
        }

        public int ExportBioTemplateData(List<BioTemplate> lstFPTemplate, BioTemplateType bioTemplateType, DirectoryInfo dir, Machines Machine)
        {
            return 0;
        }

        /// <summary>
        /// 导出多卡开门参数
        /// </summary>
        /// <param name="lstMultimCard"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine)
        {
            // Each entry becomes one row: its index, its door and five group values, all written
            // as given.
            DataTable dt = new DataTable();
            dt.Columns.Add("Index", typeof(string));
            dt.Columns.Add("DoorId", typeof(string));
            dt.Columns.Add("Group1", typeof(string));
            dt.Columns.Add("Group2", typeof(string));
            dt.Columns.Add("Group3", typeof(string));
            dt.Columns.Add("Group4", typeof(string));
            dt.Columns.Add("Group5", typeof(string));
            {
                for (int i = 0; i < lstMultimCard.Count; i++)
                {
                    ObjMultimCard mc = lstMultimCard[i];
                    DataRow row = dt.NewRow();

                    row["Index"] = mc.Index;
                    row["DoorId"] = mc.DoorId;
                    row["Group1"] = mc.Group1;
                    row["Group2"] = mc.Group2;
                    row["Group3"] = mc.Group3;
                    row["Group4"] = mc.Group4;
                    row["Group5"] = mc.Group5;
                    dt.Rows.Add(row);
                }
            }

            // The value from ExportData is returned as is.
            return RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.MultimCard, dt, dir);
        }

        /// <summary>
        /// 导出反潜回功能
        /// </summary>
        /// <param name="lstInOutFun"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Index", typeof(string));
            dt.Columns.Add("EventType", typeof(string));
            dt.Columns.Add("InAddr", typeof(string));
            dt.Columns.Add("OutType", typeof(string));
            dt.Columns.Add("OutAddr", typeof(string));
            dt.Columns.Add("OutTime", typeof(string));
            dt.Columns.Add("Reserved", typeof(string));
            {
                for (int i = 0; i < lstInOutFun.Count; i++)
                {
                    ObjInOutFun io = lstInOutFun[i];
                    DataRow row = dt.NewRow();

                    row["Index"] = io.Index;
                    // EventType, InAddr, OutType and OutAddr are cast to int so their numeric
                    // values are written; Reserved is left empty.
                    row["EventType"] = (int)io.EventType;
                    row["InAddr"] = (int)io.InAddr;
                    row["OutType"] = (int)io.OutType;
                    row["OutAddr"] = (int)io.OutAddr;
                    row["OutTime"] = io.OutTime;
                    dt.Rows.Add(row);
                }
            }

            // The value from ExportData is returned as is.
            return RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.InOutFun, dt, dir);
        }

        /// <summary>
        /// Packs a start and end time of day into one integer, the start in the upper 16 bits and
        /// the end in the lower 16 bits, each as hours times 100 plus minutes.
        /// </summary>
        private int EncodeTimeZone(DateTime? StartTime, DateTime? EndTime)
        {
            // If either bound is unset the whole slot is 0, even when the other bound has a value.
            if (StartTime == null || EndTime == null)
            {
                return 0;
            }
            DateTime dtStart = StartTime.Value;
            DateTime dtEnd = EndTime.Value;
            // Seconds and the date part are ignored; 08:30 becomes 830 and 17:45 becomes 1745.
            int shFrom = (dtStart.Hour * 100) + dtStart.Minute;
            int shEnd = (dtEnd.Hour * 100) + dtEnd.Minute;

            // The shift binds tighter than the OR, so 08:30 to 17:45 gives 830 << 16 | 1745 =
            // 54394880 + 1745 = 54396625.
            return shFrom << 16 | shEnd;
        }

        /// <summary>
        /// Turns a yyyyMMdd string from the user table into a DateTime; an empty string gives
        /// today's date with the time set to midnight.
        /// </summary>
        private DateTime reTime(string DT)
        {
            DateTime dt = DateTime.Now.Date;
            if (DT.ToString() != "")
            {
                string year = "";
                string month = "";
                string day = "";
                // The string is cut by position as four year, two month and two day characters, so
                // a value shorter than eight characters throws ArgumentOutOfRangeException.
                year = DT.Substring(0, 4);
                month = DT.Substring(4, 2);
                day = DT.Substring(6, 2);
                // The parts are joined with slashes and parsed by Convert.ToDateTime under the
                // current culture; a combination that is not a valid date throws FormatException.
                dt = Convert.ToDateTime(year + "/" + month + "/" + day);
            }
            return dt;
        }
    }
}
