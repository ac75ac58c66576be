/*
 * Wraps one device connection, held in an STDDevComm object, behind the IDeviceServer interface
 * and adds many STD_ prefixed operations of its own. InitDevice must succeed first: it builds the
 * communication object from a Machines record and wires its callbacks. Most methods then forward
 * to that object and return its integer code, where a negative value means failure and -999 means
 * InitDevice has not run. Parameter, door, Wiegand, user, template, face and time-zone methods
 * convert between the program's data models and device options or device records. While monitoring
 * is on, device callbacks are turned into ObjRTLogInfo records and raised through RTEvent or
 * SwippingCard. Interface members this class does not serve return the fixed code -13 or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Utils;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdSDK;
using OBMEVAN.MachinesManager.UDisk;

namespace OBMEVAN.MachinesManager
{
    public class STDDevServer : OBMEVAN.Data.IDAL.PullSDK.IDeviceServer
    {
        /// <summary>
        /// 通讯对象
        /// </summary>
        private STDDevComm STD_Comm;
        /// <summary>
        /// Static, so it is shared by every STDDevServer instance; when true, STD_GetDeviceParam
        /// writes a log line after each query, and when false those lines are skipped.
        /// </summary>
        private static bool isPrint;
        /// <summary>
        /// 未初始化错误码
        /// </summary>
        private int ErrNotInitialized = -999;

        /// <summary>
        /// Creates the communication object for the given device and subscribes this server to its
        /// seven callbacks. It returns true when a new object was created and false only for a null
        /// device. Nearly every other member needs this call first, since they read STD_Comm.
        /// </summary>
        public bool InitDevice(OBMEVAN.Data.Model.Machines dev)
        {
            // With a null device nothing changes: any earlier communication object stays in place,
            // still connected and still wired to this server.
            if (dev != null)
            {
                // When the server is re-initialised, the old object is disconnected and its
                // handlers are removed before the field is overwritten, so the discarded object
                // can no longer call back into this server. Removal works because each new
                // delegate built from the same instance method on this same target compares equal
                // to the one that was added.
                if (STD_Comm != null)
                {
                    STD_Comm.Disconnect();
                    STD_Comm.OnHIDNum -= new STDDevComm.HIDNumEventHandler(STD_Comm_OnHIDNum);
                    STD_Comm.OnAlarm -= new STDDevComm.AlarmEventHandler(STD_Comm_OnAlarm);
                    STD_Comm.OnAttTransaction -= new STDDevComm.AttTransactionEventHandler(STD_Comm_OnAttTransaction);
                    STD_Comm.OnDoor -= new STDDevComm.DoorEventHandler(STD_Comm_OnDoor);
                    STD_Comm.OnVerify -= new STDDevComm.VerifyEventHandler(STD_Comm_OnVerify);
                    STD_Comm.OnConnected -= new STDDevComm.ConnectedEventHandler(STD_Comm_OnConnected);
                    STD_Comm.OnDisconnected -= new STDDevComm.DisconnectedEventHandler(STD_Comm_OnDisconnected);
                }
                // Only these seven callbacks are wired here; FingerFeature and OnEnrollFinger
                // subscribers are attached through their own event accessors, straight onto
                // whichever communication object exists at that moment.
                STD_Comm = new STDDevComm(dev);
                STD_Comm.OnHIDNum += new STDDevComm.HIDNumEventHandler(STD_Comm_OnHIDNum);
                STD_Comm.OnAlarm += new STDDevComm.AlarmEventHandler(STD_Comm_OnAlarm);
                STD_Comm.OnAttTransaction += new STDDevComm.AttTransactionEventHandler(STD_Comm_OnAttTransaction);
                STD_Comm.OnDoor += new STDDevComm.DoorEventHandler(STD_Comm_OnDoor);
                STD_Comm.OnVerify += new STDDevComm.VerifyEventHandler(STD_Comm_OnVerify);
                STD_Comm.OnConnected += new STDDevComm.ConnectedEventHandler(STD_Comm_OnConnected);
                STD_Comm.OnDisconnected += new STDDevComm.DisconnectedEventHandler(STD_Comm_OnDisconnected);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the Machines record held by the communication object, so it reflects the last
        /// InitDevice or UpdateDevInfo call. It returns null before InitDevice.
        /// </summary>
        public OBMEVAN.Data.Model.Machines DevInfo
        {
            get
            {
                if (STD_Comm != null)
                {
                    return STD_Comm.Device;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Replaces the record held by the communication object, which later calls such as
        /// STD_SetDeviceParam and the template converters read (IsTFTMachine, VisilightFun,
        /// FpVersion). A null machine is ignored. Because there is no guard on STD_Comm, InitDevice
        /// must have run first.
        /// </summary>
        public void UpdateDevInfo(OBMEVAN.Data.Model.Machines machine)
        {
            if (machine != null)
            {
                STD_Comm.Device = machine;
            }
        }

        /// <summary>
        /// Reports false before InitDevice; otherwise it passes on the communication object's own
        /// connection flag.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (STD_Comm != null)
                {
                    return STD_Comm.IsConnected;
                }
                return false;

            }
        }

        /// <summary>
        /// Returns the communication object's connect code, or -999 when InitDevice has not run.
        /// </summary>
        public int Connect(int timeout = 3000)
        {
            if (STD_Comm != null)
            {
                return STD_Comm.Connect();
            }
            else
            {
                return ErrNotInitialized;
            }
        }

        /// <summary>
        /// Returns 0 once the disconnect call has been made, without checking any result from it;
        /// before InitDevice it returns -999.
        /// </summary>
        public int Disconnect()
        {

            if (STD_Comm != null)
            {
                STD_Comm.Disconnect();
                return 0;
            }
            else
            {
                return ErrNotInitialized;
            }
        }

        /// <summary>
        /// Passes the reboot request on and returns its code unchanged.
        /// </summary>
        public int RebootDevice()
        {
            if (STD_Comm != null)
            {
                return STD_Comm.RebootDevice();
            }
            else
            {
                return ErrNotInitialized;
            }
        }

        /// <summary>
        /// The device call takes no door argument, so one TurnOffAlarm request is sent whatever
        /// DoorId holds.
        /// </summary>
        public int CancelAlarm(int DoorId = 0)
        {
            if (STD_Comm != null)
            {
                return STD_Comm.TurnOffAlarm();
            }
            else
            {
                return ErrNotInitialized;
            }
        }

        /// <summary>
        /// Converts the door type enum to its integer value and hands it to STD_OpenDoor together
        /// with the delay.
        /// </summary>
        public int OpenDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType, int time)
        {
            return STD_OpenDoor((int)doorType, time);
        }


        /// <summary>
        /// Unlocks the door for a delay in seconds. For platforms whose name contains ZEM500 or
        /// ZEM560, the delay is first rescaled before it is passed to Unlock. It returns Unlock's
        /// code, or -999 before InitDevice.
        /// </summary>
        public int STD_OpenDoor(int DoorId, int DelaySeconds)
        {
            int ret = 0;
            int wiegandIO = 0;
            int seconds = DelaySeconds;

            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }

            // The platform string is read from DevInfo and must be non-null and longer than five
            // characters before the model check runs. The check is case-insensitive because of
            // ToUpper.
            if(DevInfo.platform != null && DevInfo.platform.Length > 5)
            {
                if (DevInfo.platform.ToUpper().Contains("ZEM500") || DevInfo.platform.ToUpper().Contains("ZEM560"))
                {
                    // Integer arithmetic, multiplying before dividing: 5 seconds gives 5*100/4 =
                    // 125, 3 gives 75 and 1 gives 25. Other platforms pass the delay through
                    // unchanged.
                    seconds = DelaySeconds * 100 / 4;
                }
            }
            ret = wiegandIO;
            ret = STD_Comm.Unlock(seconds);
            return ret;
        }
        /// <summary>
        /// Sends the fixed value 255 to Unlock. Unlike STD_OpenDoor, there is no null guard, so
        /// InitDevice must have run first.
        /// </summary>
        public int OpenDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType)// 255是一直开，0是关门
        {
            int ret = 0;
            int wiegandIO = 0;
            int seconds = 255;// 255是一直开，0是关门
            ret = STD_Comm.Unlock(seconds);
            return ret;
        }
        /// <summary>
        /// Returns the fixed code -13 for any input without contacting the device. The other
        /// members below that return -13 behave the same way.
        /// </summary>
        public int SetDeviceParam(string itemValues)
        {
            return -13;
        }

        public int GetDeviceParam(ref byte buffer, int bufferSize, string itemValues)
        {
            return -13;
        }

        public int ControlDevice(int operationID, int param1, int param2, int param3, int param4, string options)
        {
            return -13;
        }


        /// <summary>
        /// Sends 0 to Unlock, the same call used for opening, with no null guard; InitDevice must
        /// have run first.
        /// </summary>
        public int CloseDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType)// 0是关门
        {
            int ret = 0;
            int wiegandIO = 0;
            int seconds = 0;// 0是关门
            ret = STD_Comm.Unlock(seconds);
            return ret;
        }

        /// <summary>
        /// A true state sends -100 to Unlock and a false state sends 2. The result is Unlock's
        /// code, and there is no null guard.
        /// </summary>
        public int NormalOpenDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType, bool state)
        {
            int ret = 0;
            int seconds = 0;
            if (state)
            {
                ret = STD_Comm.Unlock(-100);
            }
            else
            {
                ret = STD_Comm.Unlock(2);
            }
            return ret;
        }

        public int SetDeviceData(string tableName, string data, string options)
        {
            return -13;
        }
        /// <summary>
        /// 重载上传功能
        /// </summary>
        /// <param name="data"></param>
        /// <param name="perList"></param>
        /// <returns></returns>
        public int SetDeviceData(string data, out string perList)
        {
            // The out parameter is assigned before the guard so it holds an empty string even when
            // -999 is returned.
            perList = string.Empty;
            if (STD_Comm != null)
            {
                // The communication object fills perList and returns the upload code.
                return STD_Comm.SetDeviceData(data, out perList);
            }
            else
            {
                return ErrNotInitialized;
            }
        }


        public int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fileName, string filter, string options)
        {
            return -13;
        }


        public int GetDeviceDataCount(string tableName, string filter, string options)
        {
            return -13;
        }

        public int DeleteDeviceData(string tableName, string filter, string options)
        {
            return -13;
        }

        public int GetRTLog(ref byte buffer, int bufferSize)
        {
            return -13;
        }

        public int SearchDevice(string commType, string address, ref byte buffer)
        {
            return -13;
        }

        /// <summary>
        /// Always returns null here; STD_SearchDeviceEx is the member that actually parses search
        /// results into ObjMachine records.
        /// </summary>
        public List<ObjMachine> SearchDeviceEx(string commType, string address)
        {
            return null;
        }

        public int ModifyIPAddress(string commType, string address, string buffer)
        {
            return -13;
        }

        public int SetDeviceFileData(string fileName, ref byte buffer, int bufferSize, string options)
        {
            return -13;
        }

        public int GetDeviceFileData(ref byte buffer, ref int bufferSize, string fileName, string options)
        {
            return -13;
        }

        public int CloseAuxiliary(int auxiliaryID)
        {
            return -13;
        }

        /// <summary>
        /// Reads several options named in one comma-separated string and returns their values as
        /// one comma-separated string, in the same order. The first negative code stops the loop
        /// and is returned with OptionValues left empty.
        /// </summary>
        public int GetOptionValue(string OptionNames, out string OptionValues)
        {
            int ret = 0;
            int errCode = 0;
            OptionValues = "";
            ret = errCode;
            string optValue;
            // Empty entries are dropped, so "A,,B," asks for A and B only.
            string[] names = OptionNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            StringBuilder values = new StringBuilder();
            // The split happens before the guard, so a null OptionNames throws before -999 could
            // be returned.
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            foreach (string optName in names)
            {
                // The comparison is against errCode, which is 0: any negative code from a single
                // option aborts the whole read.
                ret = STD_Comm.GetSysOption(optName, out optValue);
                if (ret < errCode)
                {
                    return ret;
                }
                // Each value is followed by a comma; for names "A,B" with values "1" and "2" the
                // builder holds "1,2," at this point.
                values.AppendFormat("{0},", optValue);
            }
            // Drops that trailing comma, turning "1,2," into "1,2".
            values.Remove(values.Length - 1, 1);
            OptionValues = values.ToString();
            // The returned code is the code from the last option read.
            return ret;
        }
        /// <summary>
        /// 设置系统参数
        /// </summary>
        /// <param name="optName"></param>
        /// <param name="optValue"></param>
        /// <returns></returns>
        public int STD_SetSysOption(string optName, string optValue)
        {
            // Writes one option and passes true as the third argument, which STD_SetSubnetMask and
            // STD_SetGateWay expose as EffectiveImmediately.
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            int errCode = 0;
            ret = errCode;
            ret = STD_Comm.SetSysOption(optName, optValue, true);
            return ret;
        }
        /// <summary>
        /// 获取系统参数
        /// </summary>
        /// <param name="optName"></param>
        /// <param name="optValue"></param>
        /// <returns></returns>
        public int STD_GetSysOption(string optName, out string optValue)
        {
            // optValue is set to an empty string before the guard so the out parameter is assigned
            // on the -999 path too.
            int ret = 0;
            optValue = "";
            if (STD_Comm == null) return ErrNotInitialized;
            int errCode = 0;
            ret = errCode;
            ret = STD_Comm.GetSysOption(optName, out optValue);
            return ret;
        }

        /// <summary>
        /// Reads a long series of options, status counters and device-info values into an
        /// ObjDeviceParam and, at the end, copies them onto Model. Each query is independent: a
        /// failing or unparsable answer leaves that field at its ObjDeviceParam default and the
        /// next query still runs. The only early exit is the -999 guard, so every other call
        /// reaches the copy step. The returned code is that of the last query, not a summary of all
        /// of them.
        /// </summary>
        public int STD_GetDeviceParam(OBMEVAN.Data.Model.Machines Model)
        {
            bool TFTMachine;
            int ret = 0;
            int errCode = 0;
            int value;
            string optValue;
            // Values are gathered here first and written to Model only at the end, so Model is
            // untouched until every query has run. After that, fields whose queries failed
            // overwrite Model with ObjDeviceParam defaults.
            ObjDeviceParam objDeviceParam = new ObjDeviceParam();
            if (STD_Comm == null) return ErrNotInitialized;
            ret = errCode;
            // Each log line has the form name, stored value, raw answer, code. The raw answer
            // shown is whatever optValue last held, which can come from an earlier query.
            if (isPrint) LogServer.WriteLog("开始获取设备参数...", true);
            // The same pattern repeats for every option: a code of 0 or more means the out value
            // is accepted, and a negative code leaves the field as it was.
            ret = STD_Comm.GetSysOption("BiometricType", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.BiometricType = optValue;
            }
            if (isPrint) LogServer.WriteLog("生物模板：" + objDeviceParam.BiometricType + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("BiometricVersion", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.BiometricVersion = optValue;
            }
            if (isPrint) LogServer.WriteLog("生物模板版本：" + objDeviceParam.BiometricVersion + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("BiometricMaxCount", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.BiometricMaxCount = optValue;
            }
            if (isPrint) LogServer.WriteLog("生物模板最大值：" + objDeviceParam.BiometricMaxCount + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("BiometricUsedCount", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.BiometricUsedCount = optValue;
            }
            if (isPrint) LogServer.WriteLog("生物模人员数量：" + objDeviceParam.BiometricUsedCount + "|" + optValue + "|" + ret.ToString(), true);
            // PinWidth and UserExtFmt come from the communication object and its Machines record
            // rather than from a device query, so the code logged next to them is still the
            // previous query's.
            objDeviceParam.PinWidth = STD_Comm.PinWidth;
            objDeviceParam.UserExtFmt = STD_Comm.Device.UserExtFmt;
            if (isPrint) LogServer.WriteLog("获取工号长度与验证模式完成：" + objDeviceParam.UserExtFmt + "|" + objDeviceParam.PinWidth + "|" + ret.ToString(), true);


            // The TFT flag decides which queries follow: visible-light, mask and temperature
            // options are read only on TFT devices, and FreeTime is read from a different source
            // further down.
            ret = STD_Comm.IsTFTMachine(out TFTMachine);
            if (ret >= errCode)
            {
                objDeviceParam.IsTFTMachine = TFTMachine;
                if (objDeviceParam.IsTFTMachine)
                {
                    ret = STD_Comm.GetSysOption("VisilightFun", out optValue);
                    if (ret >= errCode)
                    {
                        // Only the exact string "1" yields 1; null, empty, "0" or any other text
                        // yields 0.
                        objDeviceParam.VisilightFun = string.IsNullOrEmpty(optValue) || optValue != "1" ? 0 : 1;
                        // Mask detection and temperature detection are queried only when the
                        // visible-light option answered "1", and each is reduced to 0 or 1 in the
                        // same way.
                        if (objDeviceParam.VisilightFun == 1)
                        {
                            ret = STD_Comm.GetSysOption("MaskDetectionFunOn", out optValue);
                            if (ret >= errCode)
                            {
                                objDeviceParam.MaskDetectionFunOn = string.IsNullOrEmpty(optValue) || optValue != "1" ? 0 : 1;
                            }
                            if (isPrint) LogServer.WriteLog("是否检测口罩：" + objDeviceParam.MaskDetectionFunOn + "|" + optValue + "|" + ret.ToString(), true);

                            ret = STD_Comm.GetSysOption("IRTempDetectionFunOn", out optValue);
                            if (ret >= errCode)
                            {
                                objDeviceParam.IRTempDetectionFunOn = string.IsNullOrEmpty(optValue) || optValue != "1" ? 0 : 1;
                            }
                            if (isPrint) LogServer.WriteLog("是否检测体温：" + objDeviceParam.IRTempDetectionFunOn + "|" + optValue + "|" + ret.ToString(), true);
                        }
                    }
                    if (isPrint) LogServer.WriteLog("是否为可见光设备：" + objDeviceParam.VisilightFun + "|" + optValue + "|" + ret.ToString(), true);
                }
            }
            if (isPrint) LogServer.WriteLog("是否为彩屏机：" + objDeviceParam.IsTFTMachine + "|" + optValue + "|" + ret.ToString(), true);
            // Option names with a leading tilde are passed to GetSysOption as written.
            ret = STD_Comm.GetSysOption("~Platform", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.Platform = optValue;
            }
            // Platform is logged with ToString, so this line needs a non-null Platform whenever
            // isPrint is true.
            if (isPrint) LogServer.WriteLog("获取平台：" + objDeviceParam.Platform.ToString() + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("~DeviceName", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.DeviceName = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取设备名称：" + objDeviceParam.DeviceName + "|" + optValue + "|" + ret.ToString(), true);
            // FPCapacity, FPCnt, FaceCnt, UserCapacity and UserCnt are read through
            // GetDeviceStatus as integers rather than as option strings.
            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.FPCapacity, out value);
            if (ret >= errCode)
            {
                objDeviceParam.MaxUserFingerCount = value;
            }
            if (isPrint) LogServer.WriteLog("获取指纹容量：" + objDeviceParam.MaxUserFingerCount + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.FPCnt, out value);
            if (ret >= errCode)
            {
                objDeviceParam.TemplateCount = value;
            }
            if (isPrint) LogServer.WriteLog("获取指纹数：" + objDeviceParam.TemplateCount + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.FaceCnt, out value);
            if (ret >= errCode)
            {
                objDeviceParam.FaceCount = value;
            }
            if (isPrint) LogServer.WriteLog("获取人脸数：" + objDeviceParam.FaceCount + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.UserCapacity, out value);
            if (ret >= errCode)
            {
                objDeviceParam.MaxUserCount = value;
            }
            if (isPrint) LogServer.WriteLog("获取用户容量：" + objDeviceParam.MaxUserCount + "|" + optValue + "|" + ret.ToString(), true);
            // UserCount is the value that ends up in Model.usercount.
            ret = STD_Comm.GetDeviceStatus(MachineDataStatusCode.UserCnt, out value);
            if (ret >= errCode)
            {
                objDeviceParam.UserCount = value;
            }
            if (isPrint) LogServer.WriteLog("获取用户数：" + objDeviceParam.UserCount + "|" + optValue + "|" + ret.ToString(), true);

            // AcFun is filled first from GetDeviceACFun, and the ~LockFunOn option below may
            // replace it.
            ret = STD_Comm.GetDeviceACFun(out value);
            if (ret >= errCode)
            {
                objDeviceParam.AcFun = value;
            }
            if (isPrint) LogServer.WriteLog("获取机器是否具有门禁功能：" + objDeviceParam.AcFun + "|" + optValue + "|" + ret.ToString(), true);

            // A successful, non-blank ~LockFunOn answer overrides the value from GetDeviceACFun; a
            // blank or failed answer keeps it.
            ret = STD_Comm.GetSysOption("~LockFunOn", out optValue);
            if (ret >= errCode && !string.IsNullOrWhiteSpace(optValue))
            {
                // Convert.ToInt32 is used here instead of TryParse, so a non-numeric, non-blank
                // answer throws instead of being skipped.
                objDeviceParam.AcFun = Convert.ToInt32(optValue);
            }
            if (isPrint) LogServer.WriteLog("获取机器是否具有门禁功能：" + objDeviceParam.AcFun + "|" + optValue + "|" + ret.ToString(), true);

            // The firmware version from GetFirmwareVersion is a fallback: a non-blank BuildVersion
            // read next replaces it. STD_GetFirmwareVersion uses the same preference, but in the
            // other order of calls.
            ret = STD_Comm.GetFirmwareVersion(out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.FirmVer = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取固件版本：" + objDeviceParam.FirmVer.ToString() + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("BuildVersion", out optValue);
            if (ret >= errCode && !string.IsNullOrWhiteSpace(optValue))
            {
                objDeviceParam.FirmVer = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取固件版本：" + objDeviceParam.FirmVer + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSerialNumber(out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.SerialNumber = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取序列号：" + objDeviceParam.SerialNumber + "|" + optValue + "|" + ret.ToString(), true);

            // CardFun feeds both Model.CardFun and Model.IsOnlyRFMachine, and it also forces
            // Model.FpVersion to 0 when it equals 1.
            ret = STD_Comm.GetCardFun(out value);
            if (ret >= errCode)
            {
                objDeviceParam.CardFun = value;
            }
            if (isPrint) LogServer.WriteLog("获取CardFun：" + objDeviceParam.CardFun + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("FaceFunOn", out optValue);
            // From here on, numeric options are accepted only when the code is non-negative and
            // the text parses as an int, so an empty answer leaves the default.
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.FaceFunOn = value;
            }
            if (isPrint) LogServer.WriteLog("获取FaceFunOn：" + objDeviceParam.FaceFunOn + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("FvFunOn", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.FvFunOn = value;
            }
            if (isPrint) LogServer.WriteLog("获取FvFunOn：" + objDeviceParam.FvFunOn + "|" + optValue + "|" + ret.ToString(), true);

            // The IP address comes from a dedicated call, while the mask and gateway below are
            // read as plain options.
            ret = STD_Comm.GetDeviceIP(out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.IPAddress = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取IP：" + objDeviceParam.IPAddress + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("NetMask", out optValue);
            // The mask and gateway are kept only when they parse as IP addresses; any other text
            // leaves the field at its default.
            if (ret >= errCode && System.Net.IPAddress.TryParse(optValue, out System.Net.IPAddress mask))
            {
                objDeviceParam.NetMask = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取子网掩码：" + objDeviceParam.NetMask + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("GATEIPAddress", out optValue);
            if (ret >= errCode && System.Net.IPAddress.TryParse(optValue, out System.Net.IPAddress gate))
            {
                objDeviceParam.GATEIPAddress = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取网关地址：" + objDeviceParam.GATEIPAddress + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("MachineType", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.MachineType = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取机器类型：" + objDeviceParam.MachineType + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("~ZKFPVersion", out optValue);
            if (ret >= errCode)
            {
                objDeviceParam.ZKFPVersion = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取指纹版本：" + objDeviceParam.ZKFPVersion + "|" + optValue + "|" + ret.ToString(), true);

            // The machine number and the settings that follow are read through GetDeviceInfo with
            // a DeviceInfoCode and come back as integers.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.DeviceNumber, out value);
            if (ret >= errCode)
            {
                objDeviceParam.MachineNumber = value;
            }
            if (isPrint) LogServer.WriteLog("获取机器号：" + objDeviceParam.MachineNumber + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.RS232Baudrate, out value);
            if (ret >= errCode)
            {
                // The device returns a baud-rate index, mapped here to text: 0 to 1200, 1 to 2400,
                // 2 to 4800, 3 to 9600, 4 to 19200, 5 to 38400, 6 to 57600, and any other index to
                // 115200. Later it is parsed back to an int for Model.Baudrate.
                switch (value)
                {
                    case 0:
                        objDeviceParam.RS232BaudRate = "1200";
                        break;
                    case 1:
                        objDeviceParam.RS232BaudRate = "2400";
                        break;
                    case 2:
                        objDeviceParam.RS232BaudRate = "4800";
                        break;
                    case 3:
                        objDeviceParam.RS232BaudRate = "9600";
                        break;
                    case 4:
                        objDeviceParam.RS232BaudRate = "19200";
                        break;
                    case 5:
                        objDeviceParam.RS232BaudRate = "38400";
                        break;
                    case 6:
                        objDeviceParam.RS232BaudRate = "57600";
                        break;
                    default:
                        objDeviceParam.RS232BaudRate = "115200";
                        break;
                }

            }
            if (isPrint) LogServer.WriteLog("获取波特率：" + Convert.ToSingle(objDeviceParam.RS232BaudRate) + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.RecMode, out value);
            // These checks compare with the literal 0, which is the same threshold as errCode.
            if (ret >= 0)
            {
                objDeviceParam.Only1_1Mode = value;
            }
            if (isPrint) LogServer.WriteLog("只用1:1比对：" + objDeviceParam.Only1_1Mode + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.OnlyCard, out value);
            if (ret >= 0)
            {
                objDeviceParam.OnlyCheckCard = value;
            }
            if (isPrint) LogServer.WriteLog("只验证号码卡：" + objDeviceParam.OnlyCheckCard + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.MifareMustRegistered, out value);
            if (ret >= 0)
            {
                objDeviceParam.MifireMustRegistered = value;
            }
            if (isPrint) LogServer.WriteLog("Mifire卡必须注册：" + objDeviceParam.MifireMustRegistered + "|" + optValue + "|" + ret.ToString(), true);

            // The ~RFCardOn, ~MIFARE and ~MIFAREID options are numeric and go to RFCardOn, Mifire
            // and MifireId only when they parse.
            ret = STD_Comm.GetSysOption("~RFCardOn", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.RFCardOn = value;
            }
            if (isPrint) LogServer.WriteLog("RFCardOn：" + objDeviceParam.RFCardOn + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("~MIFARE", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.Mifire = value;
            }
            if (isPrint) LogServer.WriteLog("MIFARE：" + objDeviceParam.Mifire + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("~MIFAREID", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.MifireId = value;
            }
            if (isPrint) LogServer.WriteLog("MIFAREID：" + objDeviceParam.MifireId + "|" + optValue + "|" + ret.ToString(), true);

            // TFT devices expose FreeTime as an option; other devices expose FreeType and FreeTime
            // through GetDeviceInfo. STD_SetDeviceParam writes them back along the same split.
            if (objDeviceParam.IsTFTMachine)
            {
                ret = STD_Comm.GetSysOption("FreeTime", out optValue);
                if (ret >= errCode && int.TryParse(optValue, out value))
                {
                    objDeviceParam.FreeTime = value;
                }
                if (isPrint) LogServer.WriteLog("空闲设置：" + objDeviceParam.FreeTime + "|" + optValue + "|" + ret.ToString(), true);
            }
            else
            {

                ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.FreeType, out value);
                if (ret >= 0)
                {
                    objDeviceParam.FreeType = value;
                }
                if (isPrint) LogServer.WriteLog("空闲方式：" + objDeviceParam.FreeType + "|" + optValue + "|" + ret.ToString(), true);
                ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.FreeTime, out value);
                if (ret >= 0)
                {
                    objDeviceParam.FreeTime = value;
                }
                if (isPrint) LogServer.WriteLog("空闲时间：" + objDeviceParam.FreeTime + "|" + optValue + "|" + ret.ToString(), true);
            }
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.DateFormat, out value);
            if (ret >= 0)
            {
                objDeviceParam.DateFormat = value;
            }
            if (isPrint) LogServer.WriteLog("日期格式：" + objDeviceParam.DateFormat + "|" + optValue + "|" + ret.ToString(), true);

            // NoDisplayFun must be read before the language query, because it selects which option
            // holds the language.
            ret = STD_Comm.GetSysOption("NoDisplayFun", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.NoDisplayFun = value;
            }
            if (isPrint) LogServer.WriteLog("NoDisplayFun：" + objDeviceParam.NoDisplayFun + "|" + optValue + "|" + ret.ToString(), true);

            // When NoDisplayFun is 1 the language comes from NewVoice, otherwise from NewLng. The
            // same variable holds the option name going in and the answer coming out.
            optValue = objDeviceParam.NoDisplayFun == 1 ? "NewVoice" : "NewLng";
            ret = STD_Comm.GetSysOption(optValue, out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.UILanguage = value;
            }
            if (isPrint) LogServer.WriteLog("语言：" + objDeviceParam.UILanguage + "|" + optValue + "|" + ret.ToString(), true);

            // VoiceTipsOn uses GetDeviceInfo, while VRYVH, KeyPadBeep, TOMenu and VOLUME below are
            // numeric options.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.VoiceTipsOn, out value);
            if (ret >= 0)
            {
                objDeviceParam.VoiceTipsOn = value;
            }
            if (isPrint) LogServer.WriteLog("语音提示：" + objDeviceParam.VoiceTipsOn + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("VRYVH", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.VRYVH = value;
            }
            if (isPrint) LogServer.WriteLog("验证语音：" + objDeviceParam.VRYVH + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("KeyPadBeep", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.KeyPadBeep = value;
            }
            if (isPrint) LogServer.WriteLog("键盘语音：" + objDeviceParam.KeyPadBeep + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("TOMenu", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.TOMenu = value;
            }
            if (isPrint) LogServer.WriteLog("菜单超时时间：" + objDeviceParam.TOMenu + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetSysOption("VOLUME", out optValue);
            if (ret >= errCode && int.TryParse(optValue, out value))
            {
                objDeviceParam.VOLUME = value;
            }
            if (isPrint) LogServer.WriteLog("音量：" + objDeviceParam.VOLUME + "|" + optValue + "|" + ret.ToString(), true);

            // The NetOn, RS232On and RS485On flags are read here and written back by
            // STD_SetDeviceParam.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.NetOn, out value);
            if (ret >= 0)
            {
                objDeviceParam.NetOn = value;
            }
            if (isPrint) LogServer.WriteLog("网络功能是否启用：" + objDeviceParam.NetOn + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.RS232On, out value);
            if (ret >= 0)
            {
                objDeviceParam.RS232On = value;
            }
            if (isPrint) LogServer.WriteLog("RS232功能是否启用：" + objDeviceParam.RS232On + "|" + optValue + "|" + ret.ToString(), true);

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.RS485On, out value);
            if (ret >= 0)
            {
                objDeviceParam.RS485On = value;
            }
            if (isPrint) LogServer.WriteLog("RS485功能是否启用：" + Convert.ToSingle(objDeviceParam.RS485On) + "|" + optValue + "|" + ret.ToString(), true);

            // CompatOldFirmware is stored as the raw answer, and only the exact text "0" triggers
            // the FingerFunOn query below.
            ret = STD_Comm.GetSysOption("CompatOldFirmware", out optValue);
            if (ret >= 0)
            {
                objDeviceParam.CompatOldFirmware = optValue;
            }
            if (isPrint) LogServer.WriteLog("是否为固件新架构：" + optValue + "|" + optValue + "|" + ret.ToString(), true);

            if (objDeviceParam.CompatOldFirmware == "0")
            {
                ret = STD_Comm.GetSysOption("FingerFunOn", out optValue);
                if (ret >= 0)
                {
                    objDeviceParam.FingerFunOn = optValue;
                }
                if (isPrint) LogServer.WriteLog("判断固件新架构的机器是否支持指纹：" + Convert.ToSingle(objDeviceParam.FingerFunOn) + "|" + optValue + "|" + ret.ToString(), true);
            }

            // value is reset to 0 before each Wi-Fi query, so a failed query or unparsable text
            // stores 0 rather than the number left over from the previous query.
            ret = STD_Comm.GetSysOption("WIFI", out optValue);
            value = 0;
            if (ret >= 0)
            {
                int.TryParse(optValue, out value);
            }

            objDeviceParam.WIFI = value;
            if (isPrint) LogServer.WriteLog("WIFI：" + Convert.ToSingle(objDeviceParam.WIFI) + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("WifiOn", out optValue);
            value = 0;
            if (ret >= 0)
            {
                int.TryParse(optValue, out value);
            }

            objDeviceParam.WIFIOn = value;
            if (isPrint) LogServer.WriteLog("WifiOn：" + Convert.ToSingle(objDeviceParam.WIFIOn) + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("WirelessDHCP", out optValue);
            value = 0;
            if (ret >= 0)
            {
                int.TryParse(optValue, out value);
            }

            objDeviceParam.WIFIDHCP = value;
            if (isPrint) LogServer.WriteLog("WirelessDHCP：" + Convert.ToSingle(objDeviceParam.WIFIDHCP) + "|" + optValue + "|" + ret.ToString(), true);
            // The wireless SSID, key, address, mask and gateway are stored as raw strings whenever
            // the code is non-negative, with no format check.
            ret = STD_Comm.GetSysOption("WirelessSSID", out optValue);
            if (ret >= 0)
            {
                objDeviceParam.WirelessSSID = optValue;
            }
            if (isPrint) LogServer.WriteLog("WirelessSSID：" + Convert.ToSingle(objDeviceParam.WirelessSSID) + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("WirelessKey", out optValue);
            if (ret >= 0)
            {
                objDeviceParam.WirelessKey = optValue;
            }
            // The wireless key itself is never logged; the line shows "******" when a key is
            // present and nothing otherwise.
            if (isPrint) LogServer.WriteLog("WirelessKey：" + (string.IsNullOrEmpty(objDeviceParam.WirelessKey) ? "" : "******") + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("WirelessAddr", out optValue);
            if (ret >= 0)
            {
                objDeviceParam.WirelessAddr = optValue;
            }
            if (isPrint) LogServer.WriteLog("WirelessAddr：" + Convert.ToSingle(objDeviceParam.WirelessAddr) + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("WirelessMask", out optValue);
            if (ret >= 0)
            {
                objDeviceParam.WirelessMask = optValue;
            }
            if (isPrint) LogServer.WriteLog("WirelessMask：" + Convert.ToSingle(objDeviceParam.WirelessMask) + "|" + optValue + "|" + ret.ToString(), true);
            ret = STD_Comm.GetSysOption("WirelessGateWay", out optValue);
            if (ret >= 0)
            {
                objDeviceParam.WirelessGateWay = optValue;
            }
            if (isPrint) LogServer.WriteLog("获取wifi结束|" + optValue + "|" + ret.ToString(), true);
            // A blank answer sets the site-code flag to 0; any other answer goes through
            // int.Parse, which throws on non-numeric text.
            ret = STD_Comm.GetSysOption("WGCardWithSiteCode", out optValue);
            if (ret >= 0)
            {
                if (string.IsNullOrWhiteSpace(optValue.Trim()))
                {
                    objDeviceParam.WGCardWithSiteCode = 0;
                }
                else
                {
                    objDeviceParam.WGCardWithSiteCode = int.Parse(optValue);
                }
            }
            if (isPrint) LogServer.WriteLog("获取WGCardWithSiteCode结束|" + optValue + "|" + ret.ToString(), true);
            //赋值
            Model.BiometricType = objDeviceParam.BiometricType;
            // From here the gathered values are copied onto Model; Model.SiteCode receives the
            // WGCardWithSiteCode value.
            Model.BiometricVersion = objDeviceParam.BiometricVersion;
            Model.BiometricMaxCount = objDeviceParam.BiometricMaxCount;
            Model.BiometricUsedCount = objDeviceParam.BiometricUsedCount;
            // These six fields are set to fixed values (1000, 1, 1, 1, 0, 0) rather than read from
            // the device.
            Model.device_type = 1000;
            Model.acpanel_type = 1;
            Model.door_count = 1;
            Model.reader_count = 1;
            Model.aux_in_count = 0;
            Model.aux_out_count = 0;
            Model.platform = objDeviceParam.Platform;
            Model.device_name = objDeviceParam.DeviceName;
            // CardFun equal to 1 maps to IsOnlyRFMachine 1; any other CardFun maps to 0.
            Model.IsOnlyRFMachine = objDeviceParam.CardFun == 1 ? 1 : 0;
            Model.PinWidth = objDeviceParam.PinWidth;
            Model.IsTFTMachine = objDeviceParam.IsTFTMachine;
            Model.max_finger_count = objDeviceParam.MaxUserFingerCount;
            Model.fingercount = objDeviceParam.TemplateCount;
            Model.FaceCount = objDeviceParam.FaceCount;
            Model.max_user_count = objDeviceParam.MaxUserCount;
            Model.usercount = objDeviceParam.UserCount;
            Model.ACFun = objDeviceParam.AcFun;
            Model.FirmwareVersion = objDeviceParam.FirmVer;
            Model.sn = objDeviceParam.SerialNumber;
            Model.WIFI = objDeviceParam.WIFI;
            Model.WIFIOn = objDeviceParam.WIFIOn;
            Model.WIFIDHCP = objDeviceParam.WIFIDHCP;
            Model.WirelessSSID = objDeviceParam.WirelessSSID;
            Model.WirelessKey = objDeviceParam.WirelessKey;
            Model.WirelessAddr = objDeviceParam.WirelessAddr;
            Model.WirelessMask = objDeviceParam.WirelessMask;
            Model.WirelessGateWay = objDeviceParam.WirelessGateWay;
            Model.CardFun = objDeviceParam.CardFun;
            Model.FaceFunOn = objDeviceParam.FaceFunOn;
            Model.ipaddress = objDeviceParam.IPAddress;
            Model.subnet_mask = objDeviceParam.NetMask;
            Model.gateway = objDeviceParam.GATEIPAddress;
            // A non-numeric or missing ZKFPVersion leaves value at 0 after TryParse. A CardFun of
            // 1 forces FpVersion to 0 whatever the device reported.
            int.TryParse(objDeviceParam.ZKFPVersion, out value);
            Model.FpVersion = value;
            if (objDeviceParam.CardFun == 1)
            {
                Model.FpVersion = 0;
            }
            Model.MachineNumber = objDeviceParam.MachineNumber;
            // The baud text goes back to a number, so "9600" becomes 9600. If the baud query
            // failed and the text was never set, TryParse yields 0.
            int.TryParse(objDeviceParam.RS232BaudRate, out value);
            Model.Baudrate = value;
            Model.UserExtFmt = objDeviceParam.UserExtFmt;
            Model.Only1_1Mode = objDeviceParam.Only1_1Mode;
            Model.OnlyCheckCard = objDeviceParam.OnlyCheckCard;
            Model.MifireMustRegistered = objDeviceParam.MifireMustRegistered;
            Model.RFCardOn = objDeviceParam.RFCardOn;
            Model.Mifire = objDeviceParam.Mifire;
            Model.MifireId = objDeviceParam.MifireId;
            Model.NetOn = objDeviceParam.NetOn;
            Model.RS232On = objDeviceParam.RS232On;
            Model.RS485On = objDeviceParam.RS485On;
            Model.FreeType = objDeviceParam.FreeType;
            Model.FreeTime = objDeviceParam.FreeTime;
            // DateFormat and UILanguage are narrowed to short here; the other counters are copied
            // unchanged.
            Model.DateFormat = (short)objDeviceParam.DateFormat;
            Model.NoDisplayFun = objDeviceParam.NoDisplayFun;
            Model.UILanguage = (short)objDeviceParam.UILanguage;
            Model.VoiceTipsOn = objDeviceParam.VoiceTipsOn;
            Model.TOMenu = objDeviceParam.TOMenu;
            Model.VOLUME = objDeviceParam.VOLUME;
            Model.VRYVH = objDeviceParam.VRYVH;
            Model.KeyPadBeep = objDeviceParam.KeyPadBeep;
            Model.CompatOldFirmware = objDeviceParam.CompatOldFirmware;
            Model.FingerFunOn = objDeviceParam.FingerFunOn;
            Model.FvFunOn = objDeviceParam.FvFunOn;
            Model.SiteCode = objDeviceParam.WGCardWithSiteCode;
            Model.VisilightFun = objDeviceParam.VisilightFun;
            Model.MaskDetectionFunOn = objDeviceParam.MaskDetectionFunOn;
            Model.IRTempDetectionFunOn = objDeviceParam.IRTempDetectionFunOn;
            if (isPrint) LogServer.WriteLog("赋值给Model结束|" + ret.ToString(), true);
            // This is the code of the WGCardWithSiteCode query, the last one made, so a failure
            // earlier in the sequence is not reflected in it.
            return ret;
        }

        /// <summary>
        /// Writes the editable device settings from Model in a fixed order and stops at the first
        /// negative code. Each failure logs the setting name and the code before returning it.
        /// Settings written before a failure stay changed on the device.
        /// </summary>
        public int STD_SetDeviceParam(OBMEVAN.Data.Model.Machines Model)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            // ~ZKFPVersion is written from Model.FpVersion, the value STD_GetDeviceParam derived
            // from the device's fingerprint version.
            ret = STD_Comm.SetSysOption("~ZKFPVersion", Model.FpVersion.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "ZKFPVersion", ret), true);
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.RecMode, Model.Only1_1Mode);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "Only1_1Mode", ret), true);
                return ret;
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.OnlyCard, Model.OnlyCheckCard);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "OnlyCheckCard", ret), true);
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.MifareMustRegistered, Model.MifireMustRegistered);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "MifareCardHaveToRegister", ret), true);
                return ret;
            }
            // This branch reads the IsTFTMachine flag cached on the communication object's record
            // rather than asking the device, so that record must already carry the correct flag.
            if (STD_Comm.Device.IsTFTMachine)
            {
                // TFT devices take FreeTime as an option string; other devices take FreeType and
                // FreeTime through SetDeviceInfo, the same split used when reading.
                ret = STD_Comm.SetSysOption("FreeTime", Model.FreeTime.ToString(), true);
                if (ret < 0)
                {
                    LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "FreeTime", ret), true);
                    return ret;
                }
            }
            else
            {
                ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.FreeType, Model.FreeType);
                if (ret < 0)
                {
                    LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "IdleType", ret), true);
                    return ret;
                }
                ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.FreeTime, Model.FreeTime);
                if (ret < 0)
                {
                    LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "IdleTime", ret), true);
                    return ret;
                }
            }

            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.DateFormat, Model.DateFormat);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "DateFormat", ret), true);
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.VoiceTipsOn, Model.VoiceTipsOn);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "VoiceEnabled", ret), true);
                return ret;
            }
            ret = STD_Comm.SetSysOption("VRYVH", Model.VRYVH.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "VRYVH", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("KeyPadBeep", Model.KeyPadBeep.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "KeyPadBeep", ret), true);
                return ret;
            }

            ret = STD_Comm.SetSysOption("TOMenu", Model.TOMenu.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "TOMenu", ret), true);
                return ret;
            }

            // The cached VisilightFun flag decides this write: VOLUME is sent only when the flag
            // is not 1.
            if (STD_Comm.Device.VisilightFun != 1)
            {
                ret = STD_Comm.SetSysOption("VOLUME", Model.VOLUME.ToString(), true);
                if (ret < 0)
                {
                    LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "VOLUME", ret), true);
                    return ret;
                }
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.NetOn, Model.NetOn);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "NetworkEnabled", ret), true);
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.RS232On, Model.RS232On);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "RS232Enabled", ret), true);
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.RS485On, Model.RS485On);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "RS485Enabled", ret), true);
                return ret;
            }
            // When every write succeeds, the code of the RS485On write is returned.
            return ret;
        }

        /// <summary>
        /// Reads the settings of the single door into objDoorParam, using option names and the
        /// DoorDrvTime device-info code. Failed or unparsable answers leave the ObjDoorInfo
        /// defaults, and those defaults are still copied. The returned code is that of the last
        /// query (SRBOn).
        /// </summary>
        public int STD_GetDoorParam(OBMEVAN.Data.Model.AccDoor objDoorParam)
        {
            int ret = 0;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            int value;
            string optValue;
            // The ObjDoorInfo is built for LockDoor1; these devices are treated as having one
            // door.
            ObjDoorInfo doorInfo = new ObjDoorInfo(DoorType.LockDoor1);
            ret = STD_Comm.GetSysOption("DSM", out optValue);
            if (ret >= 0 && int.TryParse(optValue, out value))
            {
                // The device's DSM value is shifted up by one and anything above 2 wraps to 0:
                // device 0 becomes 1, 1 becomes 2 and 2 becomes 0. STD_SetDoorParam applies the
                // reverse.
                value = value + 1;
                value = value > 2 ? 0 : value;
                doorInfo.DoorSensorType = value;
            }
            ret = STD_Comm.GetSysOption("ODD", out optValue);
            if (ret >= 0 && int.TryParse(optValue, out value))
            {
                doorInfo.DoorDetectortime = value;
            }

            ret = STD_Comm.GetSysOption("MasterState", out optValue);
            if (ret >= 0 && int.TryParse(optValue, out value))
            {
                doorInfo.DoorReaderIOState = value;
            }

            // The lock drive time is the one door value read through GetDeviceInfo rather than as
            // an option.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.DoorDrvTime, out value);
            if (ret >= 0)
            {
                doorInfo.DoorDrivertime = value;
            }

            ret = STD_Comm.GetSysOption("DoorSensorTimeout", out optValue);
            if (ret >= 0 && int.TryParse(optValue, out value))
            {
                doorInfo.DoorSensorTimeout = value;
            }

            ret = STD_Comm.GetSysOption("ERRTimes", out optValue);
            if (ret >= 0 && int.TryParse(optValue, out value))
            {
                doorInfo.ERRTimes = value;
            }

            ret = STD_Comm.GetSysOption("SRBOn", out optValue);
            if (ret >= 0 && int.TryParse(optValue, out value))
            {
                doorInfo.SRBOn = value;
            }
            // card_intervaltime takes DoorIntertime, which no query here sets, so it carries
            // whatever ObjDoorInfo holds.
            objDoorParam.door_sensor_status = doorInfo.DoorSensorType;
            objDoorParam.sensor_delay = doorInfo.DoorDetectortime;
            objDoorParam.readerIOState = doorInfo.DoorReaderIOState;
            objDoorParam.lock_delay = doorInfo.DoorDrivertime;
            objDoorParam.card_intervaltime = doorInfo.DoorIntertime;
            objDoorParam.DoorSensorTimeout = doorInfo.DoorSensorTimeout;
            objDoorParam.ERRTimes = doorInfo.ERRTimes;
            objDoorParam.SRBOn = doorInfo.SRBOn;
            return ret;
        }

        /// <summary>
        /// Writes the door settings, the normal-open time zone on TFT devices, and group 1 built
        /// from the door's time zones and verify mode. It stops at the first negative code, logging
        /// the setting name, but earlier writes remain on the device.
        /// </summary>
        public int STD_SetDoorParam(OBMEVAN.Data.Model.AccDoor objDoorParam, int DefaultTimeZoneId)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            // The early exit returns 0, the same value as a successful run, so callers cannot tell
            // skipped writes from completed ones by the code alone.
            if (STD_Comm.LockFunOn < 1)
            {
                //没有门禁功能，直接返回
                return ret;
            }
            ret = ret;
            // This is the inverse of the mapping in STD_GetDoorParam: status 1 becomes 0, 2
            // becomes 1, and 0 becomes -1, which wraps to 2. A round trip therefore keeps the
            // value.
            int dTmp = objDoorParam.door_sensor_status - 1;
            dTmp = dTmp < 0 ? 2 : dTmp;
            ret = STD_Comm.SetSysOption("DSM", dTmp.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "DSM", ret), true);
                return ret;
            }
            ret = STD_Comm.SetSysOption("ODD", objDoorParam.sensor_delay.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "ODD", ret), true);
                return ret;
            }
            ret = STD_Comm.SetSysOption("MasterState", objDoorParam.readerIOState.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "MasterState", ret), true);
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.DoorDrvTime, objDoorParam.lock_delay);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "LockDrivingTime", ret), true);
                return ret;
            }
            ret = STD_Comm.SetSysOption("DoorSensorTimeout", objDoorParam.DoorSensorTimeout.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "DoorSensorTimeout", ret), true);
                return ret;
            }
            ret = STD_Comm.SetSysOption("ERRTimes", objDoorParam.ERRTimes.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "ERRTimes", ret), true);
                return ret;
            }
            ret = STD_Comm.SetSysOption("SRBOn", objDoorParam.SRBOn.ToString(), true);
            if (ret < 0)
            {
                LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "SRBOn", ret), true);
                return ret;
            }
            // The cached TFT flag decides the normal-open time zone write, which goes through
            // STD_SetOpenTimeZone to the ~DOTZ option.
            if (STD_Comm.Device.IsTFTMachine)
            {
                ret = STD_SetOpenTimeZone(objDoorParam.NormalOpenTZ);
                if (ret < 0)
                {
                    LogServer.WriteLog(string.Format("Set {0} error. Error code is {1}", "NormalOpenTZ", ret), true);
                    return ret;
                }
            }
            // The door's three time zones become group 1, valid on holidays, with opendoor_type as
            // its verify mode; this one group is sent in a list of one.
            Group group = new Group();
            List<Group> lstGrup = new List<Group>();
            group.GroupNo = 1;
            group.TimeZoneId1 = objDoorParam.GroupTZ1;
            group.TimeZoneId2 = objDoorParam.GroupTZ2;
            group.TimeZoneId3 = objDoorParam.GroupTZ3;
            group.ValidOnHoliday = 1;
            group.VerifyMode = objDoorParam.opendoor_type;
            lstGrup.Add(group);
            // The result is SetGroup's code, whatever the earlier successful writes returned.
            ret = STD_Comm.SetGroup(lstGrup);

            return ret;
        }

        /// <summary>
        /// Reads the Wiegand output and input settings. Any negative code ends the method with
        /// WiegandFmt left null. On success a fully filled copy is returned, so callers never
        /// receive a half-read format.
        /// </summary>
        public int STD_GetWiegandFmt(out STD_WiegandFmt WiegandFmt)
        {
            int ret = 0;
            int errCode = 0;
            int value;
            bool TFTMachine;
            string optValue;
            STD_WiegandFmt wiegandFmt = new STD_WiegandFmt();
            ret = errCode;
            // The out parameter is set to null before the guard, so it is null on both the -999
            // and the failure paths.
            WiegandFmt = null;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            // The result of this first TFT query is not used; the query at the branch below
            // decides the output content option.
            STD_Comm.IsTFTMachine(out TFTMachine);
            ret = STD_Comm.GetSysOption("WiegandFmt", out optValue);
            if (ret < errCode)
            {
                return ret;
            }
            wiegandFmt.OutWiegandFmt = optValue;

            // The failure id, area code, pulse interval and pulse width come from GetDeviceInfo as
            // integers, in that order.
            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.WgFailureId, out value);
            if (ret < errCode)
            {
                return ret;
            }
            wiegandFmt.OutFailureId = value;

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.WgAreaCode, out value);
            if (ret < errCode)
            {
                return ret;
            }
            wiegandFmt.OutAreaCode = value;

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.WgPulseIntv, out value);
            if (ret < errCode)
            {
                return ret;
            }
            wiegandFmt.OutPulseInterval = value;

            ret = STD_Comm.GetDeviceInfo(DeviceInfoCode.WgPulseWidth, out value);
            if (ret < errCode)
            {
                return ret;
            }
            wiegandFmt.OutPulseWidth = value;

            // If the TFT query itself fails, OutContent keeps its default and reading goes on with
            // the input settings instead of returning.
            if (STD_Comm.IsTFTMachine(out TFTMachine) >= 0)
            {
                if (TFTMachine)
                {
                    // TFT devices keep the output content in WiegandOutType, and other devices
                    // keep it in WiegandID; the setter writes to the same pair.
                    ret = STD_Comm.GetSysOption("WiegandOutType", out optValue);
                    if (ret < errCode)
                    {
                        return ret;
                    }
                }
                else
                {
                    ret = STD_Comm.GetSysOption("WiegandID", out optValue);
                    if (ret < errCode)
                    {
                        return ret;
                    }
                }
                // TryParse leaves 0 when the text is not a number, and the same holds for the
                // numeric input settings below.
                int.TryParse(optValue, out value);
                wiegandFmt.OutContent = value;
            }

            ret = STD_Comm.GetSysOption("ExtWiegandInFmt", out optValue);
            if (ret < errCode)
            {
                return ret;
            }
            wiegandFmt.InWiegandFmt = optValue;

            ret = STD_Comm.GetSysOption("ExtWGInBitsCount", out optValue);
            if (ret < errCode)
            {
                return ret;
            }
            int.TryParse(optValue, out value);
            wiegandFmt.InBitCount = value;

            ret = STD_Comm.GetSysOption("ExtWGInPulseWidth", out optValue);
            if (ret < errCode)
            {
                return ret;
            }
            int.TryParse(optValue, out value);
            wiegandFmt.InPulseWidth = value;

            ret = STD_Comm.GetSysOption("ExtWGInPulseInterval", out optValue);
            if (ret < errCode)
            {
                return ret;
            }
            int.TryParse(optValue, out value);
            wiegandFmt.InPulseInterval = value;

            ret = STD_Comm.GetSysOption("WiegandInType", out optValue);
            if (ret < errCode)
            {
                return ret;
            }
            int.TryParse(optValue, out value);
            wiegandFmt.InContent = value;
            // The values are copied field by field into a new object, which is assigned only after
            // every read has succeeded.
            WiegandFmt = new STD_WiegandFmt();
            WiegandFmt.InBitCount = wiegandFmt.InBitCount;
            WiegandFmt.InContent = wiegandFmt.InContent;
            WiegandFmt.InPulseInterval = wiegandFmt.InPulseInterval;
            WiegandFmt.InPulseWidth = wiegandFmt.InPulseWidth;
            WiegandFmt.InWiegandFmt = wiegandFmt.InWiegandFmt;
            WiegandFmt.OutAreaCode = wiegandFmt.OutAreaCode;
            WiegandFmt.OutContent = wiegandFmt.OutContent;
            WiegandFmt.OutFailureId = wiegandFmt.OutFailureId;
            WiegandFmt.OutPulseInterval = wiegandFmt.OutPulseInterval;
            WiegandFmt.OutPulseWidth = wiegandFmt.OutPulseWidth;
            WiegandFmt.OutWiegandFmt = wiegandFmt.OutWiegandFmt;
            return ret;
        }

        /// <summary>
        /// Writes the Wiegand settings in the same order STD_GetWiegandFmt reads them and returns
        /// at the first negative code. Earlier writes stay on the device. Nothing checks for a null
        /// WiegandFmt.
        /// </summary>
        public int STD_SetWiegandFmt(STD_WiegandFmt WiegandFmt)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetSysOption("WiegandFmt", WiegandFmt.OutWiegandFmt, true);
            if (ret < 0)
            {
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.WgFailureId, WiegandFmt.OutFailureId);
            if (ret < 0)
            {
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.WgAreaCode, WiegandFmt.OutAreaCode);
            if (ret < 0)
            {
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.WgPulseIntv, WiegandFmt.OutPulseInterval);
            if (ret < 0)
            {
                return ret;
            }
            ret = STD_Comm.SetDeviceInfo(DeviceInfoCode.WgPulseWidth, WiegandFmt.OutPulseWidth);
            if (ret < 0)
            {
                return ret;
            }
            bool TFTMachine;
            // When the TFT query fails, the output content write is skipped silently and the input
            // settings are still written.
            if (STD_Comm.IsTFTMachine(out TFTMachine) >= 0)
            {
                if (TFTMachine)
                {
                    ret = STD_Comm.SetSysOption("WiegandOutType", WiegandFmt.OutContent.ToString(), true);
                    if (ret < 0)
                    {
                        return ret;
                    }
                }
                else
                {
                    ret = STD_Comm.SetSysOption("WiegandID", WiegandFmt.OutContent.ToString(), true);
                    if (ret < 0)
                    {
                        return ret;
                    }
                }
            }
            ret = STD_Comm.SetSysOption("ExtWiegandInFmt", WiegandFmt.InWiegandFmt, true);
            if (ret < 0)
            {
                return ret;
            }
            ret = STD_Comm.SetSysOption("ExtWGInBitsCount", WiegandFmt.InBitCount.ToString(), true);
            if (ret < 0)
            {
                return ret;
            }
            ret = STD_Comm.SetSysOption("ExtWGInPulseWidth", WiegandFmt.InPulseWidth.ToString(), true);
            if (ret < 0)
            {
                return ret;
            }
            ret = STD_Comm.SetSysOption("ExtWGInPulseInterval", WiegandFmt.InPulseInterval.ToString(), true);
            if (ret < 0)
            {
                return ret;
            }
            // The code from this last write, WiegandInType, is the method's result.
            ret = STD_Comm.SetSysOption("WiegandInType", WiegandFmt.InContent.ToString(), true);
            return ret;
        }

        /// <summary>
        /// The optional time is passed on as is, including null; what null means is left to the
        /// communication object.
        /// </summary>
        public int STD_SetDeviceTime(DateTime? dateTime = null)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetDeviceTime(dateTime);
            return ret;
        }

        /// <summary>
        /// Sends the new IP address through the dedicated call rather than as an option.
        /// </summary>
        public int STD_SetIpAddress(string IP)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetDeviceIP(IP);
            return ret;
        }

        /// <summary>
        /// Unlike most setters here, the caller chooses the SetSysOption flag; it defaults to true,
        /// the value the other writers always pass.
        /// </summary>
        public int STD_SetSubnetMask(string SubnetMask, bool EffectiveImmediately = true)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetSysOption("NetMask", SubnetMask, EffectiveImmediately);
            return ret;
        }

        public int STD_SetGateWay(string GateWay, bool EffectiveImmediately = true)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetSysOption("GATEIPAddress", GateWay, EffectiveImmediately);
            return ret;
        }

        /// <summary>
        /// Passes the numeric communication password to the device and returns its code.
        /// </summary>
        public int STD_SetDeviceCommPwd(int Pwd)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetDeviceCommPwd(Pwd);
            return ret;
        }

        /// <summary>
        /// count is 0 before the guard, so a -999 return still gives a defined count.
        /// </summary>
        public int STD_GetRecordCount(MachineDataStatusCode code, out int count)
        {
            int ret = 0;
            count = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.GetDeviceStatus(code, out count);
            return ret;
        }

        /// <summary>
        /// Writes any single device-info code directly; this is the generic form of the fixed calls
        /// in STD_SetDeviceParam.
        /// </summary>
        public int STD_SetDeviceInfo(DeviceInfoCode code, int value)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetDeviceInfo(code, value);
            return ret;
        }

        /// <summary>
        /// Prefers the BuildVersion option and returns as soon as it gives a non-blank value with a
        /// non-negative code. Otherwise it falls back to GetFirmwareVersion, whose text and code
        /// replace the first answer.
        /// </summary>
        public int STD_GetFirmwareVersion(out string FirmwareVer)
        {
            FirmwareVer = "";
            if (STD_Comm == null) return ErrNotInitialized;
            int ret = STD_Comm.GetSysOption("BuildVersion", out FirmwareVer);
            if (ret >= 0 && !string.IsNullOrWhiteSpace(FirmwareVer))
            {
                return ret;
            }
            ret = STD_Comm.GetFirmwareVersion(out FirmwareVer);
            return ret;
        }

        /// <summary>
        /// No null guard here: InitDevice must have run, because STD_Comm is used directly.
        /// </summary>
        public int STD_GetAllTransaction(out List<ObjTransAction> lstTransaction)
        {
            return STD_Comm.GetAllTransaction(out lstTransaction);
        }

        /// <summary>
        /// Clears the device's transaction log through ClearGLog and returns its code.
        /// </summary>
        public int STD_ClearGLog()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.ClearGLog();
            return ret;
        }

        /// <summary>
        /// Converts a database user into the device's user record. Null card numbers and passwords
        /// become empty strings. Start and end times are filled only when both access dates are
        /// present.
        /// </summary>
        private ObjUser User2DevUser(UserInfo userInfo)
        {
            ObjUser objUser = new ObjUser();
            // Id comes from UserId and Pin from BadgeNumber, so the device identifies users by
            // badge number.
            objUser.Id = userInfo.UserId.ToString();
            objUser.Pin = userInfo.BadgeNumber;
            objUser.Name = userInfo.Name;
            objUser.CardNo = userInfo.CardNo;
            objUser.Privilege = userInfo.Privilege;
            if (string.IsNullOrEmpty(objUser.CardNo))
            {
                objUser.CardNo = string.Empty;
            }
            // The global IsECardTong flag chooses the password source: MVerifyPass when it equals
            // 1, PassWord otherwise.
            if (OBMEVAN.Data.Model.AccCommon.IsECardTong == 1)
            {
                objUser.Password = userInfo.MVerifyPass;
            }
            else
            {
                objUser.Password = userInfo.PassWord;
            }
            if (string.IsNullOrEmpty(objUser.Password))
            {
                objUser.Password = string.Empty;
            }
            // Group is MorecardGroupId as text; STD_SetUserInfo passes a group-id map alongside
            // these records.
            objUser.Group = userInfo.MorecardGroupId.ToString();
            // Both dates are formatted as "yyyy-MM-dd HH:mm:ss". If either one is missing, both
            // times become empty, so a one-sided validity range is not sent.
            if (userInfo.AccStartDate.HasValue && userInfo.AccEndDate.HasValue)
            {
                objUser.StartTime = userInfo.AccStartDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                objUser.EndTime = userInfo.AccEndDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                objUser.StartTime = string.Empty;
                objUser.EndTime = string.Empty;
            }
            return objUser;
        }
        /// <summary>
        /// 获取所有用户信息
        /// </summary>
        /// <param name="lstUser"></param>
        /// <returns></returns>
        public int STD_GetAllUserInfo(out List<UserInfo> lstUser)
        {
            int ret;
            int errCode = 0;
            ObjUser objUser;
            // The list is created before the guard, so callers get an empty list rather than null,
            // even with -999.
            lstUser = new List<UserInfo>();
            if (STD_Comm == null) return ErrNotInitialized;
            ret = errCode;
            List<ObjUser> lstObjUser;
            UserInfo userInfo;
            // A negative code returns at once with the empty list.
            ret = STD_Comm.GetAllUserInfo(out lstObjUser);
            if (ret < errCode)
            {
                return ret;
            }

            for (int i = 0; i < lstObjUser.Count; i++)
            {
                objUser = lstObjUser[i];
                userInfo = new UserInfo();
                userInfo.BadgeNumber = objUser.Pin;
                userInfo.Name = objUser.Name;
                userInfo.PassWord = objUser.Password;
                userInfo.Privilege = objUser.Privilege;
                userInfo.CardNo = objUser.CardNo;
                // A blank or whitespace-only name is replaced by the PIN, so every returned user
                // has a display name.
                if(objUser.Name == null || objUser.Name.Trim() == "")
                {
                    userInfo.Name = objUser.Pin;
                }
                // A card number that is null, blank or "0" is normalised to an empty string, so
                // "0" and no card look the same to callers.
                if(objUser.CardNo == null || objUser.CardNo.Trim() == "" || objUser.CardNo.Trim() == "0")
                {
                    userInfo.CardNo = "";
                }
                lstUser.Add(userInfo);
            }
            if ((lstUser != null) && lstUser.Count > 0)
            {
                // The result is sorted by BadgeNumber, then Name, then CardNo, into a new list.
                lstUser = lstUser.OrderBy(a => a.BadgeNumber).ThenBy(b => b.Name).ThenBy(c => c.CardNo).ToList();
            }
            return ret;
        }

        /// <summary>
        /// Converts each user with User2DevUser in input order and sends the whole list, with the
        /// group-id map, in one call.
        /// </summary>
        public int STD_SetUserInfo(List<UserInfo> lstUser, Dictionary<int, int> dicPullGroupId_StdGroupId)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ObjUser objUser;
            UserInfo userInfo;
            List<ObjUser> lstObjUser = new List<ObjUser>();
            for (int i = 0; i < lstUser.Count; i++)
            {
                userInfo = lstUser[i];
                objUser = User2DevUser(userInfo);
                lstObjUser.Add(objUser);
            }
            ret = STD_Comm.SetUserInfo(lstObjUser, dicPullGroupId_StdGroupId);
            return ret;
        }
        /// <summary>
        /// 设置用户验证方式 (须保证设备已设置为支持)
        /// </summary>
        /// <param name="lstUserVT"></param>
        /// <returns></returns>
        public int STD_SetUserVerifyMode(List<OBMEVAN.Data.Model.StdSDK.UserVerifyType> lstUserVT)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            // Sends the per-user verify types in one call; the summary notes that the device must
            // already be set up to support them.
            ret = STD_Comm.SetUserInfoEx(lstUserVT);
            return ret;
        }

        /// <summary>
        /// Sends the user time-zone authorisations in one call and returns its code.
        /// </summary>
        public int SetUserAutorize(List<ObjUserAuthorize> lstAuthorize)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = STD_Comm.SetUserTimeZone(lstAuthorize);
            return ret;
        }

        /// <summary>
        /// Deletion uses the same full conversion as upload, so each user needs the fields
        /// User2DevUser reads, such as UserId and MorecardGroupId.
        /// </summary>
        public int STD_DeleteUserInfo(List<UserInfo> lstUser)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ObjUser objUser;
            UserInfo userInfo;
            List<ObjUser> lstObjUser = new List<ObjUser>();
            for (int i = 0; i < lstUser.Count; i++)
            {
                userInfo = lstUser[i];
                objUser = User2DevUser(userInfo);
                lstObjUser.Add(objUser);
            }
            ret = ret;
            ret = STD_Comm.DeleteUserInfo(lstObjUser);
            return ret;
        }

        public int STD_ClearUser()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            // Clears every user on the device through ClearUser and returns its code.
            ret = STD_Comm.ClearUser();
            return ret;
        }

        /// <summary>
        /// Passes the database users straight to the photo upload, without converting them.
        /// </summary>
        public int STD_UploadUserPhoto(List<UserInfo> lstUser)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            int errCode = 0;
            ret = errCode;
            ret = STD_Comm.UploadUserPhoto(lstUser);
            return ret;
        }

        /// <summary>
        /// Converts a database fingerprint template into the device's V10 template record; the
        /// version on the device record decides which stored template blob is encoded.
        /// </summary>
        private ObjTemplateV10 Template2DevTemplate(Template template)
        {
            ObjTemplateV10 objTemplate = new ObjTemplateV10();
            // Only the low four bits of FINGERID are kept, so 0x15 becomes 5 and 9 stays 9.
            objTemplate.FingerID = (FingerType)(template.FINGERID & 0xF);
            objTemplate.Pin = template.Pin;
            // Flags 1 and 3 are cast straight to ValidType; every other flag becomes
            // ValidType.Available.
            switch (template.Flag)
            {
                case 1:
                case 3:
                    objTemplate.Valid = (ValidType)template.Flag;
                    break;
                default:
                    objTemplate.Valid = ValidType.Available;
                    break;
            }
            // Devices whose FpVersion is 10 get TEMPLATE4 and all others get TEMPLATE3,
            // Base64-encoded. A null blob leaves Template unset.
            if (STD_Comm.Device.FpVersion == 10)
            {
                if (template.TEMPLATE4 != null)
                {
                    objTemplate.Template = Convert.ToBase64String(template.TEMPLATE4);
                }
            }
            else
            {
                if (template.TEMPLATE3 != null)
                {
                    objTemplate.Template = Convert.ToBase64String(template.TEMPLATE3);
                }
            }
            return objTemplate;
        }

        /// <summary>
        /// Reads one finger of one user. Template stays null when the read fails or the device
        /// returns no record; otherwise it is rebuilt from the device record.
        /// </summary>
        public int STD_GetUserFpTemplate(int Pin, int FingerId, out OBMEVAN.Data.Model.Template Template)
        {
            int ret = 0;
            int errCode = 0;
            Template = null;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = errCode;
            ObjTemplateV10 objTemplate = null;
            ret = STD_Comm.GetUserFPTemplate(Pin, FingerId, out objTemplate);
            if (ret < errCode)
            {
                return ret;
            }
            if (objTemplate != null)
            {
                Template = new Template();
                Template.FINGERID = (int)objTemplate.FingerID;
                // This is the reverse of the flag mapping: Available gives 1, Duress gives 3, and
                // any other validity gives 0. Valid mirrors the same number.
                Template.Flag = (short)(objTemplate.Valid == ValidType.Available ? 1 : (objTemplate.Valid == ValidType.Duress ? 3 : 0));
                Template.Valid = (int)Template.Flag;
                // The Base64 text is decoded into TempPlate and again into the version-specific
                // field (TEMPLATE4 for version 10, TEMPLATE3 otherwise), so both hold the same
                // bytes.
                Template.TempPlate = Convert.FromBase64String(objTemplate.Template);
                if (STD_Comm.Device.FpVersion == 10)
                {
                    Template.TEMPLATE4 = Convert.FromBase64String(objTemplate.Template);
                }
                else
                {
                    Template.TEMPLATE3 = Convert.FromBase64String(objTemplate.Template);
                }
                Template.Pin = objTemplate.Pin;
            }
            return ret;
        }

        /// <summary>
        /// Returns a new, empty BioTemplate and 0 without contacting the device.
        /// </summary>
        public int STD_GetUserFpTemplate(int Pin, int FingerId, out BioTemplate Template)
        {
            Template = new BioTemplate();
            return 0;
        }

        /// <summary>
        /// Returns an empty list and 0 without contacting the device; the fingerprint and face
        /// variants below do the actual reads.
        /// </summary>
        public int STD_GetAllUserBioTemplate(out List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            lstBioTemplate = new List<BioTemplate>();
            return 0;
        }
        /// <summary>
        /// 获取设备中的用户指纹或面纹信息
        /// </summary>
        /// <param name="lstBioTemplate"></param>
        /// <param name="BioTpye">生物模板类型</param>
        /// <returns></returns>
        public int STD_GetAllUserFPBioTemplate(out List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            // An empty list is assigned before the guard, so the out list is never null, even with
            // -999.
            lstBioTemplate = new List<BioTemplate>();
            if (STD_Comm == null) return ErrNotInitialized;
            return STD_Comm.GetAllUserFPBioTemplate(out lstBioTemplate, BioTpye);
        }
        /// <summary>
        /// 上传/更新用户的指纹模板
        /// </summary>
        /// <param name="lstTemplate"></param>
        /// <returns></returns>
        public int STD_SetUserFPTemplate(List<OBMEVAN.Data.Model.Template> lstTemplate)
        {
            // This check runs before the STD_Comm guard, so an empty or null list returns 0 even
            // when InitDevice has not run.
            if (lstTemplate == null || lstTemplate.Count <= 0)
            {
                return 0; //主控板会报错，这里不报错，以便MC继续走他原本的逻辑
            }
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetUserFPTemplate(lstTemplate);
            return ret;
        }

        public int STD_DeleteUserFPTemplate(List<OBMEVAN.Data.Model.Template> lstTemplate)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.DeleteUserFPTemplate(lstTemplate);
            return ret;
        }

        public int STD_ClearUserFPTemplate()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.ClearFPTemplate();
            return ret;
        }
        public int STD_GetAllUserFaceBioTemplate(out List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            lstBioTemplate = new List<BioTemplate>();
            if (STD_Comm == null) return ErrNotInitialized;
            return STD_Comm.GetAllUserBioTemplate(out lstBioTemplate, BioTpye);
        }

        /// <summary>
        /// Copies the face record field by field and Base64-encodes the template bytes; a null
        /// Template would make Convert throw.
        /// </summary>
        protected ObjFaceTemp DbFace2ObjFace(FaceTemp dbFace)
        {
            return new ObjFaceTemp()
            {
                ActiveTime = dbFace.ActiveTime,
                FaceID = dbFace.FaceId,
                Pin = dbFace.Pin.ToString(),
                Reserved = dbFace.Reserve,
                Size = dbFace.Size,
                Face = Convert.ToBase64String(dbFace.Template),
                Valid = dbFace.Valid,
                VfCount = dbFace.VFCOUNT
            };
        }

        /// <summary>
        /// 上传/更新用户的人脸模板(一个人有多个图片的情况，要跟DataConverter那边处理的一样。)
        /// </summary>
        /// <param name="lstTemplate"></param>
        /// <returns></returns>
        public int STD_SetUserFaceTemplate(List<OBMEVAN.Data.Model.FaceTemp> lstTemplate)
        {
            // Merges the face records into one record per PIN before the upload, using
            // FaceDataConverter.MergeDBFace; records with FaceId 50 are sent unmerged. The result
            // is the upload code for the whole list.
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            FaceTemp faceTemp;
            List<ObjFaceTemp> objFaceTemps = new List<ObjFaceTemp>();

            // 按pin排序一下
            var tempFaceList = lstTemplate.OrderBy(t => t.Pin);

            // faceTemps collects the current run of same-PIN records still waiting to be merged.
            List<FaceTemp> faceTemps = new List<FaceTemp>();

            // Walks the PIN-sorted records. For sorted PINs 3, 3, 5 whose FaceIds are not 50, the
            // two PIN-3 records are merged into one when the 5 arrives, and the PIN-5 record is
            // merged by the final flush: two records in all.
            for (int i = 0; i < tempFaceList.Count(); i++)
            {
                faceTemp = tempFaceList.ElementAt(i);
                // A FaceId 50 record first flushes any pending run as one merged record and is
                // then added on its own. Further records with the same PIN therefore start a new
                // run.
                if (faceTemp.FaceId == 50)
                {
                    if (faceTemps.Count > 0)
                    {
                        faceTemp = FaceDataConverter.MergeDBFace(faceTemps);
                        objFaceTemps.Add(DbFace2ObjFace(faceTemp));
                        faceTemps = new List<FaceTemp>();
                    }
                    objFaceTemps.Add(DbFace2ObjFace(tempFaceList.ElementAt(i)));
                    continue;
                }
                // The run grows while PINs match its first record, which relies on the sort that
                // puts equal PINs next to each other.
                if (faceTemps.Count <= 0 || faceTemp.Pin == faceTemps[0].Pin)   // 第一个
                {
                    faceTemps.Add(faceTemp);
                }
                else  // 该人员的全部已添加到列表片
                {
                    // A new PIN closes the run: the pending records are merged and added, and the
                    // current record starts the next run.
                    faceTemp = FaceDataConverter.MergeDBFace(faceTemps);
                    objFaceTemps.Add(DbFace2ObjFace(faceTemp));
                    faceTemps = new List<FaceTemp>();
                    faceTemps.Add(tempFaceList.ElementAt(i));
                }
            }
            // The last run has no later PIN to close it, so it is flushed here after the loop.
            if (faceTemps.Count > 0)
            {
                faceTemp = FaceDataConverter.MergeDBFace(faceTemps);
                objFaceTemps.Add(DbFace2ObjFace(faceTemp));
                faceTemps = new List<FaceTemp>();
            }
            ret = ret;
            ret = STD_Comm.SetUserFaceTemplate(objFaceTemps);

            return ret;
     
        }
        /// <summary>
        /// 上传失败的人员 会传出一个pin列表
        /// </summary>
        /// <param name="lstTemplate"></param>
        /// <param name="pinList"></param>
        /// <returns></returns>
        public int STD_SetUserFaceTemplate(List<OBMEVAN.Data.Model.FaceTemp> lstTemplate, out List<string> pinList)
        {
            // Builds the same merged list as the overload above and makes one upload. The only
            // difference is the order around FaceId 50 records: the record itself is added before
            // any pending run is flushed, so it can come before that run's merged record.
            int ret = 0;
            // pinList starts as a new empty list and is assigned before the guard, so it is never
            // null.
            pinList = new List<string>();
            if (STD_Comm == null) return ErrNotInitialized;
            FaceTemp faceTemp;
            List<ObjFaceTemp> objFaceTemps = new List<ObjFaceTemp>();

            // 按pin排序一下
            var tempFaceList = lstTemplate.OrderBy(t => t.Pin);

            List<FaceTemp> faceTemps = new List<FaceTemp>();

            for (int i = 0; i < tempFaceList.Count(); i++)
            {
                faceTemp = tempFaceList.ElementAt(i);
                if (faceTemp.FaceId == 50)
                {
                    objFaceTemps.Add(DbFace2ObjFace(faceTemp));
                    if (faceTemps.Count > 0)
                    {
                        faceTemp = FaceDataConverter.MergeDBFace(faceTemps);
                        objFaceTemps.Add(DbFace2ObjFace(faceTemp));
                        faceTemps = new List<FaceTemp>();
                    }
                    continue;
                }
                if (faceTemps.Count <= 0 || faceTemp.Pin == faceTemps[0].Pin)   // 第一个
                {
                    faceTemps.Add(faceTemp);
                }
                else  // 该人员的全部已添加到列表片
                {
                    faceTemp = FaceDataConverter.MergeDBFace(faceTemps);
                    objFaceTemps.Add(DbFace2ObjFace(faceTemp));
                    faceTemps = new List<FaceTemp>();
                    faceTemps.Add(tempFaceList.ElementAt(i));
                }
            }
            if (faceTemps.Count > 0)
            {
                faceTemp = FaceDataConverter.MergeDBFace(faceTemps);
                objFaceTemps.Add(DbFace2ObjFace(faceTemp));
                faceTemps = new List<FaceTemp>();
            }
            ret = ret;
            ret = STD_Comm.SetUserFaceTemplate(objFaceTemps);

            return ret;
        }

        /// <summary>
        /// Builds delete records with identifying fields only; the Face data is not copied, so
        /// template bytes are not needed to delete.
        /// </summary>
        public int STD_DeleteUserFaceTemplate(List<OBMEVAN.Data.Model.FaceTemp> lstFaceTemplate)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ObjFaceTemp objFace;
            FaceTemp faceTemp;
            List<ObjFaceTemp> ObjFaces = new List<ObjFaceTemp>();
            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                faceTemp = lstFaceTemplate[i];
                objFace = new ObjFaceTemp();
                objFace.ActiveTime = faceTemp.ActiveTime;
                objFace.FaceID = faceTemp.FaceId;
                objFace.Pin = faceTemp.Pin.ToString();
                objFace.Reserved = faceTemp.Reserve;
                objFace.Size = faceTemp.Size;
                objFace.Valid = faceTemp.Valid;
                objFace.VfCount = faceTemp.VFCOUNT;
                ObjFaces.Add(objFace);
            }
            ret = ret;
            ret = STD_Comm.DeleteUserFaceTemplate(ObjFaces);
            return ret;
        }

        /// <summary>
        /// Removes every face template on the device through ClearFaceTemplate.
        /// </summary>
        public int STD_ClearUserFaceTemplate()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.ClearFaceTemplate();
            return ret;
        }

        /// <summary>
        /// No null guard here: InitDevice must have run. The boolean result is the communication
        /// object's own.
        /// </summary>
        public bool STD_GetAllUserFingerVein(out List<FingerVein> lstFingerVein)
        {
            return STD_Comm.GetFingerVein(out lstFingerVein);
        }

        /// <summary>
        /// Returns false when the failure count reaches the input count. With 3 records and 3
        /// failures the result is false, with 3 and 1 it is true, and an empty input (0 against 0)
        /// gives false.
        /// </summary>
        public bool STD_SetFingerVein(List<FingerVein> lstFingerVein, out List<FingerVein> failedList)
        {
            STD_Comm.SetFingerVein(lstFingerVein, out failedList);
            if (failedList.Count >= lstFingerVein.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts records of the FingerVein type in the pers_biotemplate table; GetPalmVeinCount
        /// asks the same table for PalmVein. Neither method checks STD_Comm.
        /// </summary>
        public int GetFingerVeinCount()
        {
            string tableName = "pers_biotemplate";
            return STD_Comm.GetDeviceDataCount(tableName, BiometricType.FingerVein);
        }

        public int GetPalmVeinCount()
        {
            string tableName = "pers_biotemplate";
            return STD_Comm.GetDeviceDataCount(tableName, BiometricType.PalmVein);
        }

        /// <summary>
        /// The list is null, not empty, when -999 is returned; the other template readers return an
        /// empty list instead.
        /// </summary>
        public int STD_GetUserBioPalmVeinTemplate(out List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            lstBioTemplate = null;
            if (STD_Comm == null) return ErrNotInitialized;
            return STD_Comm.GetUserBioPalmVeinTemplate(out lstBioTemplate, BioTpye);
        }
        /// <summary>
        /// 获取biophotos表的所有名称
        /// </summary>
        /// <param name="listBiophotoName"></param>
        /// <returns></returns>
        public int STD_GetAllUserBiophotoNames(out List<string> listBiophotoName)
        {
            // listBiophotoName is null on the -999 path.
            if (STD_Comm == null)
            {
                listBiophotoName = null;
                return ErrNotInitialized;
            }
            int ret = 0;
            ret = STD_Comm.GetBioPhotoNames(out listBiophotoName);
            return ret;
        }

        /// <summary>
        /// 获取单个的biophotos
        /// </summary>
        /// <param name="biophotoName"></param>
        /// <returns></returns>
        public int STD_GetUserBiophoto(string biophotoName)
        {
            // Asks the communication object for one named photo and returns its code.
            if (STD_Comm == null) return ErrNotInitialized;
            int ret = 0;
            return STD_Comm.STD_GetUserBiophoto(biophotoName);
        }
        /// <summary>
        /// Sends the named photos in one call.
        /// </summary>
        public int STD_UploadBiophoto(List<string> lstBiophoto)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.UploadBiophoto(lstBiophoto);
            return ret;
        }

        /// <summary>
        /// Turns one daily window into an eight-character "HHmmHHmm" piece, or into a single space
        /// when there is no window. Callers later replace each space with "00000000", so each day
        /// always takes eight characters.
        /// </summary>
        private string GetTimeZoneString(DateTime? StartDate, DateTime? EndDate)
        {
            // When both ends are missing, the day gets no window.
            if (!StartDate.HasValue && !EndDate.HasValue)
            {
                return " ";
            }
            if (!StartDate.HasValue) //其中一个为无效，就有效=无效
            {
                // A missing start becomes midnight of the end's date, so the window runs from
                // 00:00 to the end time: an end of 18:00 alone gives "00001800". A missing end
                // becomes midnight of the start's date, which gives an empty window.
                StartDate = new DateTime(EndDate.Value.Year, EndDate.Value.Month, EndDate.Value.Day);
            }
            if (!EndDate.HasValue)
            {
                EndDate = new DateTime(StartDate.Value.Year, StartDate.Value.Month, StartDate.Value.Day);
            }
            // Only the hour and minute parts of the span are checked. 08:00 to 17:30 gives
            // "08001730". Equal times, or an end before the start (negative parts), give " ".
            TimeSpan ts = EndDate.Value - StartDate.Value;
            if (ts.Hours <= 0 && ts.Minutes <= 0)
            {
                return " ";
            }
            return StartDate.Value.ToString("HHmm") + EndDate.Value.ToString("HHmm");
        }

        /// <summary>
        /// Builds a map from time-segment id to numbered weekly strings; each piece covers Sunday
        /// through Saturday, eight characters a day. Number 1 is always the all-day zone under key
        /// 1. Every non-empty segment gets the next number, and an optional holiday zone gets the
        /// last one. The return value is the highest number given out.
        /// </summary>
        private int GetSTDAloneSDKTimeZoneDic(List<AccTimeseg> lstTimeZone,
            out Dictionary<int, Dictionary<int, string>> DicTimeZone, bool GenerateHolidayTZ, out int HolidayTZId)
        {
            int retCode;
            retCode = 0;
            DicTimeZone = new Dictionary<int, Dictionary<int, string>>();
            HolidayTZId = 0;
            AccTimeseg accTimeseg;
            StringBuilder timeZoneString;
            Dictionary<int, string> dicTZweek = new Dictionary<int, string>();
            // Key 1 and number 1 hold a zone open every day: "00002359" (00:00 to 23:59) repeated
            // seven times.
            dicTZweek.Add(1, "00002359000023590000235900002359000023590000235900002359");
            retCode++;
            DicTimeZone.Add(1, dicTZweek);
            for (int I = 0; I < lstTimeZone.Count; I++)
            {
                accTimeseg = lstTimeZone[I];
                timeZoneString = new StringBuilder();
                // Segment 1 of this time segment, built day by day from Sunday to Saturday with
                // GetTimeZoneString.
                timeZoneString.Append(GetTimeZoneString(accTimeseg.sunday_start1.Value, accTimeseg.sunday_end1.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.monday_start1.Value, accTimeseg.monday_end1.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.tuesday_start1.Value, accTimeseg.tuesday_end1.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.wednesday_start1.Value, accTimeseg.wednesday_end1.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.thursday_start1.Value, accTimeseg.thursday_end1.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.friday_start1.Value, accTimeseg.friday_end1.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.saturday_start1.Value, accTimeseg.saturday_end1.Value));
                // When all seven days returned a space, the seven-space string trims to empty and
                // the segment is skipped without taking a number.
                if (!string.IsNullOrEmpty(timeZoneString.ToString().Trim()))
                {
                    // The inner dictionary for this id is reused if present. An id of 1 therefore
                    // adds its numbered strings next to the built-in all-day entry.
                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        dicTZweek = DicTimeZone[accTimeseg.id];
                    }
                    else
                    {
                        dicTZweek = new Dictionary<int, string>();
                    }
                    // Numbers are shared across all ids. For two segments that each have only
                    // segment 1 filled, the numbers are 2 and 3.
                    retCode++;
                    // Each single-space day becomes "00000000", so a week with only Monday 08:00
                    // to 17:00 becomes "00000000" + "08001700" + five more "00000000".
                    dicTZweek.Add(retCode, timeZoneString.ToString().Replace(" ", "00000000"));
                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        DicTimeZone[accTimeseg.id] = dicTZweek;
                    }
                    else
                    {
                        DicTimeZone.Add(accTimeseg.id, dicTZweek);
                    }
                }
                timeZoneString = new StringBuilder();
                // Segment 2 follows the same steps as segment 1 and takes the next number if it is
                // not empty.
                timeZoneString.Append(GetTimeZoneString(accTimeseg.sunday_start2.Value, accTimeseg.sunday_end2.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.monday_start2.Value, accTimeseg.monday_end2.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.tuesday_start2.Value, accTimeseg.tuesday_end2.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.wednesday_start2.Value, accTimeseg.wednesday_end2.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.thursday_start2.Value, accTimeseg.thursday_end2.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.friday_start2.Value, accTimeseg.friday_end2.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.saturday_start2.Value, accTimeseg.saturday_end2.Value));
                if (!string.IsNullOrEmpty(timeZoneString.ToString().Trim()))
                {
                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        dicTZweek = DicTimeZone[accTimeseg.id];
                    }
                    else
                    {
                        dicTZweek = new Dictionary<int, string>();
                    }
                    retCode++;
                    dicTZweek.Add(retCode, timeZoneString.ToString().Replace(" ", "00000000"));
                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        DicTimeZone[accTimeseg.id] = dicTZweek;
                    }
                    else
                    {
                        DicTimeZone.Add(accTimeseg.id, dicTZweek);
                    }
                }
                timeZoneString = new StringBuilder();
                // Segment 3 is handled the same way again.
                timeZoneString.Append(GetTimeZoneString(accTimeseg.sunday_start3.Value, accTimeseg.sunday_end3.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.monday_start3.Value, accTimeseg.monday_end3.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.tuesday_start3.Value, accTimeseg.tuesday_end3.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.wednesday_start3.Value, accTimeseg.wednesday_end3.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.thursday_start3.Value, accTimeseg.thursday_end3.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.friday_start3.Value, accTimeseg.friday_end3.Value));
                timeZoneString.Append(GetTimeZoneString(accTimeseg.saturday_start3.Value, accTimeseg.saturday_end3.Value));
                if (!string.IsNullOrEmpty(timeZoneString.ToString().Trim()))
                {
                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        dicTZweek = DicTimeZone[accTimeseg.id];
                    }
                    else
                    {
                        dicTZweek = new Dictionary<int, string>();
                    }
                    retCode++;
                    dicTZweek.Add(retCode, timeZoneString.ToString().Replace(" ", "00000000"));
                    if (DicTimeZone.ContainsKey(accTimeseg.id))
                    {
                        DicTimeZone[accTimeseg.id] = dicTZweek;
                    }
                    else
                    {
                        DicTimeZone.Add(accTimeseg.id, dicTZweek);
                    }
                }
                // A time segment with no usable window still gets a number, with an all-zero week
                // of seven "00000000" pieces, so every input id appears in the map.
                if (!DicTimeZone.ContainsKey(accTimeseg.id))
                {
                    timeZoneString = new StringBuilder();
                    timeZoneString.Append("00000000");
                    timeZoneString.Append("00000000");
                    timeZoneString.Append("00000000");
                    timeZoneString.Append("00000000");
                    timeZoneString.Append("00000000");
                    timeZoneString.Append("00000000");
                    timeZoneString.Append("00000000");
                    retCode++;
                    dicTZweek = new Dictionary<int, string>();
                    dicTZweek.Add(retCode, timeZoneString.ToString());
                    DicTimeZone.Add(accTimeseg.id, dicTZweek);
                }
            }
            // The holiday zone is taken from the last time segment in the list whose first holiday
            // window is not empty, scanning backwards. That window is repeated for all seven days
            // and stored under key 0, and HolidayTZId returns its number.
            if (GenerateHolidayTZ)
            {
                string timeZoneString2 = "";
                // The .Value calls assume the holiday start and end are present for each segment
                // scanned.
                for (int I = lstTimeZone.Count - 1; I >= 0; I--)
                {
                    accTimeseg = lstTimeZone[I];
                    timeZoneString2 = GetTimeZoneString(accTimeseg.holidaytype1_start1.Value, accTimeseg.holidaytype1_end1.Value);
                    if (!string.IsNullOrEmpty(timeZoneString2.Trim()))
                    {
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(timeZoneString2.Trim()))
                {
                    timeZoneString = new StringBuilder();
                    timeZoneString.Append(timeZoneString2);
                    timeZoneString.Append(timeZoneString2);
                    timeZoneString.Append(timeZoneString2);
                    timeZoneString.Append(timeZoneString2);
                    timeZoneString.Append(timeZoneString2);
                    timeZoneString.Append(timeZoneString2);
                    timeZoneString.Append(timeZoneString2);
                    retCode++;
                    HolidayTZId = retCode;
                    dicTZweek = new Dictionary<int, string>();
                    dicTZweek.Add(retCode, timeZoneString.ToString());
                    DicTimeZone.Add(0, dicTZweek);
                }
            }
            // This is the last number given out, which also equals the count of numbered strings
            // created, counting the built-in all-day zone.
            return retCode;
        }

        /// <summary>
        /// Builds one weekly string per distinct time-zone id taken from the segments' TimeZone1Id,
        /// TimeZone2Id, TimeZone3Id and TimeZoneHolidayId fields; ids of 0 or less are ignored. The
        /// return value counts the strings added.
        /// </summary>
        private int GetSTDAloneSDKTimeZoneDic(List<AccTimeseg> lstTimeZone, out Dictionary<int, string> dicTimeZone)
        {
            int retCode;
            retCode = 0;
            dicTimeZone = new Dictionary<int, string>();
            AccTimeseg accTimeseg;
            StringBuilder timeZoneString;
            for (int I = 0; I < lstTimeZone.Count; I++)
            {
                accTimeseg = lstTimeZone[I];
                // Days without a window become "00000000" through the same space replacement;
                // unlike the other overload, an all-empty week is still stored.
                if (accTimeseg.TimeZone1Id > 0)
                {
                    timeZoneString = new StringBuilder();
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.sunday_start1, accTimeseg.sunday_end1));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.monday_start1, accTimeseg.monday_end1));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.tuesday_start1, accTimeseg.tuesday_end1));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.wednesday_start1, accTimeseg.wednesday_end1));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.thursday_start1, accTimeseg.thursday_end1));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.friday_start1, accTimeseg.friday_end1));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.saturday_start1, accTimeseg.saturday_end1));
                    // The first segment that uses an id decides its string; later segments with
                    // the same id are skipped and not counted.
                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZone1Id))
                    {
                        retCode++;
                        dicTimeZone.Add(accTimeseg.TimeZone1Id, timeZoneString.ToString().Replace(" ", "00000000"));
                    }
                }
                if (accTimeseg.TimeZone2Id > 0)
                {
                    timeZoneString = new StringBuilder();
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.sunday_start2, accTimeseg.sunday_end2));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.monday_start2, accTimeseg.monday_end2));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.tuesday_start2, accTimeseg.tuesday_end2));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.wednesday_start2, accTimeseg.wednesday_end2));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.thursday_start2, accTimeseg.thursday_end2));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.friday_start2, accTimeseg.friday_end2));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.saturday_start2, accTimeseg.saturday_end2));
                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZone2Id))
                    {
                        retCode++;
                        dicTimeZone.Add(accTimeseg.TimeZone2Id, timeZoneString.ToString().Replace(" ", "00000000"));
                    }
                }
                if (accTimeseg.TimeZone3Id > 0)
                {
                    timeZoneString = new StringBuilder();
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.sunday_start3, accTimeseg.sunday_end3));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.monday_start3, accTimeseg.monday_end3));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.tuesday_start3, accTimeseg.tuesday_end3));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.wednesday_start3, accTimeseg.wednesday_end3));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.thursday_start3, accTimeseg.thursday_end3));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.friday_start3, accTimeseg.friday_end3));
                    timeZoneString.Append(GetTimeZoneString(accTimeseg.saturday_start3, accTimeseg.saturday_end3));
                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZone3Id))
                    {
                        retCode++;
                        dicTimeZone.Add(accTimeseg.TimeZone3Id, timeZoneString.ToString().Replace(" ", "00000000"));
                    }
                }
                // The holiday zone repeats the first holiday window for all seven days, so a
                // window of 09:00 to 12:00 becomes "09001200" seven times.
                if (accTimeseg.TimeZoneHolidayId > 0)
                {
                    timeZoneString = new StringBuilder();
                    string holidayTimeSeg = GetTimeZoneString(accTimeseg.holidaytype1_start1, accTimeseg.holidaytype1_end1);
                    timeZoneString.Append(holidayTimeSeg);
                    timeZoneString.Append(holidayTimeSeg);
                    timeZoneString.Append(holidayTimeSeg);
                    timeZoneString.Append(holidayTimeSeg);
                    timeZoneString.Append(holidayTimeSeg);
                    timeZoneString.Append(holidayTimeSeg);
                    timeZoneString.Append(holidayTimeSeg);
                    if (!dicTimeZone.ContainsKey(accTimeseg.TimeZoneHolidayId))
                    {
                        retCode++;
                        dicTimeZone.Add(accTimeseg.TimeZoneHolidayId, timeZoneString.ToString().Replace(" ", "00000000"));
                    }
                }
            }
            return retCode;
        }

        /// <summary>
        /// Converts the segments with the id-keyed overload and sends the map in one SetTimeZone
        /// call; the result is that call's code.
        /// </summary>
        public int STD_SetTimeZone(List<AccTimeseg> lstTimeseg, int DefaultTimesegId = 1)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            Dictionary<int, string> dicTimeZone;
            GetSTDAloneSDKTimeZoneDic(lstTimeseg, out dicTimeZone);
            ret = STD_Comm.SetTimeZone(dicTimeZone);
            return ret;
        }

        /// <summary>
        /// Passes the users and the group-id map straight through and returns the code of
        /// SetUserGroup.
        /// </summary>
        public int STD_SetUserGroup(List<UserInfo> lstUser, Dictionary<int, int> dicMCGroupId_GroupId)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetUserGroup(lstUser, dicMCGroupId_GroupId);
            return ret;
        }

        /// <summary>
        /// Sends the groups as given; STD_SetDoorParam and STD_InitializeDeviceData build their own
        /// single-group lists for the same call.
        /// </summary>
        public int STD_SetGroup(List<Group> lstGroup)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetGroup(lstGroup);
            return ret;
        }

        /// <summary>
        /// Sends the unlock group combinations and returns the code of SetUnlockGroup.
        /// </summary>
        public int STD_SetUnlockGroup(List<ObjMultimCard> lstMultiGroup)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            return STD_Comm.SetUnlockGroup(lstMultiGroup);
        }

        /// <summary>
        /// Sends the holidays unchanged and returns the code of SetHoliday.
        /// </summary>
        public int STD_SetHoliday(List<AccHolidays> lstHoliday)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            return STD_Comm.SetHoliday(lstHoliday);
        }

        /// <summary>
        /// Public event that receives every real-time log forwarded by STDDevServer_OnRTEvent after
        /// STD_StartMonitor succeeds.
        /// </summary>
        public event OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler RTEvent;

        /// <summary>
        /// True when nobody has subscribed to RTEvent.
        /// </summary>
        public bool Std_IsRTEventNull
        {
            get
            {
                return this.RTEvent == null;
            }
        }

        /// <summary>
        /// Public event raised by STD_Comm_OnHIDNum for card swipes, separate from RTEvent.
        /// </summary>
        public event OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler SwippingCard;


        /// <summary>
        /// True when at least one handler is subscribed to SwippingCard.
        /// </summary>
        public bool IsMonitoringSwippingCard()
        {
            return this.SwippingCard != null;
        }

        /// <summary>
        /// Private event that the device callbacks raise. STD_StartMonitor attaches
        /// STDDevServer_OnRTEvent, which passes each log on to RTEvent. The callbacks also test it
        /// for null to decide whether monitoring is set up.
        /// </summary>
        private event OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler OnRTEvent;

        /// <summary>
        /// Asks the device to raise its pending events and puts the code in errorNo; the returned
        /// list is always null. No null guard, so InitDevice must have run.
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo> GetRTLogs(ref int errorNo)
        {
            int ret = STD_Comm.RaiseRTEvent();
            errorNo = ret;
            return null;
        }

        /// <summary>
        /// Set by STD_StartMonitor after a successful registration and cleared by STD_StopMonitor;
        /// every callback handler returns early while it is false.
        /// </summary>
        private bool _bolMonitoring = false;
        public bool IsMonitoring
        {
            get
            {
                return _bolMonitoring;
            }
        }

        private List<ObjRTLogInfo> lstRTLogs;
        /// <summary>
        /// Registers for all real-time events once and hooks the private relay. A second call while
        /// OnRTEvent has a handler skips registration and returns 0. A negative registration code
        /// leaves monitoring off and is returned.
        /// </summary>
        public int STD_StartMonitor()
        {
            int errCode = 0;
            lock (this)
            {
                if (this.OnRTEvent == null)
                {
                    // The relay is attached only after a non-negative registration code, so a
                    // failed registration can be retried by calling again.
                    errCode = STD_Comm.RegEvent(STDDevComm.RegRTEventCode.AllEvent);
                    if (errCode >= 0)
                    {
                        this.OnRTEvent += new OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler(this.STDDevServer_OnRTEvent);
                        lstRTLogs = new List<ObjRTLogInfo>();
                        _bolMonitoring = true;
                    }
                }
            }
            return errCode;
        }

        /// <summary>
        /// Forwards each log to RTEvent with the current device record as sender, under the same
        /// lock as start and stop. RTEvent must have a subscriber or Invoke throws.
        /// </summary>
        private void STDDevServer_OnRTEvent(OBMEVAN.Data.Model.Machines sender, OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo RTLog)
        {
            lock (this)
            {
                this.RTEvent.Invoke(this.DevInfo, RTLog);
            }
        }


        /// <summary>
        /// Stops monitoring, and also disconnects the device, when monitoring is on; it always
        /// returns 0. A later STD_StartMonitor can attach the relay again because OnRTEvent is then
        /// null.
        /// </summary>
        public int STD_StopMonitor()
        {
            lock (this)
            {
                if (_bolMonitoring)
                {
                    if (this.OnRTEvent != null)
                    {
                        // The disconnect happens before the relay is removed, so a disconnect
                        // callback that arrives during this call sees monitoring still on and may
                        // still be forwarded.
                        STD_Comm.Disconnect();
                        this.OnRTEvent -= new OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler(this.STDDevServer_OnRTEvent);
                    }
                    _bolMonitoring = false;
                    lstRTLogs = null;
                }
            }
            return 0;
        }

        /// <summary>
        /// Turns a card number from the device into a punch log on door 1 with verify type "4" and
        /// raises it through SwippingCard. This happens only while monitoring and only when
        /// SwippingCard has a subscriber.
        /// </summary>
        private void STD_Comm_OnHIDNum(int CardNumber)
        {
            if ((this.SwippingCard == null) || !this.IsMonitoring)
            {
                return;
            }
            ObjRTLogInfo RTLog = new ObjRTLogInfo();
            RTLog.Date = DateTime.Now;
            RTLog.DevID = this.DevInfo.ID;
            RTLog.DoorID = "1";
            RTLog.EType = EventType.Punch;
            RTLog.DoorStatus = "";
            RTLog.InOutStatus = "2";
            RTLog.IP = STD_Comm.Device.IP;
            RTLog.Pin = "";
            RTLog.StatusInfo = "";
            RTLog.VerifyType = "4";
            RTLog.WarningStatus = "";
            // The card number is read as unsigned, so -1 is reported as "4294967295" rather than
            // "-1".
            RTLog.CardNo = ((uint)CardNumber).ToString();
            this.SwippingCard.Invoke(this.DevInfo, RTLog);
        }

        /// <summary>
        /// Reports a lost connection as a Disconnect log on door 1 with verify type "200" and
        /// InOutStatus "2", only while monitoring.
        /// </summary>
        private void STD_Comm_OnDisconnected()
        {
            if ((this.OnRTEvent == null) || !this.IsMonitoring)
            {
                return;
            }
            ObjRTLogInfo RTLog = new ObjRTLogInfo();
            RTLog.Date = DateTime.Now;
            RTLog.DevID = this.DevInfo.ID;
            RTLog.DoorID = "1";
            RTLog.EType = EventType.Disconnect;
            RTLog.DoorStatus = "";
            RTLog.InOutStatus = "2";
            RTLog.IP = STD_Comm.Device.IP;
            RTLog.Pin = "";
            RTLog.StatusInfo = "";
            RTLog.VerifyType = "200";
            RTLog.WarningStatus = "";
            this.OnRTEvent.Invoke(this.DevInfo, RTLog);
        }

        /// <summary>
        /// Reports a new connection as a Connect log with the same fixed fields as the disconnect
        /// log.
        /// </summary>
        private void STD_Comm_OnConnected()
        {
            if ((this.OnRTEvent == null) || !this.IsMonitoring)
            {
                return;
            }
            ObjRTLogInfo RTLog = new ObjRTLogInfo();
            RTLog.Date = DateTime.Now;
            RTLog.DevID = this.DevInfo.ID;
            RTLog.DoorID = "1";
            RTLog.EType = EventType.Connect;
            RTLog.DoorStatus = "";
            RTLog.InOutStatus = "2";
            RTLog.IP = STD_Comm.Device.IP;
            RTLog.Pin = "";
            RTLog.StatusInfo = "";
            RTLog.VerifyType = "200";
            RTLog.WarningStatus = "";
            this.OnRTEvent.Invoke(this.DevInfo, RTLog);
        }

        /// <summary>
        /// Maps the device's door event number to a door status and event type: 1 and 4 give status
        /// "2" with DoorOpen and DoorClose, 5 gives status "1" with DoorCauseAlarm, 53 gives status
        /// "2" with SwitchButtonOpen, and any other number gives an empty status with Unknown.
        /// </summary>
        private void STD_Comm_OnDoor(int EventType)
        {
            if ((this.OnRTEvent == null) || !this.IsMonitoring)
            {
                return;
            }
            ObjRTLogInfo RTLog = new ObjRTLogInfo();
            RTLog.Date = DateTime.Now;
            RTLog.DevID = this.DevInfo.ID;
            RTLog.DoorID = "1";
            switch (EventType)
            {
                case 1:
                    RTLog.DoorStatus = "2";
                    RTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DoorOpen;
                    break;
                case 4:
                    RTLog.DoorStatus = "2";
                    RTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DoorClose;
                    break;
                case 5:
                    RTLog.DoorStatus = "1";
                    RTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DoorCauseAlarm;
                    break;
                case 53:
                    RTLog.DoorStatus = "2";
                    RTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.SwitchButtonOpen;
                    break;
                default:
                    RTLog.DoorStatus = "";
                    RTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.Unknown;
                    break;
            }
            RTLog.InOutStatus = "2";
            RTLog.IP = STD_Comm.Device.IP;
            RTLog.Pin = "";
            RTLog.StatusInfo = "";
            RTLog.VerifyType = "200";
            RTLog.WarningStatus = "";
            this.OnRTEvent.Invoke(this.DevInfo, RTLog);
        }

        /// <summary>
        /// Turns an alarm into a log with the enroll number as PIN and WarningStatus "1". Types 34,
        /// 55, 58 and 59 get their own event types, and every other type is reported as VerifyOK.
        /// </summary>
        private void STD_Comm_OnAlarm(int AlarmType, int EnrollNumber, int Verified)
        {
            if ((this.OnRTEvent == null) || !this.IsMonitoring)
            {
                return;
            }
            ObjRTLogInfo RTLog = new ObjRTLogInfo();
            RTLog.Date = DateTime.Now;
            RTLog.DevID = this.DevInfo.ID;
            RTLog.DoorID = "1";
            RTLog.DoorStatus = "";
            RTLog.InOutStatus = "2";
            RTLog.IP = STD_Comm.Device.IP;
            RTLog.Pin = EnrollNumber.ToString();
            RTLog.StatusInfo = "";
            RTLog.VerifyType = "200";
            RTLog.WarningStatus = "1";
            switch (AlarmType)
            {
                case 34:
                    RTLog.EType = EventType.Warning1n;
                    break;
                case 55:
                    RTLog.EType = EventType.MultiCardVerifyValid;
                    break;
                case 58:
                    RTLog.EType = EventType.VerifyInvalidTimeZone;
                    break;
                case 59:
                    RTLog.EType = EventType.VerifyAuxiliaryInput;
                    break;
                default:
                    RTLog.EType = EventType.VerifyOK;
                    break;
            }
            this.OnRTEvent.Invoke(this.DevInfo, RTLog);
        }

        /// <summary>
        /// Turns an attendance record into a log that uses the device's own timestamp, not the time
        /// of arrival. The IsInValid, AttState and VerifyMethod values decide the status, event
        /// type and verify type.
        /// </summary>
        private void STD_Comm_OnAttTransaction(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode)
        {
            if ((this.OnRTEvent == null) || !this.IsMonitoring)
            {
                return;
            }
            // The extended user format flag decides, together with the TFT flag, how VerifyMethod
            // is reported below.
            bool isExtFmt = (DevInfo.UserExtFmt > 0);
            ObjRTLogInfo RTLog = new ObjRTLogInfo();
            // The timestamp is built from the device's parts; parts that do not form a real date
            // make the DateTime constructor throw.
            DateTime Transaction_Time = new DateTime(Year, Month, Day, Hour, Minute, Second);
            RTLog.CardNo = string.Empty;
            RTLog.Date = Transaction_Time;
            RTLog.DevID = STD_Comm.Device.ID;
            RTLog.DoorID = "1";
            RTLog.DoorStatus = "";
            // AttState fills the high bits and the low part is 2 for IsInValid 255, or AttState +
            // 10 otherwise. AttState 1 with IsInValid 0 gives 16 | 11 = 27, so "27"; AttState 0
            // with IsInValid 255 gives 0 | 2, so "2".
            RTLog.InOutStatus = ((AttState << 4) | ((((byte)IsInValid) == byte.MaxValue) ? 2 : (AttState + 10))).ToString();
            RTLog.IP = STD_Comm.Device.IP;
            RTLog.Pin = EnrollNumber;
            RTLog.StatusInfo = "";
            // IsInValid is reduced to a byte, so -1 becomes 255 in the default unchecked context.
            // 0 and 255 give Event_log; 2, 4 and 8 give their own verify errors; any other value
            // gives VerifyFP.
            switch (((byte)IsInValid))
            {
                case 0:
                case byte.MaxValue:
                    RTLog.EType = EventType.Event_log;
                    break;
                case 2:
                    RTLog.EType = EventType.VerifyInvalidTimePeriod;
                    break;
                case 4:
                    RTLog.EType = EventType.VerifyErrorAntipass;
                    break;
                case 8:
                    RTLog.EType = EventType.VerifyInvalidUserTimePeriod;
                    break;
                default:
                    RTLog.EType = EventType.VerifyFP;
                    break;
            }
            // Non-TFT devices using the extended user format report VerifyMethod unchanged.
            if (isExtFmt && !DevInfo.IsTFTMachine)
            {
                RTLog.VerifyType = VerifyMethod.ToString();
            }
            else
            {
                // Otherwise the listed codes 0, 1, 2, 4, 15 and 21 to 24 pass through as their own
                // numbers, as do codes defined in VerifiedType. Any other code becomes "200":
                // method 3 gives "200" unless VerifiedType defines 3.
                switch (VerifyMethod)
                {
                    case 0:
                        RTLog.VerifyType = "0";
                        break;
                    case 1:
                        RTLog.VerifyType = "1";
                        break;
                    case 2:
                        RTLog.VerifyType = "2";
                        break;
                    case 4:
                        RTLog.VerifyType = "4";
                        break;
                    case 15:
                        RTLog.VerifyType = "15";
                        break;
                    case 21:
                        RTLog.VerifyType = "21";
                        break;
                    case 22:
                        RTLog.VerifyType = "22";
                        break;
                    case 23:
                        RTLog.VerifyType = "23";
                        break;
                    case 24:
                        RTLog.VerifyType = "24";
                        break;
                    default:
                        RTLog.VerifyType = "200";
                        if (Enum.IsDefined(typeof(VerifiedType), VerifyMethod))
                        {
                            RTLog.VerifyType = VerifyMethod.ToString();
                        }
                        break;
                }
            }
            // WarningStatus keeps the raw IsInValid number, so -1 stays "-1" here even though it
            // counts as 255 above.
            RTLog.WarningStatus = IsInValid.ToString();
            this.OnRTEvent.Invoke(this.DevInfo, RTLog);
        }

        /// <summary>
        /// Only a UserID of 0 or less produces a log, reported as EventLogCapacity on door 1;
        /// positive IDs are ignored.
        /// </summary>
        private void STD_Comm_OnVerify(int UserID)
        {
            if ((this.OnRTEvent == null) || UserID > 0 || !this.IsMonitoring)
            {
                return;
            }
            ObjRTLogInfo RTLog = new ObjRTLogInfo();
            RTLog.Date = DateTime.Now;
            RTLog.DevID = this.DevInfo.ID;
            RTLog.DoorID = "1";
            RTLog.EType = EventType.EventLogCapacity;
            RTLog.DoorStatus = "";
            RTLog.InOutStatus = "2";
            RTLog.IP = STD_Comm.Device.IP;
            RTLog.Pin = "";
            RTLog.StatusInfo = "";
            RTLog.VerifyType = "200";
            RTLog.WarningStatus = "";
            this.OnRTEvent.Invoke(this.DevInfo, RTLog);
        }

        /// <summary>
        /// Clears the device's stored data through ClearKeeperData and returns its code.
        /// </summary>
        public int STD_ClearKeeperData()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.ClearKeeperData();
            return ret;
        }

        /// <summary>
        /// Brings the device's access data to a minimal default. It clears stored data, sets time
        /// zone 1 to all day, makes group 1 use that zone, and lets group 1 alone unlock door 1.
        /// Then it refreshes the device. The first negative code stops the sequence.
        /// </summary>
        public int STD_InitializeDeviceData()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.ClearKeeperData();
            if (ret < 0)
            {
                return ret;
            }
            Dictionary<int, string> dicTimeZone = new Dictionary<int, string>();
            // Zone 1 is "00002359" repeated seven times, open from 00:00 to 23:59 on every day.
            dicTimeZone.Add(1, "00002359000023590000235900002359000023590000235900002359");
            ret = STD_Comm.SetTimeZone(dicTimeZone);
            if (ret < 0)
            {
                return ret;
            }
            // Group 1 uses only time zone 1 (the other two are 0), is valid on holidays and has
            // verify mode 0.
            List<Group> lstGrup = new List<Group>();
            Group group = new Group();
            group.GroupNo = 1;
            group.TimeZoneId1 = 1;
            group.TimeZoneId2 = 0;
            group.TimeZoneId3 = 0;
            group.ValidOnHoliday = 1;
            group.VerifyMode = 0;
            lstGrup.Add(group);
            ret = STD_Comm.SetGroup(lstGrup);
            if (ret < 0)
            {
                return ret;
            }
            // Combination 1 for door 1 names group 1 only, with groups 2 to 5 set to "0".
            List<ObjMultimCard> lstMultimCard = new List<ObjMultimCard>();
            ObjMultimCard multimCard = new ObjMultimCard();
            multimCard.DoorId = "1";
            multimCard.Group1 = "1";
            multimCard.Group2 = "0";
            multimCard.Group3 = "0";
            multimCard.Group4 = "0";
            multimCard.Group5 = "0";
            multimCard.Index = "1";
            lstMultimCard.Add(multimCard);
            ret = STD_Comm.SetUnlockGroup(lstMultimCard);
            if (ret < 0)
            {
                return ret;
            }
            // RefreshData's result is not checked; the method returns the code of SetUnlockGroup.
            STD_Comm.RefreshData();
            return ret;
        }

        /// <summary>
        /// Passes the firmware file name through and returns the update code.
        /// </summary>
        public int STD_UpdateFirmware(string FileName)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.UpdateFirmware(FileName);
            return ret;
        }

        /// <summary>
        /// StateCode is 0 before the guard, so it is defined even on the -999 path.
        /// </summary>
        public int STD_GetDoorState(out int StateCode)
        {
            int ret = 0;
            StateCode = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.GetDoorState(out StateCode);
            return ret;
        }

        /// <summary>
        /// Clears the device's administrators through ClearAdministrators.
        /// </summary>
        public int STD_ClearAdministrators()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.ClearAdministrators();
            return ret;
        }

        /// <summary>
        /// Powers the device off through PowerOffDevice and returns its code.
        /// </summary>
        public int STD_ShutdownDevice()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.PowerOffDevice();
            return ret;
        }

        /// <summary>
        /// Same device call as GetRTLogs, but it returns the code directly and has the null guard.
        /// </summary>
        public int STD_RaiseEvent()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.RaiseRTEvent();
            return ret;
        }

        /// <summary>
        /// Subscribers are attached straight to the current communication object, so subscribe
        /// after InitDevice. A later InitDevice creates a new object, and handlers added before it
        /// stay on the old one.
        /// </summary>
        public event OBMEVAN.Data.Model.PullSDK.STD_FingerFeature FingerFeature
        {
            add
            {
                STD_Comm.OnFingerFeature += value;
            }
            remove
            {
                STD_Comm.OnFingerFeature -= value;
            }
        }

        /// <summary>
        /// Same forwarding as FingerFeature: subscriptions live on the communication object that
        /// exists when they are added.
        /// </summary>
        public event STD_OnEnrollFinger OnEnrollFinger
        {
            add
            {
                STD_Comm.OnEnrollFinger += value;
            }
            remove
            {
                STD_Comm.OnEnrollFinger -= value;
            }
        }

        /// <summary>
        /// Starts fingerprint enrolment for a PIN and finger; the Flag default of 1 is passed
        /// through unchanged.
        /// </summary>
        public int STD_StartEnroll(string Pin, int FingerId, int Flag = 1)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.StartEnroll(Pin, FingerId, Flag);
            return ret;
        }

        /// <summary>
        /// Switches the device to identify mode through StartIdentify.
        /// </summary>
        public int STD_StartIdentify()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.StartIdentify();
            return ret;
        }

        /// <summary>
        /// Cancels the device's current enrolment or identify operation.
        /// </summary>
        public int STD_CancelOperation()
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.CancelOperation();
            return ret;
        }

        /// <summary>
        /// Writes the time zone id to the ~DOTZ option; STD_SetDoorParam uses this for the
        /// normal-open zone on TFT devices.
        /// </summary>
        public int STD_SetOpenTimeZone(int TZId)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetSysOption("~DOTZ", TZId.ToString(), true);
            return ret;
        }

        /// <summary>
        /// Same as STD_SetOpenTimeZone, but writes the ~DCTZ option.
        /// </summary>
        public int STD_SetCloseTimeZone(int TZId)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetSysOption("~DCTZ", TZId.ToString(), true);
            return ret;
        }

        /// <summary>
        /// Sends a file with a timeout that defaults to 600, passed through unchanged.
        /// </summary>
        public int STD_SendFile(string FileName, int EnabledTimeOut = 600)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SendFile(FileName, EnabledTimeOut);
            return ret;
        }

        /// <summary>
        /// Returns the version text from the communication object; with no guard, InitDevice must
        /// have run.
        /// </summary>
        public string GetSDKVersion()
        {
            string Version;
            STD_Comm.GetSDKVersion(out Version);
            return Version;
        }

        /// <summary>
        /// Delegates to Connect, so the same connect path and -999 rule apply.
        /// </summary>
        public int ConnectExt(int TimeOut)
        {
            return Connect(TimeOut);
        }

        /// <summary>
        /// Sends bio templates of the Finger type. Like the other fingerprint upload, an empty or
        /// null list returns 0 before the STD_Comm guard.
        /// </summary>
        public int STD_SetUserFPTemplate(List<BioTemplate> lstBioTemplate)
        {
            if (lstBioTemplate == null || lstBioTemplate.Count <= 0)
            {
                return 0;//主控板会报错，这里不报错，以便MC继续走他原本的逻辑
            }
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetUserBioTemplate(lstBioTemplate, BioTemplateType.Finger);
            return ret;
        }

        /// <summary>
        /// Sends bio templates of the Face type; unlike the fingerprint variant there is no early
        /// return for an empty list.
        /// </summary>
        public int STD_SetUserFaceTemplate(List<BioTemplate> lstBioTemplate)
        {
            int ret = 0;
            if (STD_Comm == null) return ErrNotInitialized;
            ret = ret;
            ret = STD_Comm.SetUserBioTemplate(lstBioTemplate, BioTemplateType.Face);
            return ret;
        }


        /// <summary>
        /// Runs the device search and returns the raw text in buffer, which is an empty string on
        /// the -999 path.
        /// </summary>
        public int SearchDevice(out string buffer)
        {
            int ret = 0;
            buffer = "";
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = ret;
            ret = STD_Comm.SearchDevice(out buffer);
            return ret;
        }

        /// <summary>
        /// Parses the search text into one ObjMachine per line, each with DevType 30. An empty
        /// result or a negative code gives an empty list rather than null.
        /// </summary>
        public List<ObjMachine> STD_SearchDeviceEx()
        {
            List<ObjMachine> lstMachine = new List<ObjMachine>();
            string buffer = "";
            int ret = SearchDevice(out buffer);
            if (ret >= 0 && !string.IsNullOrEmpty(buffer))
            {
                // Splitting on both CR and LF with empty entries removed treats "\r\n", "\n" and
                // blank lines alike.
                string[] lines = buffer.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (lines != null && lines.Length > 0)
                {
                    for (int i = 0; i < lines.Length; i++)
                    {
                        ObjMachine objMachine = new ObjMachine();
                        // Commas are turned into tabs, but InitModel splits on both, so fields
                        // separated by either character are read.
                        lines[i] = lines[i].Replace(",", "\t");
                        InitModel(objMachine, lines[i]);
                        objMachine.DevType = 30;
                        lstMachine.Add(objMachine);
                    }
                }
            }
            buffer = null;
            return lstMachine;
        }

        /// <summary>
        /// Fills an ObjMachine from one line of key=value fields. Keys are case-insensitive and any
        /// tilde is removed. For each field the first non-empty value wins, so a repeated or
        /// aliased key never overwrites.
        /// </summary>
        private void InitModel(ObjMachine model, string data)
        {
            // Splitting on comma and tab gives one key=value piece per field, for example "Name=A"
            // and "Port=5000".
            string[] temp = data.Split(",\t".ToCharArray());
            if (temp != null && temp.Length != 0)
            {
                string[] temp1;
                string value;
                for (int i = 0; i < temp.Length; i++)
                {
                    // Only pieces with exactly one '=' are used: "Port=5000" is read, while
                    // "A=B=C" and pieces without '=' are ignored.
                    temp1 = temp[i].Split(new char[] { '=' });
                    if (temp1 != null && temp1.Length == 2)
                    {
                        // A piece with an empty value such as "IP=" is skipped entirely.
                        if (!string.IsNullOrEmpty(temp1[1]))
                        {
                            // The tilde is removed, so "~SN=X" and "SN=X" fill the same field.
                            temp1[0] = temp1[0].Replace("~", "");
                            value = temp1[1];
                            // Whitespace, or the text "null" in any letter case, counts as no
                            // value and becomes an empty string.
                            if (string.IsNullOrWhiteSpace(value) || value.Trim().ToLower() == "null".ToLower())
                            {
                                value = string.Empty;
                            }
                            switch (temp1[0].ToLower())
                            {
                                // Both "name" and "device" fill Device; whichever comes first in
                                // the line is kept.
                                case "name":
                                case "device":
                                    if (string.IsNullOrWhiteSpace(model.Device))
                                    {
                                        model.Device = value;
                                    }
                                    break;
                                case "port":
                                    // Port is set only while it is still 0, through
                                    // Convert.ToInt32, so "Port=5000" gives 5000.
                                    if ((model.Port == 0 || string.IsNullOrWhiteSpace(model.Port.ToString())) && !string.IsNullOrEmpty(value))
                                    {
                                        model.Port = Convert.ToInt32(value);
                                    }
                                    break;
                                case "mac":
                                    if (string.IsNullOrWhiteSpace(model.MAC))
                                    {
                                        model.MAC = value;
                                    }
                                    break;
                                // Both "tcpip" and "ip" fill IP, and the first one in the line
                                // wins.
                                case "tcpip":
                                case "ip":
                                    if (string.IsNullOrWhiteSpace(model.IP))
                                    {
                                        model.IP = value;
                                    }
                                    break;
                                case "sn":
                                    if (string.IsNullOrWhiteSpace(model.SN))
                                    {
                                        model.SN = value;
                                    }
                                    break;
                                case "protype":
                                    if (string.IsNullOrWhiteSpace(model.Protype))
                                    {
                                        model.Protype = value;
                                    }
                                    break;
                                case "ver":
                                    if (string.IsNullOrWhiteSpace(model.Ver))
                                    {
                                        model.Ver = value;
                                    }
                                    break;
                                case "gateipaddress":
                                    if (string.IsNullOrWhiteSpace(model.GATEIPAddress))
                                    {
                                        model.GATEIPAddress = value;
                                    }
                                    break;
                                case "netmask":
                                    if (string.IsNullOrWhiteSpace(model.NetMask))
                                    {
                                        model.NetMask = value;
                                    }
                                    break;
                                case "machinetype":
                                    if (string.IsNullOrWhiteSpace(model.MachineType))
                                    {
                                        model.MachineType = value;
                                    }
                                    break;
                            }

                        }
                    }
                }
            }
        }
    }
}
