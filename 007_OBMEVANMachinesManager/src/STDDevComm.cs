/*
 * Wraps one StandaloneTerminal for the Machines device in Device and turns the program's model
 * objects into terminal table rows and back. Connect gets the terminal for Device.IP, stores it
 * and subscribes to its events, so Connect must run first; SetDeviceCommPwd before it supplies the
 * password that Connect uses. Nearly every other method checks IsConnected, returns
 * ErrNotConnected when it fails, and otherwise works on named tables of string rows (Row), files
 * keyed by path, option strings or integer info values. Setters build rows and pass them to Put
 * with their key column names, and getters parse the rows back. Events raised by the terminal are
 * sent by kind to this class's events through Terminal_EventRaised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdSDK;
using OBMEVAN.MachinesManager.UDisk;
using OBMEVAN.Stubs.Terminal;
using Row = System.Collections.Generic.Dictionary<string, string>;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// 独立式门禁的连接: 把程序的模型 (ObjUser, ObjTemplateV10, ObjFaceTemp, ObjTransAction, ...)
    /// 转换为终端的记录, 并把终端的事件转为本类的事件. 成功返回 >=0, 失败返回负数.
    /// </summary>
    public class STDDevComm
    {
        public delegate void HIDNumEventHandler(int CardNumber);
        public delegate void AlarmEventHandler(int AlarmType, int EnrollNumber, int Verified);
        public delegate void AttTransactionEventHandler(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode);
        public delegate void DoorEventHandler(int EventType);
        public delegate void VerifyEventHandler(int UserID);
        public delegate void ConnectedEventHandler();
        public delegate void DisconnectedEventHandler();

        /// <summary>
        /// 要接收的实时事件
        /// </summary>
        public enum RegRTEventCode
        {
            AllEvent = 0xFFFF
        }

        public event HIDNumEventHandler OnHIDNum;
        public event AlarmEventHandler OnAlarm;
        public event AttTransactionEventHandler OnAttTransaction;
        public event DoorEventHandler OnDoor;
        public event VerifyEventHandler OnVerify;
        public event ConnectedEventHandler OnConnected;
        public event DisconnectedEventHandler OnDisconnected;
        public event STD_FingerFeature OnFingerFeature;
        public event STD_OnEnrollFinger OnEnrollFinger;

        /// <summary>
        /// 未连接
        /// </summary>
        private const int ErrNotConnected = -1;
        /// <summary>
        /// 设备上没有该项
        /// </summary>
        private const int ErrNotFound = -2;

        /// <summary>
        /// Table names passed to terminal.Rows and terminal.Put; each table holds rows of field
        /// name to string value.
        /// </summary>
        private const string Users = "user";
        private const string FingerPrints = "fingerprint";
        private const string Faces = "face";
        private const string FingerVeins = "fingervein";
        private const string BioTemplates = "pers_biotemplate";
        private const string AttLogs = "attlog";
        private const string TimeZones = "timezone";
        private const string Groups = "group";
        private const string UnlockGroups = "unlockgroup";
        private const string Holidays = "holiday";

        /// <summary>
        /// Null until the first successful Connect and not cleared by Disconnect, so Option and
        /// IntOption can still read the last terminal's options after disconnecting.
        /// </summary>
        private StandaloneTerminal terminal;
        /// <summary>
        /// 连接用的通信密码 (SetDeviceCommPwd 设置, 默认 0)
        /// </summary>
        private int commPassword;

        public STDDevComm(Machines dev)
        {
            Device = dev;
        }

        public Machines Device { get; set; }

        public bool IsConnected
        {
            get { return terminal != null && terminal.Connected; }
        }

        /// <summary>
        /// 工号长度 (选项 ~PIN2Width, 默认 9)
        /// </summary>
        public int PinWidth
        {
            // Reads through Option, which checks only that a terminal exists and not that it is
            // connected; a missing or non-numeric option gives 9.
            get { return IntOption("~PIN2Width", 9); }
        }

        /// <summary>
        /// 门禁功能 (选项 ~LockFunOn)
        /// </summary>
        public int LockFunOn
        {
            get { return IntOption("~LockFunOn", 0); }
        }

        #region 连接和控制
        public int Connect()
        {
            // The terminal is looked up by address each time, so reconnecting can return the
            // instance already stored.
            StandaloneTerminal t = StandaloneTerminal.At(Device.IP);
            if (!t.Connect(commPassword))
            {
                return ErrNotConnected;
            }
            // The handler is added only when the instance changes, so calling Connect again on the
            // same terminal does not subscribe twice and each event is not raised twice.
            if (terminal != t)
            {
                terminal = t;
                terminal.EventRaised += Terminal_EventRaised;
            }
            // OnConnected is raised on every successful Connect, including a reconnect to the same
            // terminal.
            if (OnConnected != null)
            {
                OnConnected();
            }
            return 0;
        }

        public int Disconnect()
        {
            // When not connected, nothing is done, OnDisconnected is not raised, and the result is
            // still 0.
            if (IsConnected)
            {
                terminal.Disconnect();
                if (OnDisconnected != null)
                {
                    OnDisconnected();
                }
            }
            return 0;
        }

        public int RebootDevice()
        {
            return Disconnect();
        }

        public int PowerOffDevice()
        {
            return Disconnect();
        }

        public int TurnOffAlarm()
        {
            return IsConnected ? 0 : ErrNotConnected;
        }

        /// <summary>
        /// 开门 seconds 秒; 0 关门, 255 常开
        /// </summary>
        public int Unlock(int seconds)
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.Unlock(seconds);
            return 0;
        }

        /// <summary>
        /// 门状态: 1 开, 0 关
        /// </summary>
        public int GetDoorState(out int state)
        {
            // The state is read before the connection check; with no terminal or no DoorState
            // option it falls back to 0 while the result is ErrNotConnected.
            state = IntOption("DoorState", 0);
            return IsConnected ? 0 : ErrNotConnected;
        }

        public int GetSDKVersion(out string version)
        {
            // Reports the assembly version of the library that holds StandaloneTerminal, not
            // anything read from the device, so it works without a connection.
            version = typeof(StandaloneTerminal).Assembly.GetName().Version.ToString();
            return 0;
        }

        /// <summary>
        /// 已连接的设备, 每台一行 "IP=..."
        /// </summary>
        public int SearchDevice(out string buffer)
        {
            List<string> addresses = StandaloneTerminal.ConnectedAddresses();
            // Each address becomes one "IP=<address>\r\n" line; with no connected addresses the
            // buffer is empty and the result is 0.
            buffer = string.Concat(addresses.Select(a => "IP=" + a + "\r\n"));
            return addresses.Count;
        }

        public int SendFile(string fileName, int timeout)
        {
            if (!IsConnected) return ErrNotConnected;
            // The file is stored under its bare name, so "C:\fw\a.bin" is stored as "a.bin";
            // File.ReadAllBytes throws if the file cannot be read.
            terminal.Files[Path.GetFileName(fileName)] = File.ReadAllBytes(fileName);
            return 0;
        }

        public int UpdateFirmware(string fileName)
        {
            return SendFile(fileName, 0);
        }
        #endregion

        #region 选项和状态
        private string Option(string name)
        {
            string value;
            // A leading '~' is stripped, so "~PIN2Width" and "PIN2Width" name the same option;
            // null means no terminal or no such option.
            return terminal != null && terminal.Options.TryGetValue(name.TrimStart('~'), out value) ? value : null;
        }

        private int IntOption(string name, int defaultValue)
        {
            int value;
            // Both null and non-integer text give the default, so "abc" with default 9 gives 9.
            return int.TryParse(Option(name), out value) ? value : defaultValue;
        }

        public int GetSysOption(string name, out string value)
        {
            value = "";
            if (!IsConnected) return ErrNotConnected;
            value = Option(name);
            // A missing option returns ErrNotFound with value reset to "", so callers never get
            // null from this method.
            if (value == null)
            {
                value = "";
                return ErrNotFound;
            }
            return 0;
        }

        public int SetSysOption(string name, string value, bool effectiveImmediately)
        {
            if (!IsConnected) return ErrNotConnected;
            // Uses the same '~' stripping as Option so written names are read back the same way;
            // null is stored as "".
            terminal.Options[name.TrimStart('~')] = value ?? "";
            return 0;
        }

        public int IsTFTMachine(out bool isTFT)
        {
            // Only the exact string "1" counts as a TFT machine; a missing option gives false.
            isTFT = Option("IsTFTMachine") == "1";
            return IsConnected ? 0 : ErrNotConnected;
        }

        /// <summary>
        /// 数据统计: 用户数、指纹数、人脸数; 容量 (终端的 MaxFingerCount、MaxUserCount)
        /// </summary>
        public int GetDeviceStatus(MachineDataStatusCode code, out int value)
        {
            value = 0;
            if (!IsConnected) return ErrNotConnected;
            switch (code)
            {
                case MachineDataStatusCode.UserCnt:
                    // The three counts are the sizes of the row lists in the user, fingerprint and
                    // face tables, while the two capacities come from terminal options and are 0
                    // when unset.
                    value = terminal.Rows(Users).Count;
                    break;
                case MachineDataStatusCode.FPCnt:
                    value = terminal.Rows(FingerPrints).Count;
                    break;
                case MachineDataStatusCode.FaceCnt:
                    value = terminal.Rows(Faces).Count;
                    break;
                case MachineDataStatusCode.FPCapacity:
                    value = IntOption("MaxFingerCount", 0);
                    break;
                case MachineDataStatusCode.UserCapacity:
                    value = IntOption("MaxUserCount", 0);
                    break;
                // Any other status code returns ErrNotFound with value left at 0.
                default:
                    return ErrNotFound;
            }
            return 0;
        }

        public int GetDeviceInfo(DeviceInfoCode code, out int value)
        {
            value = 0;
            if (!IsConnected) return ErrNotConnected;
            // Info is keyed by the enum's integer value; TryGetValue leaves value at 0 when the
            // key is missing.
            return terminal.Info.TryGetValue((int)code, out value) ? 0 : ErrNotFound;
        }

        public int SetDeviceInfo(DeviceInfoCode code, int value)
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.Info[(int)code] = value;
            return 0;
        }

        public int GetDeviceACFun(out int value)
        {
            value = IntOption("ACFun", 0);
            return IsConnected ? 0 : ErrNotConnected;
        }

        public int GetCardFun(out int value)
        {
            value = IntOption("~RFCardOn", 0);
            return IsConnected ? 0 : ErrNotConnected;
        }

        public int GetFirmwareVersion(out string version)
        {
            return GetSysOption("FirmVer", out version);
        }

        public int GetSerialNumber(out string serialNumber)
        {
            return GetSysOption("~SerialNumber", out serialNumber);
        }

        public int GetDeviceIP(out string ip)
        {
            return GetSysOption("IPAddress", out ip);
        }

        public int SetDeviceIP(string ip)
        {
            return SetSysOption("IPAddress", ip, true);
        }

        public int SetDeviceCommPwd(int password)
        {
            // The password is kept before the connection check, so it still takes effect on the
            // next Connect when this call returns ErrNotConnected; when connected it is also
            // written as the COMKey option.
            commPassword = password;
            return SetSysOption("COMKey", password.ToString(), true);
        }

        /// <summary>
        /// 设置设备时间, null 为当前时间
        /// </summary>
        public int SetDeviceTime(DateTime? time)
        {
            // Null uses the local time of this computer; the format is year-month-day with a
            // 24-hour clock.
            return SetSysOption("DateTime", (time ?? DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"), true);
        }
        #endregion

        #region 数据, 日志和事件
        /// <summary>
        /// 写入用户记录 "Pin=..\tName=..\r\n...", perList 为写入的工号 (逗号分隔)
        /// </summary>
        public int SetDeviceData(string data, out string perList)
        {
            perList = "";
            if (!IsConnected) return ErrNotConnected;
            List<string> pins = new List<string>();
            // Splitting on both '\r' and '\n' with empty entries removed means CRLF pairs and
            // blank lines give no empty records.
            foreach (string line in data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                // Field names are compared without case, so "PIN=7" is found as Pin.
                Row record = new Row(StringComparer.OrdinalIgnoreCase);
                foreach (string item in line.Split('\t'))
                {
                    int eq = item.IndexOf('=');
                    // Only the first '=' splits, so "Name=A=B" gives Name "A=B"; items with no '='
                    // or with '=' first are dropped, and a repeated field keeps its last value.
                    if (eq > 0) record[item.Substring(0, eq)] = item.Substring(eq + 1);
                }
                // Lines without Pin are skipped; for "Pin=5\tName=A\r\nName=X" one record is
                // written, perList is "5" and the result is 1.
                if (record.ContainsKey("Pin"))
                {
                    terminal.Put(Users, record, "Pin");
                    pins.Add(record["Pin"]);
                }
            }
            perList = string.Join(",", pins);
            return pins.Count;
        }

        /// <summary>
        /// 生物模板记录数 (pers_biotemplate 中该类型的记录)
        /// </summary>
        public int GetDeviceDataCount(string table, BiometricType type)
        {
            if (!IsConnected) return ErrNotConnected;
            // The type is compared as its decimal string, so a row with Type "2" matches only when
            // the enum value is 2; rows with no Type are not counted.
            return terminal.Rows(table).Count(r => r.ContainsKey("Type") && r["Type"] == ((int)type).ToString());
        }

        /// <summary>
        /// 清除设备上的全部数据
        /// </summary>
        public int ClearKeeperData()
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.ClearAll();
            return 0;
        }

        public int RefreshData()
        {
            return IsConnected ? 0 : ErrNotConnected;
        }

        public int ClearAdministrators()
        {
            if (!IsConnected) return ErrNotConnected;
            // Sets Privilege to "0" on each row that Rows returns for the user table, without
            // removing any user.
            foreach (Row user in terminal.Rows(Users))
            {
                user["Privilege"] = "0";
            }
            return 0;
        }

        public int ClearGLog()
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.Rows(AttLogs).Clear();
            return 0;
        }

        public int GetAllTransaction(out List<ObjTransAction> transactions)
        {
            transactions = new List<ObjTransAction>();
            if (!IsConnected) return ErrNotConnected;
            foreach (Row log in terminal.Rows(AttLogs))
            {
                int verify;
                // A missing Verify key throws KeyNotFoundException, while a non-numeric value
                // gives 0 before conversion through StdUDiskDal.ToVerifiedType.
                int.TryParse(log["Verify"], out verify);
                // Pin, Time and State are read with the indexer and throw if absent; door and card
                // number are fixed to "1" and "" because the log row carries neither.
                transactions.Add(new ObjTransAction
                {
                    Pin = log["Pin"],
                    Time_second = log["Time"],
                    InOutState = log["State"],
                    Verified = StdUDiskDal.ToVerifiedType(verify, Device),
                    EventType = EventType.Event_log,
                    DoorID = "1",
                    Cardno = ""
                });
            }
            return transactions.Count;
        }

        /// <summary>
        /// 转交设备上发生的事件
        /// </summary>
        public int RaiseRTEvent()
        {
            // Returns whatever RaiseEvents returns; events it raises reach this class through
            // Terminal_EventRaised, subscribed in Connect.
            return IsConnected ? terminal.RaiseEvents() : ErrNotConnected;
        }

        public int RegEvent(RegRTEventCode code)
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.EventsRegistered = true;
            return 0;
        }

        /// <summary>
        /// Values are taken by position and unboxed, so a value of another type, such as a long
        /// where int is expected, throws InvalidCastException; unknown kinds are ignored.
        /// </summary>
        private void Terminal_EventRaised(TerminalEvent e)
        {
            object[] v = e.Values;
            switch (e.Kind)
            {
                case "card":
                    if (OnHIDNum != null)
                    {
                        OnHIDNum((int)v[0]);
                    }
                    break;
                case "alarm":
                    if (OnAlarm != null)
                    {
                        OnAlarm((int)v[0], (int)v[1], (int)v[2]);
                    }
                    break;
                case "door":
                    if (OnDoor != null)
                    {
                        OnDoor((int)v[0]);
                    }
                    break;
                case "verify":
                    if (OnVerify != null)
                    {
                        OnVerify((int)v[0]);
                    }
                    break;
                case "finger":
                    if (OnFingerFeature != null)
                    {
                        OnFingerFeature((int)v[0]);
                    }
                    break;
                case "enroll":
                    if (OnEnrollFinger != null)
                    {
                        OnEnrollFinger((string)v[0], (int)v[1], (int)v[2], (int)v[3]);
                    }
                    break;
                case "transaction":
                    // The fifth value must be a DateTime; it is split into parts for the handler,
                    // and the work code is always passed as 0.
                    DateTime t = (DateTime)v[4];
                    if (OnAttTransaction != null)
                    {
                        OnAttTransaction((string)v[0], (int)v[1], (int)v[2], (int)v[3], t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, 0);
                    }
                    break;
            }
        }
        #endregion

        #region 用户
        public int GetAllUserInfo(out List<ObjUser> users)
        {
            users = new List<ObjUser>();
            if (!IsConnected) return ErrNotConnected;
            foreach (Row r in terminal.Rows(Users))
            {
                int privilege;
                // A missing or non-numeric Privilege gives 0; other fields come through Get, so
                // missing ones become "".
                int.TryParse(Get(r, "Privilege"), out privilege);
                users.Add(new ObjUser
                {
                    Pin = Get(r, "Pin"), Name = Get(r, "Name"), Password = Get(r, "Password"), CardNo = Get(r, "CardNo"),
                    Group = Get(r, "Group"), Privilege = privilege, StartTime = Get(r, "StartTime"), EndTime = Get(r, "EndTime")
                });
            }
            return users.Count;
        }

        private static string Get(Row r, string key)
        {
            string value;
            // Returns "" rather than null for a missing field, so comparisons such as Get(r,
            // "Pin") == pin never see null.
            return r.TryGetValue(key, out value) ? value : "";
        }

        private Row User(string pin)
        {
            // Returns the first user whose Pin matches exactly as a string, or null; rows without
            // Pin are compared as "".
            return terminal.Rows(Users).FirstOrDefault(r => Get(r, "Pin") == pin);
        }

        /// <summary>
        /// 写入用户; 用户的组 (多卡开门组) 按 dicGroupId 换为设备的组号
        /// </summary>
        public int SetUserInfo(List<ObjUser> users, Dictionary<int, int> dicGroupId)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (ObjUser u in users)
            {
                int group, deviceGroup;
                // A numeric group found in dicGroupId is replaced by the device group: Group "3"
                // with {3→12} gives "12", "3" not in the map stays "3", "A" stays "A", and a null
                // map keeps the value as it is.
                string groupNo = int.TryParse(u.Group, out group) && dicGroupId != null && dicGroupId.TryGetValue(group, out deviceGroup) ? deviceGroup.ToString() : u.Group;
                // Null text fields are stored as "" so every user row has all eight fields, and
                // Pin is named as the key column.
                terminal.Put(Users, new Row
                {
                    { "Pin", u.Pin }, { "Name", u.Name ?? "" }, { "Password", u.Password ?? "" }, { "CardNo", u.CardNo ?? "" },
                    { "Group", groupNo ?? "" }, { "Privilege", u.Privilege.ToString() }, { "StartTime", u.StartTime ?? "" }, { "EndTime", u.EndTime ?? "" }
                }, "Pin");
            }
            return users.Count;
        }

        public int SetUserInfoEx(List<UserVerifyType> verifyTypes)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (UserVerifyType vt in verifyTypes)
            {
                Row user = User(vt.Pin);
                // Users not found on the terminal are skipped silently, and the result is 0 rather
                // than a count.
                if (user != null) user["VerifyMode"] = vt.VerifyMode.ToString();
            }
            return 0;
        }

        /// <summary>
        /// 用户的时间段: AuthorizeTimezoneId 写入用户记录
        /// </summary>
        public int SetUserTimeZone(List<ObjUserAuthorize> authorizes)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (ObjUserAuthorize a in authorizes)
            {
                Row user = User(a.Pin);
                if (user != null) user["TimeZones"] = a.AuthorizeTimezoneId;
            }
            return 0;
        }

        /// <summary>
        /// 删除用户及其指纹和人脸
        /// </summary>
        public int DeleteUserInfo(List<ObjUser> users)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (ObjUser u in users)
            {
                // Removes rows for the Pin from the user, fingerprint and face tables only; bio
                // templates, finger veins and photos are left.
                foreach (string table in new[] { Users, FingerPrints, Faces })
                {
                    terminal.Rows(table).RemoveAll(r => Get(r, "Pin") == u.Pin);
                }
            }
            return 0;
        }

        public int ClearUser()
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.Rows(Users).Clear();
            return 0;
        }

        /// <summary>
        /// 上传用户照片 (photo/工号.jpg)
        /// </summary>
        public int UploadUserPhoto(List<UserInfo> users)
        {
            if (!IsConnected) return ErrNotConnected;
            // Users with no photo are skipped; each photo is stored as "photo/<BadgeNumber>.jpg".
            foreach (UserInfo u in users.Where(u => u.Photo != null))
            {
                terminal.Files["photo/" + u.BadgeNumber + ".jpg"] = u.Photo;
            }
            return 0;
        }

        /// <summary>
        /// 用户的组 (按 MorecardGroupId, 以 dicGroupId 换为设备的组号)
        /// </summary>
        public int SetUserGroup(List<UserInfo> users, Dictionary<int, int> dicGroupId)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (UserInfo u in users)
            {
                Row user = User(u.BadgeNumber);
                int group;
                // MorecardGroupId 3 with {3→12} gives "12"; without a map entry the group id
                // itself is written.
                if (user != null) user["Group"] = (dicGroupId != null && dicGroupId.TryGetValue(u.MorecardGroupId, out group) ? group : u.MorecardGroupId).ToString();
            }
            return 0;
        }
        #endregion

        #region 指纹, 人脸和其他生物模板
        private Row Fingerprint(Template t)
        {
            // FpVersion 10 selects TEMPLATE4 and any other version TEMPLATE3; a null template is
            // stored as "".
            byte[] data = Device.FpVersion == 10 ? t.TEMPLATE4 : t.TEMPLATE3;
            return new Row
            {
                { "Pin", t.Pin ?? t.USERID.ToString() }, { "FingerID", (t.FINGERID & 0xF).ToString() },
                { "Valid", t.Flag.ToString() }, { "Template", data == null ? "" : Convert.ToBase64String(data) }
            };
        }

        public int GetUserFPTemplate(int pin, int fingerId, out ObjTemplateV10 template)
        {
            template = null;
            if (!IsConnected) return ErrNotConnected;
            // Matching is on the decimal string of pin, so a stored Pin "007" does not match pin
            // 7; rows without Pin or FingerID throw.
            Row r = terminal.Rows(FingerPrints).FirstOrDefault(f => f["Pin"] == pin.ToString() && f["FingerID"] == fingerId.ToString());
            if (r == null) return ErrNotFound;
            template = new ObjTemplateV10
            {
                Pin = r["Pin"], FingerID = (FingerType)int.Parse(r["FingerID"]), Valid = (ValidType)int.Parse(r["Valid"]), Template = r["Template"]
            };
            return 0;
        }

        public int SetUserFPTemplate(List<Template> templates)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (Template t in templates)
            {
                terminal.Put(FingerPrints, Fingerprint(t), "Pin", "FingerID");
            }
            return templates.Count;
        }

        public int DeleteUserFPTemplate(List<Template> templates)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (Template t in templates)
            {
                // The row is built with the same conversion used by SetUserFPTemplate, so the Pin
                // fallback and masked FingerID match what was written.
                Row f = Fingerprint(t);
                terminal.Rows(FingerPrints).RemoveAll(r => r["Pin"] == f["Pin"] && r["FingerID"] == f["FingerID"]);
            }
            return 0;
        }

        public int ClearFPTemplate()
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.Rows(FingerPrints).Clear();
            return 0;
        }

        /// <summary>
        /// 指纹作为生物模板 (BioType 指纹, TemplateNO 手指, 版本 FpVersion.0)
        /// </summary>
        public int GetAllUserFPBioTemplate(out List<BioTemplate> templates, BioTemplateType type)
        {
            templates = new List<BioTemplate>();
            if (!IsConnected) return ErrNotConnected;
            foreach (Row r in terminal.Rows(FingerPrints))
            {
                templates.Add(new BioTemplate
                {
                    BadgeNumber = r["Pin"], BioType = (int)BioTemplateType.Finger, TemplateNO = int.Parse(r["FingerID"]),
                    ValidFlag = "1", IsDuress = r["Valid"] == "3" ? "1" : "0", Version = Device.FpVersion + ".0", TemplateData = r["Template"]
                });
            }
            return templates.Count;
        }

        private List<BioTemplate> BioTemplatesOf(int type)
        {
            // Rows are selected by Type as a decimal string; No, Index and Format are parsed with
            // int.Parse and throw on non-numeric text.
            return terminal.Rows(BioTemplates).Where(r => r["Type"] == type.ToString()).Select(r => new BioTemplate
            {
                BadgeNumber = r["Pin"], BioType = type, TemplateNO = int.Parse(r["No"]), TemplateNOIndex = int.Parse(r["Index"]),
                ValidFlag = r["Valid"], IsDuress = r["Duress"], Version = r["Version"], DataFormat = int.Parse(r["Format"]), TemplateData = r["Tmp"]
            }).ToList();
        }

        public int GetAllUserBioTemplate(out List<BioTemplate> templates, BioTemplateType type)
        {
            templates = new List<BioTemplate>();
            if (!IsConnected) return ErrNotConnected;
            templates = BioTemplatesOf((int)type);
            return templates.Count;
        }

        public int GetUserBioPalmVeinTemplate(out List<BioTemplate> templates, BioTemplateType type)
        {
            templates = new List<BioTemplate>();
            if (!IsConnected) return ErrNotConnected;
            templates = BioTemplatesOf((int)BiometricType.PalmVein);
            return templates.Count;
        }

        /// <summary>
        /// 写入 pers_biotemplate, 类型为 type
        /// </summary>
        public int SetUserBioTemplate(List<BioTemplate> templates, BioTemplateType type)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (BioTemplate t in templates)
            {
                // The row is keyed by Pin, Type, No and Index; null flags default to valid "1" and
                // not duress "0", and null version and data to "".
                terminal.Put(BioTemplates, new Row
                {
                    { "Pin", t.BadgeNumber }, { "Type", ((int)type).ToString() }, { "No", t.TemplateNO.ToString() }, { "Index", t.TemplateNOIndex.ToString() },
                    { "Valid", t.ValidFlag ?? "1" }, { "Duress", t.IsDuress ?? "0" }, { "Version", t.Version ?? "" }, { "Format", t.DataFormat.ToString() }, { "Tmp", t.TemplateData ?? "" }
                }, "Pin", "Type", "No", "Index");
            }
            return templates.Count;
        }

        public int SetUserFaceTemplate(List<ObjFaceTemp> faces)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (ObjFaceTemp f in faces)
            {
                // Face rows are keyed by Pin and FaceID, and a null Face is stored as "".
                terminal.Put(Faces, new Row
                {
                    { "Pin", f.Pin }, { "FaceID", f.FaceID.ToString() }, { "Size", f.Size.ToString() }, { "Valid", f.Valid.ToString() },
                    { "Reserved", f.Reserved.ToString() }, { "ActiveTime", f.ActiveTime.ToString() }, { "VfCount", f.VfCount.ToString() }, { "Face", f.Face ?? "" }
                }, "Pin", "FaceID");
            }
            return faces.Count;
        }

        public int DeleteUserFaceTemplate(List<ObjFaceTemp> faces)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (ObjFaceTemp f in faces)
            {
                // Matches FaceID by its decimal string, so it must have the same form that
                // SetUserFaceTemplate wrote.
                terminal.Rows(Faces).RemoveAll(r => r["Pin"] == f.Pin && r["FaceID"] == f.FaceID.ToString());
            }
            return 0;
        }

        public int ClearFaceTemplate()
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.Rows(Faces).Clear();
            return 0;
        }

        /// <summary>
        /// Returns true or false instead of a code; the numeric fields are parsed with int.Parse
        /// and the template with Convert.FromBase64String, and any of them throws on bad text.
        /// </summary>
        public bool GetFingerVein(out List<FingerVein> veins)
        {
            veins = new List<FingerVein>();
            if (!IsConnected) return false;
            foreach (Row r in terminal.Rows(FingerVeins))
            {
                veins.Add(new FingerVein
                {
                    Pin = r["Pin"], FingerID = int.Parse(r["FingerID"]), Fv_ID_Index = int.Parse(r["Index"]),
                    DuressFlag = int.Parse(r["Duress"]), Template = Convert.FromBase64String(r["Template"]), Size = int.Parse(r["Size"])
                });
            }
            return true;
        }

        /// <summary>
        /// 写入指静脉; 没有模板的记录写入 failed
        /// </summary>
        public int SetFingerVein(List<FingerVein> veins, out List<FingerVein> failed)
        {
            failed = new List<FingerVein>();
            if (!IsConnected)
            {
                // When not connected every input is reported as failed, so callers can retry the
                // whole list.
                failed.AddRange(veins);
                return ErrNotConnected;
            }
            foreach (FingerVein v in veins)
            {
                // Entries without a template or Pin are put in failed and not written.
                if (v.Template == null || string.IsNullOrEmpty(v.Pin))
                {
                    failed.Add(v);
                    continue;
                }
                terminal.Put(FingerVeins, new Row
                {
                    { "Pin", v.Pin }, { "FingerID", v.FingerID.ToString() }, { "Index", v.Fv_ID_Index.ToString() }, { "Duress", v.DuressFlag.ToString() },
                    { "Size", v.Template.Length.ToString() }, { "Template", Convert.ToBase64String(v.Template) }, { "Type", ((int)BiometricType.FingerVein).ToString() }
                }, "Pin", "FingerID", "Index");
            }
            // The count of rows written: 5 veins with 2 failed gives 3.
            return veins.Count - failed.Count;
        }

        public int GetBioPhotoNames(out List<string> names)
        {
            names = new List<string>();
            if (!IsConnected) return ErrNotConnected;
            // Substring(9) removes the nine characters of "biophoto/", so "biophoto/12.jpg"
            // becomes "12.jpg".
            names = terminal.Files.Keys.Where(k => k.StartsWith("biophoto/")).Select(k => k.Substring(9)).ToList();
            return names.Count;
        }

        /// <summary>
        /// 下载比对照片到程序目录下的 biophoto 文件夹
        /// </summary>
        public int STD_GetUserBiophoto(string name)
        {
            if (!IsConnected) return ErrNotConnected;
            byte[] data;
            if (!terminal.Files.TryGetValue("biophoto/" + name, out data)) return ErrNotFound;
            string dir = Path.Combine(Application.StartupPath, "biophoto");
            // CreateDirectory does nothing when the folder exists, and WriteAllBytes overwrites a
            // file of the same name.
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(Path.Combine(dir, name), data);
            return 0;
        }

        public int UploadBiophoto(List<string> files)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (string file in files)
            {
                // Only the bare file name is kept, so two files with the same name from different
                // folders share one key and the later one is stored.
                terminal.Files["biophoto/" + Path.GetFileName(file)] = File.ReadAllBytes(file);
            }
            return files.Count;
        }
        #endregion

        #region 门禁规则
        /// <summary>
        /// 时间段: 编号 → 7 天的 "HHmmHHmm"
        /// </summary>
        public int SetTimeZone(Dictionary<int, string> timeZones)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (KeyValuePair<int, string> tz in timeZones)
            {
                // Each entry becomes one row keyed by Id, with the value string stored as given.
                terminal.Put(TimeZones, new Row { { "Id", tz.Key.ToString() }, { "Value", tz.Value } }, "Id");
            }
            return timeZones.Count;
        }

        public int SetGroup(List<Group> groups)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (Group g in groups)
            {
                // Group rows are keyed by GroupNo; the three time zone ids, holiday flag and
                // verify mode are stored as their string forms.
                terminal.Put(Groups, new Row
                {
                    { "GroupNo", g.GroupNo.ToString() }, { "TimeZoneId1", g.TimeZoneId1.ToString() }, { "TimeZoneId2", g.TimeZoneId2.ToString() },
                    { "TimeZoneId3", g.TimeZoneId3.ToString() }, { "ValidOnHoliday", g.ValidOnHoliday.ToString() }, { "VerifyMode", g.VerifyMode.ToString() }
                }, "GroupNo");
            }
            return groups.Count;
        }

        /// <summary>
        /// 开锁组合 (多卡开门)
        /// </summary>
        public int SetUnlockGroup(List<ObjMultimCard> unlockGroups)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (ObjMultimCard m in unlockGroups)
            {
                // The index and group values are stored without conversion, keyed by Index.
                terminal.Put(UnlockGroups, new Row
                {
                    { "Index", m.Index }, { "Group1", m.Group1 }, { "Group2", m.Group2 }, { "Group3", m.Group3 }, { "Group4", m.Group4 }, { "Group5", m.Group5 }
                }, "Index");
            }
            return unlockGroups.Count;
        }

        public int SetHoliday(List<AccHolidays> holidays)
        {
            if (!IsConnected) return ErrNotConnected;
            foreach (AccHolidays h in holidays)
            {
                terminal.Put(Holidays, new Row
                {
                    { "HolidayNo", h.HolidayNo.ToString() }, { "StartDate", h.start_date.HasValue ? h.start_date.Value.ToString("yyyy-MM-dd") : "" },
                    { "EndDate", h.end_date.HasValue ? h.end_date.Value.ToString("yyyy-MM-dd") : "" }, { "TimeZone", h.HolidayTZ.ToString() }
                }, "HolidayNo");
            }
            return holidays.Count;
        }
        #endregion

        #region 登记
        public int StartEnroll(string pin, int fingerId, int flag)
        {
            if (!IsConnected) return ErrNotConnected;
            // The result of the enroll is not returned here; progress reaches OnEnrollFinger
            // through Terminal_EventRaised.
            terminal.StartEnroll(pin, fingerId);
            return 0;
        }

        public int StartIdentify()
        {
            if (!IsConnected) return ErrNotConnected;
            // Like StartEnroll, this only starts the operation; any result arrives through the
            // terminal's events.
            terminal.StartIdentify();
            return 0;
        }

        public int CancelOperation()
        {
            if (!IsConnected) return ErrNotConnected;
            terminal.CancelOperation();
            return 0;
        }
        #endregion
    }
}
