/*
 * Holds one door's access-control settings and converts them to and from the parameter strings
 * exchanged with a controller. ToPullCmdString picks one of three formats from the device. A door
 * number above the device's door count gives a Dm10/ExtDoor line. Device type 15 gives
 * '#'-terminated tab-separated records. Every other device gets comma-separated DoorN<Key>=value
 * pairs, with extra keys for standalone-SDK devices. PullCmd2Model reads the comma-separated form
 * back into a fresh AccDoor and reports success only while each entry it handles parses.
 */
using System;
using System.Text;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 接口表
    /// </summary>
    [Serializable]
    public class AccDoor
    {
        /// <summary>
        /// The audit columns, status and device_id are carried for storage. None of them is written
        /// into the command strings built below.
        /// </summary>
        private int _id;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status;
        private int _device_id;
        /// <summary>
        /// door_no becomes the N in every DoorN key. PullCmd2Model reads it back from the single
        /// character after "Door", so only one-digit door numbers round-trip.
        /// </summary>
        private int _door_no;
        private string _door_name;
        //將 _lock_delay 默認值更改為 5
        private int _lock_delay=5;
        /// <summary>
        /// These non-zero initial values are what a new AccDoor carries. They are therefore also
        /// what PullCmd2Model leaves in any field its input does not mention.
        /// </summary>
        private bool _back_lock = true;
        private int _sensor_delay = 15;
        private int _opendoor_type = 6;
        private int _inout_state;
        private int _lock_active_id = 1;
        private int _long_open_id;
        private int _wiegand_fmt_id = 1;
        private int _card_intervaltime = 2;
        private int _reader_type;
        private bool _is_att;
        /// <summary>
        /// Both passwords are written verbatim. A null password formats as an empty value such as
        /// "Door1ForcePassWord=". PullCmd2Model then skips that entry, because the split drops the
        /// empty part after '='.
        /// </summary>
        private string _force_pwd;
        private string _supper_pwd;
        private int _door_sensor_status;
        private int _map_id;
        private int _duration_apb;
        private int _readerIOState;
        private int _open_door_delay;
        private bool _door_normal_open;
        private bool _enable_normal_open;
        private bool _disenable_normal_open;
        private int _wiegandInType = 1;
        private int _wiegandOutType = 1;
        private int _wiegand_fmt_out_id;
        private int _SRBOn;
        private int _DoorInTimeAPB;
        private int _DoorMultiCardInterTime = 1;
        private int _ManualCtlMode;
        private int _DoorFirstCardOpenDoor;
        private int _DoorMultiCardOpenDoor;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AccDoor()
        {
        }

        /// <summary>
        /// 一次拉取时间标志位
        /// </summary>
        public int DoorInTimeAPB
        {
            get { return _DoorInTimeAPB; }
            set { _DoorInTimeAPB = value; }
        }

        /// <summary>
        /// Starts at 1. It is sent only in the device-type-15 records and is read back by
        /// PullCmd2Model from a MultiCardInterTime key.
        /// </summary>
        public int DoorMultiCardInterTime
        {
            get { return _DoorMultiCardInterTime; }
            set { _DoorMultiCardInterTime = value; }
        }

        /// <summary>
        /// 门常开第一人的时间组编号
        /// </summary>
        public int DoorFirstCardOpenDoor
        {
            get { return _DoorFirstCardOpenDoor; }
            set { _DoorFirstCardOpenDoor = value; }
        }

        /// <summary>
        /// 门常开多人的时间组编号
        /// </summary>
        public int DoorMultiCardOpenDoor
        {
            get { return _DoorMultiCardOpenDoor; }
            set { _DoorMultiCardOpenDoor = value; }
        }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string change_operator
        {
            set { _change_operator = value; }
            get { return _change_operator; }
        }
        public DateTime? change_time
        {
            set { _change_time = value; }
            get { return _change_time; }
        }
        public string create_operator
        {
            set { _create_operator = value; }
            get { return _create_operator; }
        }
        public DateTime? create_time
        {
            set { _create_time = value; }
            get { return _create_time; }
        }
        public string delete_operator
        {
            set { _delete_operator = value; }
            get { return _delete_operator; }
        }
        public DateTime? delete_time
        {
            set { _delete_time = value; }
            get { return _delete_time; }
        }
        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
        public int device_id
        {
            set { _device_id = value; }
            get { return _device_id; }
        }
        public int door_no
        {
            set { _door_no = value; }
            get { return _door_no; }
        }
        public string door_name
        {
            set { _door_name = value; }
            get { return _door_name; }
        }
        public int lock_delay
        {
            set { _lock_delay = value; }
            get { return _lock_delay; }
        }
        public bool back_lock
        {
            set { _back_lock = value; }
            get { return _back_lock; }
        }
        public int sensor_delay
        {
            set { _sensor_delay = value; }
            get { return _sensor_delay; }
        }
        public int opendoor_type
        {
            set { _opendoor_type = value; }
            get { return _opendoor_type; }
        }
        public int inout_state
        {
            set { _inout_state = value; }
            get { return _inout_state; }
        }
        public int lock_active_id
        {
            set { _lock_active_id = value; }
            get { return _lock_active_id; }
        }
        public int long_open_id
        {
            set { _long_open_id = value; }
            get { return _long_open_id; }
        }
        public int wiegand_fmt_id
        {
            set { _wiegand_fmt_id = value; }
            get { return _wiegand_fmt_id; }
        }
        public int card_intervaltime
        {
            set { _card_intervaltime = value; }
            get { return _card_intervaltime; }
        }
        public int reader_type
        {
            set { _reader_type = value; }
            get { return _reader_type; }
        }
        public bool is_att
        {
            set { _is_att = value; }
            get { return _is_att; }
        }
        public string force_pwd
        {
            set { _force_pwd = value; }
            get { return _force_pwd; }
        }
        public string supper_pwd
        {
            set { _supper_pwd = value; }
            get { return _supper_pwd; }
        }
        public int door_sensor_status
        {
            set { _door_sensor_status = value; }
            get { return _door_sensor_status; }
        }
        public int map_id
        {
            set { _map_id = value; }
            get { return _map_id; }
        }
        public int duration_apb
        {
            set { _duration_apb = value; }
            get { return _duration_apb; }
        }
        public int readerIOState
        {
            set { _readerIOState = value; }
            get { return _readerIOState; }
        }
        public int open_door_delay
        {
            set { _open_door_delay = value; }
            get { return _open_door_delay; }
        }
        public bool door_normal_open
        {
            set { _door_normal_open = value; }
            get { return _door_normal_open; }
        }
        public bool enable_normal_open
        {
            set { _enable_normal_open = value; }
            get { return _enable_normal_open; }
        }
        public bool disenable_normal_open
        {
            set { _disenable_normal_open = value; }
            get { return _disenable_normal_open; }
        }
        public int wiegandInType
        {
            set { _wiegandInType = value; }
            get { return _wiegandInType; }
        }
        public int wiegandOutType
        {
            set { _wiegandOutType = value; }
            get { return _wiegandOutType; }
        }
        public int wiegand_fmt_out_id
        {
            set { _wiegand_fmt_out_id = value; }
            get { return _wiegand_fmt_out_id; }
        }
        public int SRBOn
        {
            set { _SRBOn = value; }
            get { return _SRBOn; }
        }
        /// <summary>
        /// 控制方式
        /// </summary>
        public int ManualCtlMode
        {
            set { _ManualCtlMode = value; }
            get { return _ManualCtlMode; }
        }
        /// <summary>
        /// 门禁的暂未知的属性
        /// </summary>
        public int IsOnline { set; get; }

        /// <summary>
        /// 门禁的暂未知的属性
        /// </summary>
        public int DoorSensorTimeout { set; get; }

        /// <summary>
        /// 门禁的暂未知的属性
        /// </summary>
        public int ERRTimes { set; get; }

        /// <summary>
        /// 门禁的暂未知的属性
        /// </summary>
        public int GroupTZ1 { set; get; }

        /// <summary>
        /// 门禁的暂未知的属性
        /// </summary>
        public int GroupTZ2 { set; get; }

        /// <summary>
        /// 门禁的暂未知的属性
        /// </summary>
        public int GroupTZ3 { set; get; }

        /// <summary>
        /// 门禁的暂未知的属性
        /// </summary>
        public int NormalOpenTZ { set; get; }

        /// <summary>
        /// 获取对象的复制
        /// </summary>
        public AccDoor Copy()
        {
            // MemberwiseClone makes a shallow copy. Every field, including the auto-properties, is
            // a value type or an immutable string, so the clone can be edited independently.
            return (AccDoor)this.MemberwiseClone();
        }

        /// <summary>
        /// 获得从考勤机获得时的返回的串
        /// </summary>
        /// <returns></returns>
        public string ToPullCmdString(Machines machine, int DefaultTimeZoneId, System.Collections.Generic.Dictionary<int, AccTimeseg> dicId_Timeseg)
        {
            // Converts the Machines object with ToDeviceModel and delegates to the ObjDevice
            // overload, so both overloads produce identical strings for the same device.
            return ToPullCmdString(machine.ToDeviceModel(), DefaultTimeZoneId, dicId_Timeseg);
        }

        /// <summary>
        /// 获得从考勤机获得时的返回的串
        /// </summary>
        /// <returns></returns>
        public string ToPullCmdString(OBMEVAN.Data.Model.PullSDK.ObjDevice dev, int DefaultTimeZoneId, System.Collections.Generic.Dictionary<int, AccTimeseg> dicId_Timeseg)
        {
            // Extended-door branch. For door_no 5 on a device with door_count 4, the result starts
            // "Dm10LockOn5=<lock_delay>,Dm10ODD5=<sensor_delay>". Unlike the main formats,
            // lock_active_id and opendoor_type are sent unmapped here. Device type 15 is excluded
            // from this branch and always uses its record format.
            if (this.door_no > dev.door_count
                && dev.DeviceType != 15)// v660
            {
                return string.Format("Dm10LockOn{0}={1},Dm10ODD{0}={2},Dm10DoorSensorTimeout{0}={3},Dm10DSM{0}={4}," +
                                                           "~ExtDoor{0}ValidTZ={5},ExtDoor{0}VerifyType={6}",
                                      this.door_no,
                                      this.lock_delay,
                                      this.sensor_delay,
                                      this.DoorSensorTimeout,
                                      this.door_sensor_status,
                                      this.lock_active_id,
                                      this.opendoor_type);
            }

            StringBuilder sbTemp;
            StringBuilder builder;
            // Device type 15 gets one record per parameter and returns before the comma format is
            // built.
            if (dev.DeviceType == 15) //转换格式
            {
                sbTemp = new StringBuilder();

                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorForcePassWord\tValue={1}#",
                                         door_no,
                                         force_pwd);

                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorCloseAndLock\tValue={1}#",
                                         door_no,
                                         ((back_lock == true) ? 1 : 0));

                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorDetectortime\tValue={1}#",
                                                                 door_no,
                                         sensor_delay);

                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorDrivertime\tValue={1}#",
                                         door_no,
                                         lock_delay);

                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorMultiCardOpenDoor\tValue={1}#",
                                         door_no,
                                         DoorMultiCardOpenDoor);
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorFirstCardOpenDoor\tValue={1}#",
                                         door_no,
                                         1); //平台上没有对应该属性的设置
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorIntertime\tValue={1}#",
                                         door_no,
                                         card_intervaltime);
                // The caller's default time-zone id is mapped to 1. With DefaultTimeZoneId 7, a
                // long_open_id of 7 is sent as 1 while a long_open_id of 3 is sent as 3;
                // DoorValidTZ maps lock_active_id the same way.
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorKeepOpenTimeZone\tValue={1}#",
                                         door_no,
                                         (DefaultTimeZoneId == long_open_id) ? 1 : long_open_id);
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorSensorType\tValue={1}#",
                                         door_no,
                                         door_sensor_status);
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorSupperPassWord\tValue={1}#",
                                         door_no,
                                         supper_pwd);
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorValidTZ\tValue={1}#",
                                         door_no,
                                         (DefaultTimeZoneId == lock_active_id) ? 1 : lock_active_id);
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorVerifyType\tValue={1}#",
                                         door_no,
                                         opendoor_type);
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorDelayOpenTime\tValue={1}#",
                                         door_no,
                                         open_door_delay);
                // DoorAutoMatch is sent as the constant 1, not taken from a field.
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorAutoMatch\tValue={1}#",
                                         door_no,
                                         1);
                // Value is taken from DoorInTimeAPB.
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorInTimeAPB\tValue={1}#",
                                         door_no,
                                         DoorInTimeAPB);
                sbTemp.AppendFormat("ID={0}\tDevID=1\tName=DoorMultiCardInterTime\tValue={1}#",
                                         door_no,
                                         DoorMultiCardInterTime);

                // This format keeps its final '#' and is not one that PullCmd2Model parses.
                return sbTemp.ToString();
            }

            // Comma format: each entry is Door<door_no><Key>=<value>,. For example, door 1 with
            // back_lock true gives "Door1CloseAndLock=1,". Lower-cased, each key after the door
            // digit matches a case label in PullCmd2Model. long_open_id is written twice, as
            // KeepOpenTimeZone and as LongOpenTZ, both through the default mapping.
            builder = new StringBuilder();

            //门常闭,
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "CloseAndLock",
                                     ((back_lock == true) ? 1 : 0));

            //强制输入密码
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "ForcePassWord",
                                     force_pwd);
            //开门超级密码
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "SupperPassWord",
                                     supper_pwd);
            //门构成延时
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "Detectortime",
                                     sensor_delay);
            //门锁延时
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "Drivertime",
                                     lock_delay);


            //刷卡时间间隔
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "Intertime",
                                     card_intervaltime);

            //门禁的常开时间段
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "KeepOpenTimeZone",
                                     (DefaultTimeZoneId == long_open_id) ? 1 : long_open_id);
            //门磁选项
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "SensorType",
                                     door_sensor_status);
            //开锁方式
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "VerifyType",
                                     opendoor_type);

            //门禁生效时间段
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "ValidTZ",
                                     (DefaultTimeZoneId == lock_active_id) ? 1 : lock_active_id);           //门禁生效时间段

            //门禁常开时间段
            builder.AppendFormat("Door{0}{1}={2},",
                                     door_no,
                                     "LongOpenTZ",
                                     (DefaultTimeZoneId == long_open_id) ? 1 : long_open_id);

            //21	Reader1IOState	读头0选项，0为出门读卡器1为进门读卡器2为出门按钮/紧急按钮
            switch (dev.DeviceType)
            {
                // Reader1IOState is appended only for device types 12, 101, 102 and 103. It has no
                // DoorN prefix, which is why PullCmd2Model handles it in its non-door branch.
                case AccCommon.FPTFMachine:
                case AccCommon.FPMachine101:
                case AccCommon.FVMachine102:
                case 103:

                    //增加选项
                    builder.AppendFormat("{0}={1},",
                                             "Reader1IOState",
                                             readerIOState);

                    break;
            }

            //如果是独立式门禁
            if (dev.DevSDKType == SDKType.StandaloneSDK)
            {
                // Standalone-SDK devices also get keys spelled like the model's fields
                // (door_sensor_status, sensor_delay, readerIOState, lock_delay) plus timeout,
                // error-count and group time-zone values. PullCmd2Model has a case for each of
                // them.
                builder.AppendFormat("Door{0}{1}={2},",
                     door_no,
                     "door_sensor_status",
                     door_sensor_status);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "sensor_delay",
                   sensor_delay);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "readerIOState",
                   readerIOState);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "lock_delay",
                   lock_delay);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "DoorSensorTimeout",
                   DoorSensorTimeout);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "ERRTimes",
                   ERRTimes);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "SRBOn",
                   SRBOn);

                // When lock_active_id is a key of dicId_Timeseg, that segment's three time-zone
                // ids overwrite GroupTZ1 to GroupTZ3 on this instance before they are written.
                // Otherwise the values already held are sent. A call therefore changes the object
                // as well as returning a string.
                if (dicId_Timeseg.ContainsKey(this.lock_active_id))
                {
                    var ts1 = dicId_Timeseg[this.lock_active_id];
                    GroupTZ1 = ts1.TimeZone1Id;
                    GroupTZ2 = ts1.TimeZone2Id;
                    GroupTZ3 = ts1.TimeZone3Id;

                }
                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "GroupTZ1",
                   GroupTZ1);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "GroupTZ2",
                   GroupTZ2);

                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "GroupTZ3",
                   GroupTZ3);

                // The NormalOpenTZ key carries long_open_id as stored, without the default-zone
                // mapping and without reading the NormalOpenTZ property.
                builder.AppendFormat("Door{0}{1}={2},",
                   door_no,
                   "NormalOpenTZ",
                   this.long_open_id);
            }

            //去掉最后一个逗号
            string content = builder.ToString();

            // At least the CloseAndLock entry is always present, so content ends with a comma
            // here. LastIndexOf finds that final comma and Remove cuts it off.
            if (content.EndsWith(","))
                content = content.Remove(content.LastIndexOf(","));

            return content;
        }



        /// <summary>
        /// 从获得 Cmd的字符串转为实际Model
        /// </summary>
        /// <param name="CmdString"></param>
        /// <returns></returns>
        public static bool PullCmd2Model(string CmdString, out AccDoor model)
        {
            // model is assigned before any check, so the caller gets a non-null AccDoor even when
            // false is returned.
            model = new AccDoor();

            int tnint;

            bool isBoolean = false;
            // Null or empty input returns false with the default-valued model.
            if (string.IsNullOrEmpty(CmdString))
                return isBoolean;


            // Splitting on comma, CR and LF accepts both a single comma-joined line and one entry
            // per line. Empty entries are dropped.
            string[] parameters = CmdString.Split(",\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (parameters.Length == 0)
                return isBoolean;

            for (int i = 0; i < parameters.Length; i++)
            {
                // Each entry is split on '='. Because empty parts are removed, a key with an empty
                // value leaves only one part.
                string[] strs = parameters[i].Split("=".ToCharArray(),
                                                   StringSplitOptions.RemoveEmptyEntries);
                // Entries with fewer than two parts are skipped without touching isBoolean.
                if (strs.Length >= 2)
                {
                    // The fifth character is taken as the door number: in "Door1Drivertime" it is
                    // '1'. Substring(4, 1) needs a key of at least five characters.
                    if (int.TryParse(strs[0].Substring(4, 1), out tnint))//获得门号，下同
                    {
                        // The first non-zero door number fixes the door. An entry for another
                        // door, such as Door2 after Door1, ends parsing with false. A door number
                        // of 0 is never locked in by this check.
                        if (model.door_no != 0 && model.door_no != tnint)
                        {
                            isBoolean = false;
                            break;
                        }
                        model.door_no = tnint;

                        // The text after the door digit, lower-cased, selects the field:
                        // "Door1Drivertime" gives "drivertime".
                        switch (strs[0].ToLower().Substring(5, strs[0].Length - 5))
                        {
                            case ("closeandlock"):
                                // Only the exact value "1" gives true. Any other value sets
                                // back_lock false but still counts as success.
                                model.back_lock = (strs[1] == "1");
                                isBoolean = true;
                                break;
                            case ("forcepassword"):
                                model.force_pwd = (strs[1]);
                                isBoolean = true;
                                break;
                            case ("supperpassword"):
                                model.supper_pwd = (strs[1]);
                                isBoolean = true;
                                break;
                            case ("detectortime"):
                                // Each numeric case sets isBoolean from TryParse. On failure the
                                // field keeps its value, and the check after the switch ends the
                                // loop with false.
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.sensor_delay = tnint;
                                break;
                            case ("drivertime"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.lock_delay = tnint;
                                break;
                            case ("intertime"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.card_intervaltime = tnint;
                                break;
                            case ("multicardintertime"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.DoorMultiCardInterTime = tnint;
                                break;
                            // KeepOpenTimeZone and LongOpenTZ both write long_open_id, so
                            // whichever appears later in the input wins.
                            case ("keepopentimezone"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.long_open_id = tnint;
                                break;
                            case ("sensortype"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.door_sensor_status = tnint;
                                break;
                            case ("validtz"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.lock_active_id = tnint;
                                break;
                            case ("longopentz"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.long_open_id = tnint;
                                break;
                            case ("verifytype"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.opendoor_type = tnint;
                                break;
                            case ("reader1iostate"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.readerIOState = tnint;
                                break;
                             // These standalone spellings write the same fields as sensortype,
                             // detectortime, reader1iostate and drivertime, so again the later
                             // entry wins.
                             case ("door_sensor_status"): // 门磁类型
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.door_sensor_status = tnint;
                                break;
                             case ("sensor_delay"): //门磁延时
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.sensor_delay = tnint;
                                break;
                             case ("readeriostate"): // 门选项
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.readerIOState = tnint;
                                break;
                             case ("lock_delay"): // 锁驱动延时
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.lock_delay = tnint;
                                break;
                            case ("doorsensortimeout"):// 门感超时
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.DoorSensorTimeout = tnint;
                                break;
                            case ("errtimes"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.ERRTimes = tnint;
                                break;
                            case ("srbon"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.SRBOn = tnint;
                                break;
                            case ("grouptz1"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.GroupTZ1 = tnint;
                                break;
                            case ("grouptz2"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.GroupTZ2 = tnint;
                                break;
                            case ("grouptz3"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.GroupTZ3 = tnint;
                                break;
                            // NormalOpenTZ is read into the NormalOpenTZ property, not into
                            // long_open_id.
                            case ("normalopentz"):
                                isBoolean = int.TryParse(strs[1], out tnint);
                                if (!isBoolean)
                                {
                                    break;
                                }
                                model.NormalOpenTZ = tnint;
                                break;
                            // An unknown key leaves isBoolean as the previous entry left it. After
                            // a success it is skipped, but as the first entry it ends the loop
                            // with false.
                            default:
                                break;
                        }
                    }//门号， 要么不读要么就是有门号
                    else
                    {
                        // "Reader1IOState" has 'e' at index 4, not a digit, so it arrives here.
                        // Any other key without a door digit makes the parse fail.
                        if (strs[0].ToLower() == "Reader1IOState".ToLower())
                        {
                            isBoolean = int.TryParse(strs[1], out tnint);
                            if (isBoolean) model.readerIOState = tnint;
                        }
                        else
                        {
                           isBoolean = false;
                        }
                    }
                    // The first failing entry ends parsing. Fields set by earlier entries stay on
                    // the returned model.
                    if (!isBoolean)
                        break;
                }
            }

            // Example: for "Door1CloseAndLock=1,Door1ForcePassWord=,Door1Drivertime=5", back_lock
            // becomes true, the empty password entry is skipped and lock_delay becomes 5, so true
            // is returned.
            return isBoolean;
        }
    }
}
