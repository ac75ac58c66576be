using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using OBMEVAN.Data.IDAL.UDisk;
using OBMEVAN.Utils;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdUDiskModel;
using FingerVein = OBMEVAN.Data.Model.FingerVein;
using FaceTemp = OBMEVAN.Data.Model.FaceTemp;

namespace OBMEVAN.MachinesManager.UDisk
{
    public class StdUDiskDal : IUDataManager
    {
        /// <summary>
        /// 初始化数据文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public bool InitializeFiles(DirectoryInfo dir, Machines Machine)
        {
            string FullFileName = "";
            string[] tmpFiles = { "user.dat", "template.dat", "template.fp10", "template.fp10.1", "ssrface.dat", "biotemplate.dat" };
            for (int i = 0; i < tmpFiles.Length; i++)
            {
                FullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + tmpFiles[i];
                if ((Machine.FpVersion == 10 && tmpFiles[i] == "template.dat") ||
                   (Machine.FpVersion != 10 && (tmpFiles[i] == "template.fp10" || tmpFiles[i] == "template.fp10.1")))
                {
                    continue;
                }
                //创建文件并关闭
                new FileStream(FullFileName, FileMode.Create, FileAccess.Write).Close();
            }
            return true;
        }

        #region U盘导入

        /// <summary>
        /// 从U盘中导入用户
        /// </summary>
        /// <param name="lstUserInfo">用户数据集</param>
        /// <param name="PinWidth">导入Id宽度</param>
        /// <returns>成功导入数</returns>
        public int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false)
        {
            lstUserInfo = new List<UserInfo>();
            UserInfo tmpUserInfo;
            byte[] bytes;
            DirectoryInfo dir;
            string FullFileName = "";

            List<DriveInfo> listDrivers = RemovableDiskDataManager.GetRemovableDiskList();
            for (int k = 0; k < listDrivers.Count; k++)
            {
                dir = listDrivers[k].RootDirectory;
                FullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat";
                if (File.Exists(FullFileName))
                {
                    FileStream fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
                    bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();
                    if (IsTFT)
                    {
                        List<User_TFT> lstUser = StructureHelper.Bytes2StructList<User_TFT>(bytes);
                        for (int i = 0; i < lstUser.Count; i++)
                        {
                            tmpUserInfo = new UserInfo();
                            tmpUserInfo.UserId = (int)lstUser[i].PIN;
                            tmpUserInfo.CardNo = lstUser[i].CardNo != 0 ? lstUser[i].CardNo.ToString() : "";
                            tmpUserInfo.MorecardGroupId = lstUser[i].Group;
                            tmpUserInfo.Name = lstUser[i].Name;
                            tmpUserInfo.PassWord = lstUser[i].Password;
                            tmpUserInfo.BadgeNumber = !string.IsNullOrEmpty(lstUser[i].PIN2) ? (lstUser[i].PIN2 == "0" ? lstUser[i].PIN.ToString() : lstUser[i].PIN2) : lstUser[i].PIN.ToString();
                            tmpUserInfo.Privilege = lstUser[i].Privilege;
                            tmpUserInfo.TimeZones = string.Join(",", lstUser[i].TimeZones); //0:时间段不起用 1:时间段1 2:时间段2 3:时间段3
                            lstUserInfo.Add(tmpUserInfo);
                        }
                    }
                    else
                    {
                        List<UserBW> lstUser = StructureHelper.Bytes2StructList<UserBW>(bytes);
                        for (int i = 0; i < lstUser.Count; i++)
                        {
                            tmpUserInfo = new UserInfo();
                            tmpUserInfo.UserId = (int)lstUser[i].PIN;
                            tmpUserInfo.CardNo = lstUser[i].CardNo != 0 ? lstUser[i].CardNo.ToString() : "";
                            tmpUserInfo.MorecardGroupId = lstUser[i].Group;
                            tmpUserInfo.Name = lstUser[i].Name;
                            tmpUserInfo.PassWord = lstUser[i].Password;
                            tmpUserInfo.BadgeNumber = (lstUser[i].PIN2 == 0 ? lstUser[i].PIN : lstUser[i].PIN2).ToString();
                            switch (lstUser[i].Privilege)
                            {
                                case 14:
                                case 3:
                                    tmpUserInfo.Privilege = 3;
                                    break;
                                case 0:
                                    tmpUserInfo.Privilege = 0;
                                    break;
                            }
                            tmpUserInfo.TimeZones = lstUser[i].TimeZones.ToString(); //0:时间段不起用 1:时间段1 2:时间段2 3:时间段3
                            lstUserInfo.Add(tmpUserInfo);
                        }
                    }
                }
            }
            return lstUserInfo.Count;
        }

        /// <summary>
        /// 从U盘中导入指纹模版
        /// </summary>
        /// <param name="FpVersion">指纹版本</param>
        /// <param name="lstTemplate">指纹数据集</param>
        /// <returns>成功导入数</returns>
        public int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate)
        {
            lstTemplate = new List<Template>();
            int byteIndex, singleLength;
            string FullFileName = "";
            byte[] bytes, antiPassback, bytes10;
            Template10 tmpTemplate10;
            Template tmpTemplate;
            DirectoryInfo dir;

            List<DriveInfo> listDrivers = RemovableDiskDataManager.GetRemovableDiskList();
            for (int k = 0; k < listDrivers.Count; k++)
            {
                dir = listDrivers[k].RootDirectory;
                FullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + (FpVersion == 10 ? "template.fp10.1" : "template.dat");
                if (File.Exists(FullFileName))
                {
                    FileStream fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
                    bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();
                    if (FpVersion == 10)
                    {
                        for (byteIndex = 0; byteIndex + sizeof(ushort) <= bytes.Length; )
                        {
                            singleLength = BitConverter.ToUInt16(bytes, byteIndex);
                            if (singleLength < sizeof(ushort) || singleLength > bytes.Length - byteIndex)
                            {
                                break;
                            }
                            bytes10 = new byte[singleLength];
                            Array.Copy(bytes, byteIndex, bytes10, 0, singleLength);
                            tmpTemplate10 = new Template10(bytes10);
                            byteIndex += singleLength;
                            tmpTemplate = new Template();
                            tmpTemplate.FINGERID = (sbyte)(tmpTemplate10.FingerID & 0x0F);
                            tmpTemplate.Pin = tmpTemplate10.PIN.ToString();
                            tmpTemplate.TEMPLATE4 = tmpTemplate10.Template;
                            tmpTemplate.Valid = (int)tmpTemplate10.Valid;
                            tmpTemplate.Flag = (short)tmpTemplate10.Valid;
                            lstTemplate.Add(tmpTemplate);
                        }
                    }
                    else
                    {
                        bool isAntipass = true;
                        List<Template9> lstTemp = StructureHelper.Bytes2StructList<Template9>(bytes);
                        for (int i = 0; i < lstTemp.Count; i++)
                        {
                            tmpTemplate = new Template();
                            isAntipass = true;
                            for (int j = lstTemp[i].Size - 1; j > lstTemp[i].Size - 7; j--)
                            {
                                if (lstTemp[i].Template[j] != 0)
                                {
                                    isAntipass = false;
                                    break;
                                }
                            }
                            antiPassback = new byte[isAntipass ? (lstTemp[i].Size - 6) : lstTemp[i].Size];
                            Array.Copy(lstTemp[i].Template, antiPassback, antiPassback.Length);
                            tmpTemplate.FINGERID = (sbyte)(lstTemp[i].FingerID & 0x0F);
                            tmpTemplate.USERID = (int)lstTemp[i].PIN;
                            tmpTemplate.TEMPLATE3 = antiPassback;
                            tmpTemplate.Valid = (int)lstTemp[i].Valid;
                            tmpTemplate.Flag = (short)lstTemp[i].Valid;
                            lstTemplate.Add(tmpTemplate);
                        }
                    }
                }
            }
            return lstTemplate.Count;
        }

        /// <summary>
        /// 从U盘中导入指静脉模版
        /// </summary>
        /// <param name="lstFingerVein">指纹数据集</param>
        /// <returns>成功导入数</returns>
        public int ImportFingerVein(out List<FingerVein> lstFingerVein)
        {
            lstFingerVein = new List<FingerVein>();
            string FullFileName = "";
            byte[] bytes;
            FingerVein tmpFv;
            DirectoryInfo dir;

            List<DriveInfo> listDrivers = RemovableDiskDataManager.GetRemovableDiskList();
            for (int k = 0; k < listDrivers.Count; k++)
            {
                dir = listDrivers[k].RootDirectory;
                FullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "veintemplate";
                if (File.Exists(FullFileName))
                {
                    FileStream fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
                    bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();

                    List<OBMEVAN.Data.Model.StdUDiskModel.FingerVein> lstUserInfo = StructureHelper.Bytes2StructList<OBMEVAN.Data.Model.StdUDiskModel.FingerVein>(bytes);
                    for (int i = 0; i < lstUserInfo.Count; i++)
                    {
                        tmpFv = new FingerVein();
                        tmpFv.UserID = (int)lstUserInfo[i].UserID;
                        tmpFv.Pin = System.Text.Encoding.Default.GetString(lstUserInfo[i].PIN2).TrimEnd().Replace("\0", null);
                        tmpFv.FingerID = (int)lstUserInfo[i].FingerID;
                        tmpFv.Size = (int)lstUserInfo[i].Size;
                        tmpFv.Fv_ID_Index = lstUserInfo[i].fvIndex;
                        tmpFv.Template = lstUserInfo[i].Template;
                        lstFingerVein.Add(tmpFv);
                    }
                }
            }
            return lstFingerVein.Count;
        }

        /// <summary>
        /// 从U盘中导入多生物模版
        /// </summary>
        /// <param name="lstBioTemplate"></param>
        /// <param name="verifyType"></param>
        /// <returns>成功导入数</returns>
        public int ImportBioTemplate(BioTemplateType bioTemplateType, out List<BioTemplate> lstBioTemplate)
        {
            lstBioTemplate = new List<BioTemplate>();
            try
            {
                string FullFileName = "";
                BioTemplate tmpBioTemplate;
                DirectoryInfo dir;

                List<DriveInfo> listDrivers = RemovableDiskDataManager.GetRemovableDiskList();
                for (int k = 0; k < listDrivers.Count; k++)
                {
                    dir = listDrivers[k].RootDirectory;
                    FullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "biotemplate.dat";
                    if (File.Exists(FullFileName))
                    {
                        StreamReader tmpsr = new StreamReader(FullFileName, Encoding.Default);
                        //加载原始数据
                        string s;
                        while ((s = tmpsr.ReadLine()) != null)
                        {
                            if (string.IsNullOrWhiteSpace(s))
                                continue;
                            tmpBioTemplate = new BioTemplate();
                            string[] tmpitem = s.Split("\t\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            foreach (string item in tmpitem)
                            {
                                string[] items = item.Split('=');
                                if (items == null || items.Length < 2)
                                    continue;
                                switch (items[0].ToLower())
                                {
                                    case "pin":
                                        tmpBioTemplate.BadgeNumber = items[1];
                                        break;
                                    case "no":
                                        tmpBioTemplate.TemplateNO = Convert.ToInt32(items[1]);
                                        break;
                                    case "index":
                                        tmpBioTemplate.TemplateNOIndex = Convert.ToInt32(items[1]);
                                        break;
                                    case "valid":
                                        tmpBioTemplate.ValidFlag = items[1];
                                        break;
                                    case "duress":
                                        tmpBioTemplate.IsDuress = items[1];
                                        break;
                                    case "type":
                                        tmpBioTemplate.BioType = Convert.ToInt32(items[1]);
                                        break;
                                    case "majorver":
                                        if (string.IsNullOrWhiteSpace(tmpBioTemplate.Version))
                                        {
                                            tmpBioTemplate.Version = items[1];
                                        }
                                        else
                                        {
                                            tmpBioTemplate.Version = items[1] + "." + tmpBioTemplate.Version;
                                        }
                                        break;
                                    case "minorver":
                                        if (string.IsNullOrWhiteSpace(tmpBioTemplate.Version))
                                        {
                                            tmpBioTemplate.Version = items[1];
                                        }
                                        else
                                        {
                                            tmpBioTemplate.Version += ("." + items[1]);
                                        }
                                        break;
                                    case "format":
                                        tmpBioTemplate.DataFormat = Convert.ToInt32(items[1]);
                                        break;
                                    case "tmp":
                                        tmpBioTemplate.TemplateData = items[1];
                                        for (int i = 2; i < items.Length; i++)
                                        {
                                            tmpBioTemplate.TemplateData += "=";
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            if (tmpBioTemplate != null && !string.IsNullOrWhiteSpace(tmpBioTemplate.BadgeNumber))
                            {
                                if (!tmpBioTemplate.nOldType.HasValue)
                                {
                                    tmpBioTemplate.nOldType = 0;
                                }
                                lstBioTemplate.Add(tmpBioTemplate);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogServer.WriteLog("ImportBioTemplate:" + ex.Message, ex);
            }
            return lstBioTemplate.Count;
        }

        /// <summary>
        /// 从U盘中导入人脸模版
        /// </summary>
        /// <param name="lstFaceTemp">人脸数据集</param>
        /// <returns>成功导入数</returns>
        public int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp)
        {
            lstFaceTemp = new List<FaceTemp>();
            string FullFileName = "";
            byte[] bytes;
            FaceTemp tmpFaceTemp;
            DirectoryInfo dir;

            List<DriveInfo> listDrivers = RemovableDiskDataManager.GetRemovableDiskList();
            for (int k = 0; k < listDrivers.Count; k++)
            {
                dir = listDrivers[k].RootDirectory;
                FullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat";
                if (File.Exists(FullFileName))
                {
                    FileStream fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
                    bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();

                    List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> fts = StructureHelper.Bytes2StructList<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>(bytes);
                    for (int i = 0; i < fts.Count; i++)
                    {
                        tmpFaceTemp = new FaceTemp();
                        tmpFaceTemp.ActiveTime = (int)fts[i].ActiveTime;
                        tmpFaceTemp.FaceId = (int)fts[i].FaceID;
                        tmpFaceTemp.Reserve = (int)fts[i].Reserve;
                        tmpFaceTemp.Size = (int)fts[i].Size;
                        tmpFaceTemp.Template = fts[i].Face;
                        tmpFaceTemp.UserId = (int)fts[i].PIN;
                        tmpFaceTemp.Valid = (int)fts[i].Valid;
                        tmpFaceTemp.VFCOUNT = (int)fts[i].VfCount;
                        tmpFaceTemp.FaceType = (byte)1;
                        lstFaceTemp.Add(tmpFaceTemp);
                    }
                }
            }
            return lstFaceTemp.Count;
        }

        /// <summary>
        /// 设备的验证方式码转为 VerifiedType: UserExtFmt 大于 0 时原样, 否则 0 密码, 1 指纹, 2 卡
        /// </summary>
        public static VerifiedType ToVerifiedType(int tempVeriType, Machines Machine)
        {
            VerifiedType verified;
            if (Machine.UserExtFmt > 0)
            {
                verified = (tempVeriType >= 0 && tempVeriType <= 20) ? (VerifiedType)tempVeriType : VerifiedType.None;
            }
            else
            {
                switch (tempVeriType)
                {
                    case 0://密码
                        verified = VerifiedType.Pwd;
                        break;
                    case 1://指纹
                        verified = VerifiedType.FP;
                        break;
                    case 2://卡
                        verified = VerifiedType.Card;
                        break;
                    default:
                        verified = VerifiedType.None;
                        break;
                }
            }
            return verified;
        }

        /// <summary>
        /// 从指定目录导入出入记录文件
        /// </summary>
        /// <param name="FullFileName">指定的出入记录文件</param>
        /// <param name="lstTransaction">出入记录数据集</param>
        /// <param name="Machine">导入设备信息</param>
        /// <returns>成功导入数</returns>
        public int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, Machines Machine)
        {
            lstTransaction = new List<ObjTransAction>();
            int InOutState, EventState, tmpState;
            string[] Contents;
            ObjTransAction tmpTransAction;
            foreach (string Content in File.ReadAllText(FullFileName).Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                Contents = Content.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (Contents.Length >= 6)
                {
                    tmpTransAction = new ObjTransAction();
                    tmpTransAction.Pin = Contents[0].Trim();
                    tmpTransAction.Time_second = Contents[1].Trim();
                    tmpTransAction.InOutState = Contents[3].Trim();
                    int tempVeriType;
                    int.TryParse(Contents[4].Trim(), out tempVeriType);
                    tmpTransAction.Verified = ToVerifiedType(tempVeriType, Machine);
                    tmpTransAction.Cardno = "";
                    tmpTransAction.DoorID = "1";
                    int.TryParse(tmpTransAction.InOutState, out tmpState);
                    tmpTransAction.EventType = (tmpState == 7) ? EventType.InputExecuted : EventType.ValidPunch;
                    switch (tmpState)
                    {
                        case 0://Check-In
                        case 3://Overtime-In
                        case 4://Switch-to-On
                            InOutState = (int)InOutCodeType.EntryRecord;
                            break;
                        case 1://Check-Out
                        case 2://Overtime-Out
                        case 5://Switch-to-Off
                            InOutState = (int)InOutCodeType.LeaveRecord;
                            break;
                        default:
                            InOutState = (int)InOutCodeType.OtherRecord;
                            break;
                    }
                    EventState = (tmpState << 4) | InOutState;
                    tmpTransAction.InOutState = (EventState).ToString();
                    lstTransaction.Add(tmpTransAction);
                }
            }
            return lstTransaction.Count;
        }

        #endregion

        #region U盘导出

        /// <summary>
        /// 导出用户信息到U盘
        /// </summary>
        /// <param name="lstUserInfo">待导出用户信息集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine, Dictionary<int, AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ = true)
        {
            UserInfo tmpUserInfo;
            byte[] bytes;
            if (Machine.IsTFTMachine)
            {
                int tmpPrivilege;
                List<User_TFT> lstUser = new List<User_TFT>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    tmpUserInfo = lstUserInfo[i];
                    User_TFT tmpUser;
                    tmpUser = new User_TFT();
                    if (!string.IsNullOrEmpty(tmpUserInfo.CardNo)) { tmpUser.CardNo = uint.Parse(tmpUserInfo.CardNo); }
                    tmpUser.Group = 1;
                    tmpUser.Name = tmpUserInfo.Name;
                    tmpUser.Password = tmpUserInfo.PassWord;
                    tmpUser.PIN = (ushort)tmpUserInfo.UserId;
                    tmpUser.PIN2 = tmpUserInfo.BadgeNumber;
                    if (useDefaultTZ)
                    {
                        tmpUser.TimeZones = new ushort[] { 1, 0, 0, 1 };
                    }
                    else
                    {
                        if (dicUserId_TimeSeg.ContainsKey(tmpUserInfo.UserId))
                        {
                            //分子数据到TimeZones
                            AccTimeseg tmpSeg = dicUserId_TimeSeg[tmpUserInfo.UserId];
                            tmpUser.TimeZones = new ushort[] { (ushort)tmpSeg.TimeZone1Id, (ushort)tmpSeg.TimeZone2Id, (ushort)tmpSeg.TimeZone3Id, 1 };
                        }
                        else
                        {
                            tmpUser.TimeZones = new ushort[] { 1, 0, 0, 1 };
                        }
                    }
                    switch (tmpUserInfo.Privilege)
                    {
                        case 14:
                        case 3:
                            tmpPrivilege = 14;
                            break;
                        case 0:
                        default:
                            tmpPrivilege = 0;
                            break;
                    }
                    tmpUser.Privilege = (byte)tmpPrivilege;
                    lstUser.Add(tmpUser);
                }
                bytes = StructureHelper.Struct2Bytes<User_TFT>(lstUser);
                WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat");
            }
            else
            {
                List<UserBW> lstUser = new List<UserBW>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    tmpUserInfo = lstUserInfo[i];
                    UserBW tmpUser;
                    tmpUser = new UserBW();
                    if (!string.IsNullOrEmpty(tmpUserInfo.CardNo)) { tmpUser.CardNo = uint.Parse(tmpUserInfo.CardNo); }
                    tmpUser.Group = 1;
                    tmpUser.Name = tmpUserInfo.Name;
                    tmpUser.Password = tmpUserInfo.PassWord;
                    tmpUser.PIN = (ushort)tmpUserInfo.UserId;
                    tmpUser.PIN2 = uint.Parse(tmpUserInfo.BadgeNumber);
                    tmpUser.Privilege = (byte)tmpUserInfo.Privilege;
                    if (useDefaultTZ)
                    {
                        tmpUser.TimeZones = 0x0001;
                    }
                    else
                    {
                        if (dicUserId_TimeSeg.ContainsKey(tmpUserInfo.UserId))
                        {
                            //分子数据到TimeZones
                            AccTimeseg tmpSeg = dicUserId_TimeSeg[tmpUserInfo.UserId];
                            tmpUser.Group = (byte)((tmpSeg.TimeZone3Id & 0x0030) | tmpUser.Group);
                            tmpUser.TimeZones = (ushort)(((tmpSeg.TimeZone3Id << 12) & 0xF000) + ((tmpSeg.TimeZone2Id << 6) & 0x0FC0) + (tmpSeg.TimeZone1Id & 0x003F));
                        }
                        else
                        {
                            tmpUser.TimeZones = 0x0001;
                        }
                    }
                    lstUser.Add(tmpUser);
                }
                bytes = StructureHelper.Struct2Bytes<UserBW>(lstUser);
                WriteData2File(bytes, dir.FullName + "\\user.dat");
            }

            return lstUserInfo.Count;
        }

        /// <summary>
        /// 从指纹数据库中导出指纹模版数据到U盘
        /// </summary>
        /// <param name="lstFPTemplate">导出指纹数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] bytes;
            int pos, t = 0, n = 0;
            Template tmpTemplate;
            List<byte[]> bytesTemp;
            if (Machine.FpVersion == 10)
            {
                bytesTemp = new List<byte[]>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    tmpTemplate = lstFPTemplate[i];
                    if (tmpTemplate.TEMPLATE4 != null)
                    {
                        Template10 tmpTemplate10 = new Template10();
                        tmpTemplate10.FingerID = (byte)(tmpTemplate.FINGERID | (tmpTemplate.Flag == 3 ? 0x10 : 0x00));
                        tmpTemplate10.PIN = (ushort)tmpTemplate.USERID;
                        tmpTemplate10.Template = tmpTemplate.TEMPLATE4;
                        tmpTemplate10.Valid = (byte)(tmpTemplate.Flag);
                        t += tmpTemplate10.Size;
                        bytes = tmpTemplate10.ToByteArray();
                        bytesTemp.Add(bytes);
                        n++;
                    }
                }
                bytes = new byte[t];
                pos = 0;
                for (int i = 0; i < bytesTemp.Count; i++)
                {
                    Array.Copy(bytesTemp[i], 0, bytes, pos, bytesTemp[i].Length);
                    pos += bytesTemp[i].Length;
                }
                //写文件
                WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.fp10.1");
                return n;
            }
            else
            {
                List<Template9> lstTemp = new List<Template9>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    tmpTemplate = lstFPTemplate[i];
                    if (tmpTemplate.TEMPLATE3 != null)
                    {
                        Template9 tmpTemp;
                        tmpTemp = new Template9();
                        tmpTemp.FingerID = (byte)(tmpTemplate.FINGERID | (tmpTemplate.Flag == 3 ? 0x10 : 0x00));
                        tmpTemp.PIN = (ushort)tmpTemplate.USERID;
                        tmpTemp.Template = tmpTemplate.TEMPLATE3;
                        tmpTemp.Size = (ushort)tmpTemplate.TEMPLATE3.Length;
                        tmpTemp.Valid = (byte)(tmpTemplate.Flag);
                        lstTemp.Add(tmpTemp);
                    }
                }
                bytes = StructureHelper.Struct2Bytes<Template9>(lstTemp);
                //写文件
                WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.dat");
                return lstTemp.Count;
            }
        }

        /// <summary>
        /// 导出指纹模版数据到U盘
        /// </summary>
        /// <param name="lstFPTemplate">导出指纹数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportFingerPrintTemplate(List<BioTemplate> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] bytes;
            int pos, t = 0, n = 0;
            BioTemplate tmpTemplate;
            List<byte[]> bytesTemp;
            if (Machine.FpVersion == 10)
            {
                bytesTemp = new List<byte[]>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    tmpTemplate = lstFPTemplate[i];
                    if (tmpTemplate.TemplateData != null)
                    {
                        Template10 tmpTemplate10 = new Template10();
                        tmpTemplate10.FingerID = (byte)(tmpTemplate.TemplateNO | (tmpTemplate.IsDuress == "1" ? 0x10 : 0x00));
                        tmpTemplate10.PIN = (ushort)tmpTemplate.UserID;
                        tmpTemplate10.Template = Convert.FromBase64String(tmpTemplate.TemplateData);
                        tmpTemplate10.Valid = (byte)(tmpTemplate.ValidFlag == "0" ? 0 : 1);
                        t += tmpTemplate10.Size;
                        bytes = tmpTemplate10.ToByteArray();
                        bytesTemp.Add(bytes);
                        n++;
                    }
                }
                bytes = new byte[t];
                pos = 0;
                for (int i = 0; i < bytesTemp.Count; i++)
                {
                    Array.Copy(bytesTemp[i], 0, bytes, pos, bytesTemp[i].Length);
                    pos += bytesTemp[i].Length;
                }
                //写文件
                WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.fp10.1");
                return n;
            }
            else
            {
                List<Template9> lstTemp = new List<Template9>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    tmpTemplate = lstFPTemplate[i];
                    if (tmpTemplate.TemplateData != null)
                    {
                        Template9 tmpTemp;
                        tmpTemp = new Template9();
                        tmpTemp.FingerID = (byte)(tmpTemplate.TemplateNO | (tmpTemplate.IsDuress == "1" ? 0x10 : 0x00));
                        tmpTemp.PIN = (ushort)tmpTemplate.UserID;
                        tmpTemp.Template = Convert.FromBase64String(tmpTemplate.TemplateData);
                        tmpTemp.Size = (ushort)tmpTemp.Template.Length;
                        tmpTemp.Valid = (byte)(tmpTemplate.ValidFlag == "0" ? 0 : 1);
                        lstTemp.Add(tmpTemp);
                    }
                }
                bytes = StructureHelper.Struct2Bytes<Template9>(lstTemp);
                //写文件
                WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.dat");
                return lstTemp.Count;
            }
        }

        /// <summary>
        /// 从指静脉数据库中导出指静脉模版数据到U盘
        /// </summary>
        /// <param name="lstFVTemplate">导出指静脉数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] bytes;
            int pin;
            FingerVein tmpTemplate;
            OBMEVAN.Data.Model.StdUDiskModel.FingerVein tmpTemp;
            List<OBMEVAN.Data.Model.StdUDiskModel.FingerVein> fingers = new List<OBMEVAN.Data.Model.StdUDiskModel.FingerVein>();
            List<string> allPin = new List<string>();
            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                tmpTemplate = lstFVTemplate[i];

                tmpTemp = new OBMEVAN.Data.Model.StdUDiskModel.FingerVein();
                pin = i + 1;
                tmpTemp.UserID = (uint)pin;
                tmpTemp.PIN2 = System.Text.ASCIIEncoding.Default.GetBytes(tmpTemplate.Pin.PadRight(24, '\0').ToCharArray());
                tmpTemp.FingerID = (byte)tmpTemplate.FingerID;
                tmpTemp.Valid = (byte)tmpTemplate.Valid;
                tmpTemp.Size = (ushort)tmpTemplate.Size;
                tmpTemp.fvIndex = tmpTemplate.Fv_ID_Index;
                tmpTemp.Template = tmpTemplate.Template;
                fingers.Add(tmpTemp);
                if (!allPin.Contains(tmpTemplate.Pin))
                    allPin.Add(tmpTemplate.Pin);
            }
            bytes = StructureHelper.Struct2Bytes<OBMEVAN.Data.Model.StdUDiskModel.FingerVein>(fingers);

            //写文件
            WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "veintemplate");
            return allPin.Count;
        }

        /// <summary>
        /// 导出指静脉模版数据到U盘
        /// </summary>
        /// <param name="lstFVTemplate">导出指静脉数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportFingerVeinTemplate(List<BioTemplate> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            int ret;
            DataTable dt;
            BioTemplate tmpTemplate;
            int n = 0;
            List<int> tmpLstFingerNo;
            Dictionary<int, List<int>> dicUserIdFingerNo = new Dictionary<int, List<int>>();
            dt = new DataTable();
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("No", typeof(string));
            dt.Columns.Add("Index", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Duress", typeof(string));
            dt.Columns.Add("Type", typeof(string));
            dt.Columns.Add("MajorVer", typeof(string));
            dt.Columns.Add("MinorVer", typeof(string));
            dt.Columns.Add("Format", typeof(string));
            dt.Columns.Add("Tmp", typeof(string));
            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                tmpTemplate = lstFVTemplate[i];
                if (tmpTemplate.TemplateData != null)
                {
                    DataRow dr = dt.NewRow();
                    dr["Pin"] = tmpTemplate.BadgeNumber;
                    dr["No"] = tmpTemplate.TemplateNO;
                    dr["Index"] = tmpTemplate.TemplateNOIndex;
                    dr["Valid"] = tmpTemplate.ValidFlag;
                    dr["Duress"] = tmpTemplate.IsDuress;
                    dr["Type"] = tmpTemplate.BioType;
                    string[] ver = tmpTemplate.Version.Split('.');
                    if (ver != null)
                        dr["MajorVer"] = ver[0];
                    if (ver != null && ver.Length >= 2)
                        dr["MinorVer"] = ver[1];
                    dr["Format"] = tmpTemplate.DataFormat;
                    dr["Tmp"] = tmpTemplate.TemplateData;
                    dt.Rows.Add(dr);

                    if (!dicUserIdFingerNo.ContainsKey(lstFVTemplate[i].UserID))
                    {
                        n++;
                        tmpLstFingerNo = new List<int>();
                        tmpLstFingerNo.Add(lstFVTemplate[i].TemplateNO);
                        dicUserIdFingerNo.Add(lstFVTemplate[i].UserID, tmpLstFingerNo);
                    }
                    else
                    {
                        tmpLstFingerNo = dicUserIdFingerNo[lstFVTemplate[i].UserID];
                        if (!tmpLstFingerNo.Contains(lstFVTemplate[i].TemplateNO))
                        {
                            n++;
                            tmpLstFingerNo.Add(lstFVTemplate[i].TemplateNO);
                        }
                    }
                }
            }
            ret = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FingerVein, dt, dir);
            return ret < 0 ? ret : n;
        }

        /// <summary>
        /// 导出人脸模版数据到U盘
        /// </summary>
        /// <param name="lstFaceTemplate">人脸数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] bytes;
            ushort pin;
            FaceTemp tmpTemplate;
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstTemp = new List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>();
            List<ushort> allPin = new List<ushort>();
            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                tmpTemplate = lstFaceTemplate[i];
                if (tmpTemplate.UserId <= 65535)
                {
                    pin = (ushort)tmpTemplate.UserId;
                    OBMEVAN.Data.Model.StdUDiskModel.FaceTemp tmpTemp;
                    tmpTemp = new OBMEVAN.Data.Model.StdUDiskModel.FaceTemp();
                    tmpTemp.ActiveTime = (uint)tmpTemplate.ActiveTime;
                    tmpTemp.Face = tmpTemplate.Template;
                    tmpTemp.FaceID = (byte)tmpTemplate.FaceId;
                    tmpTemp.PIN = pin;
                    tmpTemp.Reserve = (ushort)tmpTemplate.Reserve;
                    tmpTemp.Valid = (byte)tmpTemplate.Valid;
                    tmpTemp.VfCount = (uint)tmpTemplate.VFCOUNT;
                    lstTemp.AddRange(FaceDataConverter.DBFace2StdUFace(tmpTemplate));
                    if (!allPin.Contains(pin))
                        allPin.Add(pin);
                }
            }
            bytes = StructureHelper.Struct2Bytes<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>(lstTemp);

            //写文件
            WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat");
            return allPin.Count;
        }

        /// <summary>
        /// 导出人脸模版数据到U盘BIO模板
        /// </summary>
        /// <param name="lstBioTemplate">人脸数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportFaceTemplate(List<BioTemplate> lstBioTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] bytes;
            BioTemplate tmpTemplate;
            List<string> allPin = new List<string>();
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstTemp = new List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>();
            for (int i = 0; i < lstBioTemplate.Count; i++)
            {
                tmpTemplate = lstBioTemplate[i];
                if (tmpTemplate.UserID <= 65535)
                {
                    FaceTemp tmpTemp = new FaceTemp();
                    tmpTemp.ActiveTime = 0;
                    tmpTemp.Template = Convert.FromBase64String(tmpTemplate.TemplateData);
                    tmpTemp.Size = tmpTemp.Template.Length;
                    tmpTemp.UserId = tmpTemplate.UserID;
                    tmpTemp.FaceId = 0;
                    tmpTemp.Pin = tmpTemplate.BadgeNumber;
                    tmpTemp.Reserve = 0;
                    tmpTemp.Valid = (byte)(tmpTemplate.ValidFlag == "0" ? 0 : 1);
                    tmpTemp.VFCOUNT = 0;
                    lstTemp.AddRange(FaceDataConverter.DBFace2StdUFace(tmpTemp));
                    if (!allPin.Contains(tmpTemplate.BadgeNumber))
                        allPin.Add(tmpTemplate.BadgeNumber);
                }
            }
            bytes = StructureHelper.Struct2Bytes<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>(lstTemp);

            //写文件
            WriteData2File(bytes, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat");
            return allPin.Count;
        }

        /// <summary>
        /// 导出多生物模版到U盘 BIODATA.DAT
        /// </summary>
        /// <param name="lstBioTemplate"></param>
        /// <param name="bioTemplateType"></param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns></returns>
        public int ExportBioTemplateData(List<BioTemplate> lstBioTemplate, BioTemplateType bioTemplateType, DirectoryInfo dir, Machines Machine)
        {
            try
            {
                int n = 0;
                List<int> tmpLstFingerNo;
                string tmpDataFormat = string.Empty;
                string[] aryVersion;
                StringBuilder sb;
                Dictionary<int, List<int>> dicUserIdFingerNo = new Dictionary<int, List<int>>();
                foreach (BioTemplate tmpBioTemplate in lstBioTemplate)
                {
                    aryVersion = tmpBioTemplate.Version.Split('.');
                    sb = new StringBuilder();
                    sb.Append(string.Format("Pin={0}\tNo={1}\tIndex={2}\tValid={3}\tDuress={4}\tType={5}\tMajorVer={6}\tMinorVer={7}\tFormat={8}\tTmp={9}\r\n"
                            , tmpBioTemplate.BadgeNumber, tmpBioTemplate.TemplateNO, tmpBioTemplate.TemplateNOIndex, tmpBioTemplate.ValidFlag
                            , tmpBioTemplate.IsDuress, (int)bioTemplateType, aryVersion[0], aryVersion.Length >= 2 ? aryVersion[1] : "0", tmpBioTemplate.DataFormat, tmpBioTemplate.TemplateData));
                    tmpDataFormat += sb.ToString();
                    if (!dicUserIdFingerNo.ContainsKey(tmpBioTemplate.UserID))
                    {
                        n++;
                        tmpLstFingerNo = new List<int>();
                        tmpLstFingerNo.Add(tmpBioTemplate.TemplateNO);
                        dicUserIdFingerNo.Add(tmpBioTemplate.UserID, tmpLstFingerNo);
                    }
                    else
                    {
                        tmpLstFingerNo = dicUserIdFingerNo[tmpBioTemplate.UserID];
                        if (!tmpLstFingerNo.Contains(tmpBioTemplate.TemplateNO) && bioTemplateType != BioTemplateType.Face)
                        {
                            n++;
                            tmpLstFingerNo.Add(tmpBioTemplate.TemplateNO);
                        }
                    }
                }
                byte[] theText = System.Text.Encoding.Default.GetBytes(tmpDataFormat);
                WriteData2File(theText, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "biotemplate.dat");
                return n;
            }
            catch (Exception ex)
            {
                LogServer.WriteLog("ExportBioTemplateData:" + ex.Message, true);
                return 0;
            }
        }

        /// <summary>
        /// 导出使用权限数据到U盘
        /// </summary>
        /// <param name="lstUserAuthorize">使用权限数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 导出时间段数据到U盘
        /// </summary>
        /// <param name="lstTimeZone">时间段数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 导出节假日数据到U盘
        /// </summary>
        /// <param name="lstHoliday">节假日数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 导出首卡开门数据到U盘
        /// </summary>
        /// <param name="lstFirstCard">首卡开门数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 导出多卡开门数据到U盘
        /// </summary>
        /// <param name="lstMultimCard">多卡开门数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 导出互锁开门数据到U盘
        /// </summary>
        /// <param name="lstInOutFun">互锁开门数据集</param>
        /// <param name="dir"></param>
        /// <param name="Machine"></param>
        /// <returns>导出成功数</returns>
        public int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 数据写入文件
        /// </summary>
        /// <param name="data">待写入数据</param>
        /// <param name="FullFileName">写入目标文件完整路径</param>
        void WriteData2File(byte[] data, string FullFileName)
        {
            FileStream fs = new FileStream(FullFileName, FileMode.Create, FileAccess.Write);
            fs.Write(data, 0, data.Length);
            fs.Close();
        }

        #endregion
    }
}
