using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Utils;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// Reads and writes controller settings through m_devServer. Every public method returns the
    /// device call's result, or -999 when nothing could be sent.
    /// </summary>
    public class DeviceParamDal : BaseServer, IDeviceParam
    {
        /// <summary>
        /// Never set in this class, so the replies are logged only if isPrint is set to true
        /// elsewhere.
        /// </summary>
        private static bool isPrint;
        public DeviceParamDal(IApplication ia) : base(ia) { }

        /// <summary>
        /// Returned when m_devServer or a required argument is null, or when the request is
        /// rejected before it is sent.
        /// </summary>
        private int m_errorNo = -999;

        /// <summary>
        /// 获取设备通讯参数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int GetBaseParam(ObjDeviceParam model)
        {
             StringBuilder resultStr;
          
            int result = m_errorNo;
            if (m_devServer != null && model != null)
            {
                // Every call allocates a 10 MB buffer, and the device writes its reply into it
                // starting at the first byte.
                int bufferSize = 1024 * 1024 * 10;
                byte[] buffer = new byte[bufferSize];
                string strName = "~SerialNumber,FirmVer,RS232BaudRate,~DeviceName,LockCount,ReaderCount,AuxInCount,AuxOutCount,MachineType,~IsOnlyRFMachine,~MaxUserCount,~MaxAttLogCount,~MaxUserFingerCount,MThreshold,~ZKFPVersion,BackupTime,Door4ToDoor2,IPAddress,GATEIPAddress,NetMask,SimpleEventType,FvFunOn,PC485AsInbio485,MasterInbio485,DeviceID,~CardFormatFunOn,~Ext485ReaderFunOn";

                // The return value of the first read decides the method's result. The follow-up
                // queries never change it.
                result = m_devServer.GetDeviceParam(ref buffer[0], bufferSize, strName);
                if (result >= 0)
                {
                    resultStr = new StringBuilder();
                    // GetDataBuffer is called with false here, as in GetParamsValues, while the
                    // door and Wi-Fi readers use its default. Keep the flag when moving code
                    // between them.
                    buffer = DataConvert.GetDataBuffer(buffer, false);
                    string text = Encoding.Default.GetString(buffer);
                    // Parameters collects every reply with "~" removed and a comma after each
                    // block, so blocks join as "a=1,b=2,c=3,". The final comma is removed further
                    // down.
                    resultStr.AppendFormat("{0}{1}",
                       text.Replace("~", ""), text.EndsWith(",") ? "" : ",");
                    if (isPrint)
                    {
                        LogServer.WriteLog(text, true);
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        // InitModel is given tab-separated pairs here. The later replies are
                        // passed on with their commas left as they are.
                        text = text.Replace(",", "\t");
                        DataConvert.InitModel(model, text);

                        //获取设备的fun参数
                        string fun;
                        // Each follow-up query runs only when the first reply had text. Each one
                        // fills the model only if it succeeded and returned something other than
                        // blanks, so a failed query leaves earlier values in place.
                        int funResult = GetParamsValues("~RFCardOn,FaceFunOn,CompatOldFirmware,FingerFunOn,VerifyStyles,EventTypes,PC485AsInbio485,MasterInbio485,RS232BaudRate,RS485On,RS232On,~CardFormatFunOn,ExtAuxBoardFunOn,MaxExtLockCount,MaxExtReaderCount,MaxExtAuxInCount,MaxExtAuxOutCount,Language,WGCardWithSiteCode", out fun);
                        if (isPrint)
                        {
                            LogServer.WriteLog(fun, true);
                        }
                        if (funResult >= 0 && fun != null && "" != fun.Trim())
                        {
                          
                            resultStr.AppendFormat("{0}{1}",
                     fun.Replace("~", ""), fun.EndsWith(",") ? "" : ",");
                            DataConvert.InitModel(model, fun);
                        }


                        //获取设备的Machine类型
                        int machineResult =
                            GetParamsValues("MachineType,BiometricType,BiometricVersion,BiometricMaxCount,BiometricUsedCount",
                                out fun);
                        if (isPrint)
                        {
                            LogServer.WriteLog(fun, true);
                        }
                        if (machineResult >= 0 && fun != null && "" != fun.Trim())
                        {

                         
                            resultStr.AppendFormat("{0}{1}",
                     fun.Replace("~", ""), fun.EndsWith(",") ? "" : ",");
                            DataConvert.InitModel(model, fun);
                        }

                        //获取设备的MachinePlatForm参数  
                        int platFormResult =
                            GetParamsValues("ReaderEncryptFunOn,ReaderEncrypt,InfoHideFunOn,InfoHide",
                                out fun);
                        if (isPrint)
                        {
                            LogServer.WriteLog(fun, true);
                        }
                        if (platFormResult >= 0 && fun != null && "" != fun.Trim())
                        {
                            resultStr.AppendFormat("{0}{1}",
                    fun.Replace("~", ""), fun.EndsWith(",") ? "" : ",");
                            DataConvert.InitModel(model, fun);
                        }
                    }
                    // Removes the single trailing comma left by the last appended block before
                    // storing the result in Parameters.
                    if (resultStr != null && resultStr.Length > 0)
                    {
                        if (resultStr[resultStr.Length - 1] == ',')
                        {
                            resultStr.Remove(resultStr.Length - 1, 1);
                        }
                        model.Parameters= resultStr.ToString();
                    }
                }
                // Drops the reference to the 10 MB buffer so it can be reclaimed after the call.
                buffer = null;
            }
            return result;
        }

        /// <summary>
        /// 获取设备的biometric参数
        /// </summary>
        /// <param name="model">参数模型</param>
        /// <param name="biometricParam">biometric参数名</param>
        private void GetBiometricParam(ObjDeviceParam model, string biometricParam)
        {
            string biometricResult = string.Empty;

            int bioResult = GetParamsValues(biometricParam, out biometricResult);
           
            if (bioResult >= 0 && biometricResult != null && "" != biometricResult.Trim())
            {
                // Cuts the reply at the first NUL character, but only when that NUL is not at the
                // start of the text.
                int i = biometricResult.IndexOf('\0');
                if (i > 0)
                {
                    biometricResult = biometricResult.Substring(0, i);
                }

                // Expects "name=value" and keeps the text after the first "=". With more than one
                // "=", anything after the second "=" is dropped.
                string[] arr = biometricResult.Split('=');
                if (arr.Length >= 2)
                {
                    // The parameter name is matched without regard to case. Names not listed here
                    // leave the model untouched.
                    switch (biometricParam.ToLower())
                    {
                        case "biometrictype":
                            model.BiometricType = arr[1];
                            break;
                        case "biometricversion":
                            model.BiometricVersion = arr[1];
                            break;
                        case "biometricmaxcount":
                            model.BiometricMaxCount = arr[1];
                            break;
                        case "biometricusedcount":
                            model.BiometricUsedCount = arr[1];
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// 获取WiFi参数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int GetWifiInfo(ObjDeviceWifi model)
        {
                int result = m_errorNo;
                int bufferSize = 1024 * 1024 * 10;
                byte[] buffer = new byte[bufferSize];
                string strName = "WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,WIFI,WirelessOn";

                // Unlike the other readers, this one does not check m_devServer or model for null.
                result = m_devServer.GetDeviceParam(ref buffer[0], bufferSize, strName);
                if (result >= 0)
                {
                    buffer = DataConvert.GetDataBuffer(buffer);
                    string text = Encoding.Default.GetString(buffer);
                    text = text.Replace(",", "\t");
                    DataConvert.InitModel(model, text);
                    // WirelessDHCP is forced to 0 after parsing, so any value read from the reply
                    // is replaced.
                    model.WirelessDHCP = 0;
                }
              

            return result;
        }
        /// <summary>
        /// 设置WiFi
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int SetWifiInfo(ObjDeviceWifi model)
        {
            int result = m_errorNo;
            string commu_Mode = "UDP";
            string commu_KeyPath;
            commu_KeyPath = "255.255.255.255";
            string strValue = "MAC=" + model.MAC;
            strValue += ",WirelessSSID=" + model.WirelessSSID;
            strValue += ",WirelessKey=" + model.WirelessKey;
            strValue += ",WirelessAddr=" + model.WirelessAddr;
            strValue += ",WirelessMask=" + model.WirelessMask;
            strValue += ",WirelessGateWay=" + model.WirelessGateWay;
            // The new Wi-Fi settings are sent over UDP to the broadcast address. The device is
            // picked by the MAC at the front of the string, not through the current connection.
            result = m_devServer.ModifyIPAddress(commu_Mode, commu_KeyPath, strValue);
            return result;
        }

        /// <summary>
        /// 获取设备调试信息
        /// </summary>
        /// <param name="model"></param> 
        public void GetDebugInfo(ObjDeviceParam model)
        {
            // Logs the full call stack only when the fingerprint version is anything other than
            // "10". This is a trace of who called, not device data.
            if (model.ZKFPVersion != "10")
            {
                StringBuilder sbInfo = new StringBuilder();

                sbInfo.AppendFormat("{0} FPVersion: {1} Call stack =>\r\n", model.IPAddress, model.ZKFPVersion);
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
                for (int i = 0; i < trace.FrameCount; i++)
                {
                    sbInfo.AppendFormat("MethodName: {0}; ", trace.GetFrame(i).GetMethod());
                    sbInfo.Append("\r\n");
                }
                LogServer.WriteLog(sbInfo.ToString(), true);
            }
        }
        #region 门禁参数设置
        /// <summary>
        /// 获取门参数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int GetDoorInfo(ObjDoorInfo model)
        {
            int result = m_errorNo;
            if (m_devServer != null && model != null)
            {
                // Door replies use a 10 KB buffer, much smaller than the 10 MB buffer used for
                // device-wide queries.
                int bufferSize = 1024 * 10;
                byte[] buffer = new byte[bufferSize];       
                string strName = "";
                // Builds the names for one door, such as
                // "Door1ForcePassWord,...,Door1CancelKeepOpenDay", using the number of DoorType.
                strName = string.Format("Door{0}ForcePassWord," +
                                        "Door{0}SupperPassWord," +
                                        "Door{0}CloseAndLock," +
                                        "Door{0}SensorType," +
                                        "Door{0}Drivertime," +
                                        "Door{0}Detectortime," +
                                        "Door{0}VerifyType," +
                                        "Door{0}MultiCardOpenDoor," +
                                        "Door{0}FirstCardOpenDoor," +
                                        "Door{0}ValidTZ," +
                                        "Door{0}KeepOpenTimeZone," +
                                        "Door{0}Intertime,"+
                                        "Door{0}CancelKeepOpenDay", (int)model.DoorType);

                result = m_devServer.GetDeviceParam(ref buffer[0], bufferSize, strName);
                if (result >= 0)
                {
                    buffer = DataConvert.GetDataBuffer(buffer);
                    // This reply is decoded as UTF-8, while the base and Wi-Fi readers use
                    // Encoding.Default.
                    string text = Encoding.UTF8.GetString(buffer);
                    if (!string.IsNullOrEmpty(text))
                    {


                        text = text.Replace(",", "\t");
                        // The commas were turned into tabs just above, so this splits the reply
                        // into single name=value entries.
                        string[] textList = text.Split(new char[] { '\t' });
                        if (textList != null && textList.Length > 0)
                        {


                            for (int i = 0; i < textList.Length; i++)
                            {
                                string[] textStr = textList[i].Split(new char[] { '=' });
                                if (textStr != null)
                                {
                                    // Only pairs of exactly "name=value" with a non-empty value
                                    // are applied. A value that contains "=" is skipped.
                                    if (textStr.Length == 2 && !string.IsNullOrEmpty(textStr[1]))
                                    {
                                        // The key is matched with IndexOf > 0, so the fragment
                                        // must appear after the "DoorN" prefix and never at
                                        // position 0. Numeric values go through int.Parse, which
                                        // throws on non-numeric text.
                                        if (textStr[0].ToLower().IndexOf("forcepassword") > 0)
                                        {
                                            model.DoorForcePassWord = textStr[1];
                                        }
                                        else if (textStr[0].ToLower().IndexOf("cancelkeepopenday") > 0)
                                        {
                                            model.DoorCancelKeepOpenDay = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("closeandlock") > 0)
                                        {
                                            model.DoorCloseAndLock = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("detectortime") > 0)
                                        {
                                            model.DoorDetectortime = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("drivertime") > 0)
                                        {
                                            model.DoorDrivertime = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("firstcardopendoor") > 0)
                                        {
                                            model.DoorFirstCardOpenDoor = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("intertime") > 0)
                                        {
                                            model.DoorIntertime = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("keepopentimezone") > 0)
                                        {
                                            model.DoorKeepOpenTimeZone = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("multicardopendoor") > 0)
                                        {
                                            model.DoorMultiCardOpenDoor = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("sensortype") > 0)
                                        {
                                            model.DoorSensorType = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("supperpassword") > 0)
                                        {
                                            model.DoorSupperPassWord = textStr[1];
                                        }
                                        else if (textStr[0].ToLower().IndexOf("validtz") > 0)
                                        {
                                            model.DoorValidTZ = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("verifytype") > 0)
                                        {
                                            model.DoorVerifyType = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("manualctlmode") > 0)
                                        {
                                            model.ManualCtlMode = int.Parse(textStr[1]);
                                        }
                                        else if (textStr[0].ToLower().IndexOf("reader1iostate") > 0)
                                        {
                                            // Reader1IOState is accepted only as 0 or 1. Other
                                            // numbers are ignored.
                                            if (int.Parse(textStr[1]) >= 0 && int.Parse(textStr[1]) <= 1)
                                            {
                                                model.DoorReaderIOState = int.Parse(textStr[1]);
                                            }
                                        }
                                    }
                                }
                            }
                        }      
                    }
                }
                buffer = null;
            }
            return result;
        }
       
        /// <summary>
        /// 设置多卡
        /// </summary>
        /// <param name="dtype">门号</param>
        /// <param name="isOpen">是否开启</param>
        /// <returns></returns>
        public int SetMultimCard(DoorType dtype, bool isOpen)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = string.Empty;
                // Only one door setting is written, as 1 or 0.
                strValue = string.Format("Door{0}MultiCardOpenDoor={1}", (int)dtype, isOpen ? 1 : 0);

                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置首卡开门
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public int SetFirstCard(DoorType dtype, bool isOpen)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = string.Empty;

                strValue = string.Format("Door{0}FirstCardOpenDoor={1}", (int)dtype, isOpen ? 1 : 0);

                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置常开时间段
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="TimeID"></param>
        /// <returns></returns>
        public int SetKeepOpenTimeZone(DoorType dtype, int TimeID)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = string.Empty;

                strValue = string.Format("Door{0}KeepOpenTimeZone={1}", (int)dtype, TimeID);

                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置合法时间段
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="TimeID"></param>
        /// <returns></returns>
        public int SetValidTZ(DoorType dtype, int TimeID)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = string.Empty;
                strValue = string.Format("Door{0}ValidTZ={1}", (int)dtype, TimeID);
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置解除密码
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public int SetForcePassWord(DoorType dtype, string pwd)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = string.Empty;

                // The password goes into the name=value list as given. A comma or "=" inside it
                // would change how the list is split.
                strValue = string.Format("Door{0}ForcePassWord={1}", (int)dtype, pwd);

                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置超级密码
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public int SetSupperPassWord(DoorType dtype, string pwd)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = string.Empty;

                strValue = string.Format("Door{0}SupperPassWord={1}", (int)dtype, pwd);

                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        public int SetDoorParam(ObjDoorInfo door, Machines dev)
        {
            int result = m_errorNo;
            if (m_devServer != null && door != null)
            {

                StringBuilder strBuliding = new StringBuilder();
                string strValue = "";
                // Device type 15 takes door settings as table rows written to DoorParameters, one
                // tab-separated row per setting and keyed by door ID, rather than as name=value
                // parameters. It returns early so the parameter path below is skipped.
                if (m_devServer.DevInfo.device_type == 15)
                {
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorForcePassWord\tValue={1}\r\n", (int)door.DoorType, door.DoorForcePassWord);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorCloseAndLock\tValue={1}\r\n", (int)door.DoorType, door.DoorCloseAndLock);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorDetectortime\tValue={1}\r\n", (int)door.DoorType, door.DoorDetectortime);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorDrivertime\tValue={1}\r\n", (int)door.DoorType, door.DoorDrivertime);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorIntertime\tValue={1}\r\n", (int)door.DoorType, door.DoorIntertime);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorKeepOpenTimeZone\tValue={1}\r\n", (int)door.DoorType, door.DoorKeepOpenTimeZone);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorSensorType\tValue={1}\r\n", (int)door.DoorType, door.DoorSensorType);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorSupperPassWord\tValue={1}\r\n", (int)door.DoorType, door.DoorSupperPassWord);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorValidTZ\tValue={1}\r\n", (int)door.DoorType, door.DoorValidTZ);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorVerifyType\tValue={1}\r\n", (int)door.DoorType, door.DoorVerifyType);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorDelayOpenTime\tValue={1}\r\n", (int)door.DoorType, door.DoorDelayOpenTime);
                    // DoorAutoMatch is always written as 1 and DoorInTimeAPB as 0, whatever the
                    // model holds.
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorAutoMatch\tValue={1}\r\n", (int)door.DoorType, 1);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorInTimeAPB\tValue=0\r\n", (int)door.DoorType,0);
                    strBuliding.AppendFormat("ID={0}\tDevID=1\tName=DoorMultiCardInterTime\tValue={1}\r\n", (int)door.DoorType, door.DoorMultiCardInterTime);
                    result = m_devServer.SetDeviceData("DoorParameters", strBuliding.ToString(), "");
                    return result;
                }


                // Each pair starts with a comma, so the string sent to the device begins with a
                // leading comma.
                strValue += ",Door$ForcePassWord=" + door.DoorForcePassWord;
                strValue += ",Door$SupperPassWord=" + door.DoorSupperPassWord;
                strValue += ",Door$Detectortime=" + door.DoorDetectortime;
                strValue += ",Door$Drivertime=" + door.DoorDrivertime;
                strValue += ",Door$FirstCardOpenDoor=" + door.DoorFirstCardOpenDoor;
                strValue += ",Door$Intertime=" + door.DoorIntertime;
                strValue += ",Door$KeepOpenTimeZone=" + door.DoorKeepOpenTimeZone;
                strValue += ",Door$MultiCardOpenDoor=" + door.DoorMultiCardOpenDoor;
                strValue += ",Door$SensorType=" + door.DoorSensorType;
                strValue += ",Door$ValidTZ=" + door.DoorValidTZ;
                strValue += ",Door$VerifyType=" + door.DoorVerifyType;
                // Reader1IOState is only sent for device types 12, 101, 102 and 103.
                if (dev.device_type == 12 || dev.device_type == 101 || dev.device_type == 102 || dev.device_type == 103)
                {   //cr80有电梯功能
                    strValue += ",Reader1IOState=" + door.DoorReaderIOState;
                }
                // The "$" placeholders are only replaced with the door number when DoorType is a
                // defined enum value. Otherwise nothing is sent and the error code is returned, so
                // a bad door number never reaches the device.
                if (Enum.IsDefined(typeof(DoorType), door.DoorType))
                {
                    strValue = strValue.Replace("$", ((int)door.DoorType).ToString());
                }
                else
                {
                    return m_errorNo;
                }
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        #endregion
        /// <summary>
        /// 设置设备网络参数
        /// </summary>
        /// <param name="comPwd">密码</param>
        /// <param name="iPAddress">IP</param>
        /// <param name="gATEIPAddress">网关</param>
        /// <param name="netMask">掩码</param>
        /// <returns></returns>
        public int SetCommunication(string comPwd, string iPAddress, string gATEIPAddress, string netMask)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "ComPwd=" + comPwd;
                // IPAddress is left out when it is empty, which keeps the device's current
                // address. Gateway and mask are always sent, even when empty.
                if (!string.IsNullOrEmpty(iPAddress))
                {
                    strValue += ",IPAddress=" + iPAddress;
                }
                strValue += ",GATEIPAddress=" + gATEIPAddress;
                strValue += ",NetMask=" + netMask;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置设备网络参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public int SetCommunication(ObjDeviceParam param)
        {
            // Passes the model's fields through to the string overload. param must not be null.
            return SetCommunication(param.ComPwd, param.IPAddress, param.GATEIPAddress, param.NetMask);
        }
        /// <summary>
        /// 设置反潜模式
        /// </summary>
        /// <param name="passbackType"></param>
        /// <returns></returns>
        public int SetAntiPassback(int passbackType)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "AntiPassback=" + passbackType;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置互锁
        /// </summary>
        /// <param name="interLock"></param>
        /// <returns></returns>
        public int SetInterLock(int interLock)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "InterLock=" + interLock;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置设备时间
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public int SetDateTime(DateTime dt)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                // Packs the time into one integer that treats every month as 31 days and every
                // year as 12 such months, counted from 2000. For example, 2001-02-03 04:05:06
                // gives ((1*372 + 1*31 + 2) * 86400) + (4*60 + 5)*60 + 6 = 405*86400 + 14706 =
                // 35006706. Dates before 2000 give negative values.
                int nCurDate = ((dt.Year - 2000) * 12 * 31 + ((dt.Month - 1) * 31) + dt.Day - 1) * (24 * 60 * 60) + (dt.Hour * 60 + dt.Minute) * 60 + dt.Second;
                string strValue = "DateTime=" + nCurDate;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 备份时间设置
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public int SetBackupTime(int hour)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "BackupTime=" + hour;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置是否启动看门狗
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public int SetWatchDog(bool isOpen)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "";

                if (isOpen)
                {
                    strValue = "WatchDog=1";
                }
                else
                {
                    strValue = "WatchDog=0";
                }

                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置Door4ToDoor2启用
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public int SetDoor4ToDoor2(bool isOpen)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "";

                if (isOpen)
                {
                    strValue = "Door4ToDoor2=1";
                }
                else
                {
                    strValue = "Door4ToDoor2=0";

                }

                result = m_devServer.SetDeviceParam(strValue);

            }
            return result;
        }
        /// <summary>
        /// 设置波特率
        /// </summary>
        /// <param name="newBaudrate"></param>
        /// <returns></returns>
        public int SetBaudrate(int newBaudrate)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "RS232BaudRate=" + newBaudrate;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置密码
        /// </summary>
        /// <param name="passwd"></param>
        /// <returns></returns>
        public int SetPasswd(string passwd)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                // The parameter name is lower-case "passwd", unlike the other names, which are
                // capitalised.
                string strValue = "passwd=" + passwd;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 设置指纹阈值
        /// </summary>
        /// <param name="FPThreshold"></param>
        /// <returns></returns>
        public int SetFPThreshold(int FPThreshold)
        {
            int result = m_errorNo;
            if (m_devServer != null)
            {
                string strValue = "MThreshold=" + FPThreshold;
                result = m_devServer.SetDeviceParam(strValue);
            }
            return result;
        }
        /// <summary>
        /// 获取设备参数值
        /// </summary>
        /// <param name="ParamNames"></param>
        /// <param name="Values"></param>
        /// <returns></returns>
        public int GetParamsValues(string ParamNames, out string Values)
        {
            // Values is always an empty string when the call fails or m_devServer or ParamNames is
            // null, so callers can test it without a null check.
            Values = "";
            int result = m_errorNo;

            if (m_devServer != null && ParamNames != null)
            {
                // Each call allocates its own 10 MB buffer. GetBaseParam calls this up to three
                // times per read.
                int bufferSize = 1024 * 1024 * 10;
                byte[] buffer = new byte[bufferSize];
                
                result = m_devServer.GetDeviceParam(ref buffer[0], bufferSize, ParamNames);
                 if (result >= 0)
                {
                    buffer = DataConvert.GetDataBuffer(buffer, false);
                    string text = Encoding.Default.GetString(buffer);

                    Values = text;
                }                
                buffer = null;
            }
            return result;
        }
        /// <summary>
        /// 获取门参数C2
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int GetDoorInfoC2(ObjDoorInfo model)
        {
            int result = m_errorNo;
     
            if (m_devServer != null && model != null)
            {
                int bufferSize = 1024 * 10;
                byte[] buffer = new byte[bufferSize];

                // Reads the DoorParameters table rows for one door ID, asking for only the Name
                // and Value columns.
                result = m_devServer.GetDeviceData(ref buffer[0], bufferSize, "DoorParameters", "Name\tValue", "ID=" + ((int)model.DoorType).ToString(), "");

                if (result >= 0)
                {
                    buffer = DataConvert.GetDataBuffer(buffer);
                    string text = Encoding.UTF8.GetString(buffer);
                    if (!string.IsNullOrEmpty(text))
                    {

                        // Splitting on both CR and LF with empty entries removed gives one entry
                        // per row. Entry 0 is skipped by the loop as the header row.
                        string[] textList = text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (textList != null && textList.Length > 0)
                        {

                            for (int i = 1; i < textList.Length; i++)
                            {

                                // Each row is split on tabs and commas, and applied when it
                                // gives exactly a name and a non-empty value.
                                string[] textStr = textList[i].Split(new char[] { '\t', ',' });
                            
                                if (textStr != null)
                                {
                                    if (textStr.Length == 2 )
                                    {
                                        if (!string.IsNullOrEmpty(textStr[1]))
                                        {


                                            if (textStr[0].ToLower().IndexOf("doorforcepassword") >= 0)
                                            {
                                                model.DoorForcePassWord = textStr[1];
                                            }
                                            else if (textStr[0].ToLower().IndexOf("cancelkeepopenday") > 0)
                                            {
                                                model.DoorCancelKeepOpenDay = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorcloseandlock") >= 0)
                                            {
                                                model.DoorCloseAndLock = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doordetectortime") >= 0)
                                            {
                                                model.DoorDetectortime = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doordrivertime") >= 0)
                                            {
                                                model.DoorDrivertime = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorfirstcardopendoor") >= 0)
                                            {
                                                model.DoorFirstCardOpenDoor = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorintertime") >= 0)
                                            {
                                                model.DoorIntertime = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doormulticardintertime") >= 0)
                                            {
                                                model.DoorMultiCardInterTime = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorkeepopentimezone") >= 0)
                                            {
                                                model.DoorKeepOpenTimeZone = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doormulticardopendoor") >= 0)
                                            {
                                                model.DoorMultiCardOpenDoor = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorsensortype") >= 0)
                                            {
                                                model.DoorSensorType = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorsupperpassword") >= 0)
                                            {
                                                model.DoorSupperPassWord = textStr[1];
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorvalidtz") >= 0)
                                            {
                                                model.DoorValidTZ = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("doorverifytype") >= 0)
                                            {
                                                model.DoorVerifyType = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("manualctlmode") > 0)
                                            {
                                                model.ManualCtlMode = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().IndexOf("reader1iostate") > 0)
                                            {
                                                if (int.Parse(textStr[1]) >= 0 && int.Parse(textStr[1]) <= 1)
                                                {
                                                    model.DoorReaderIOState = int.Parse(textStr[1]);
                                                }
                                            }
                                            else if (textStr[0].ToLower().Contains("dm10lockon"))
                                            {
                                                model.DoorDrivertime = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().Contains("dm10odd"))
                                            {
                                                model.DoorDetectortime = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().Contains("dm10doorsensortimeout"))
                                            {
                                                model.DoorSensorTimeout = int.Parse(textStr[1]);
                                            }
                                            else if (textStr[0].ToLower().Contains("dm10dsm"))
                                            {
                                                model.DoorSensorType = int.Parse(textStr[1]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                buffer = null;
            }
            return result;
        }

        public int getVife(ObjDoorInfo model)
        {

            int bufferSize = 1024 * 10;

            byte[] buffer = new byte[bufferSize];

            // Reads the VerifyType column from readerproperty for this door. m_devServer and model
            // are not checked for null.
            if (m_devServer.GetDeviceData(ref buffer[0], bufferSize, "readerproperty", "VerifyType", "DoorID=" + ((int)model.DoorType).ToString(), "") >= 0)
            {

                buffer = DataConvert.GetDataBuffer(buffer);

                string text = Encoding.Default.GetString(buffer);

                // Line 0 of the reply is the header row, and line 1 is the first data row.
                string[] textArr = text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);



                // Only the first row is read. A reply with no data row leaves DoorVerifyType as
                // it is.
                if (textArr.Length > 1)
                    model.DoorVerifyType = Convert.ToInt16( textArr[1]);

              

            }

            // Always returns 1, whether or not the read succeeded.
            return 1;

        }
    }
}
