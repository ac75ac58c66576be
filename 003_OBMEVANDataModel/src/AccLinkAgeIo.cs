/*
 * Holds one linkage rule: a trigger event, an input address, an output type and address, and a
 * delay, plus audit and video-related fields. Both ToPullCmdString overloads end in the ObjDevice
 * one. It writes Index, EventType, InAddr, OutType, OutAddr, OutTime and an empty Reserved as
 * tab-separated pairs, prefixed with InDevID and OutDevID when DeviceType is 15. PullCmd2Model
 * reads those keys back into a fresh model and stops at the first value that fails to parse.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.Model
{
    ///<summary>
    ///AccLinkAgeIo 常开常闭设置
    ///</summary>
    [System.Serializable]
    public class AccLinkAgeIo
    {
        #region Model
        private int _id;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        /// <summary>
        /// Stored as a string here, while change_time and create_time are nullable DateTimes.
        /// </summary>
        private string _delete_time;
        private int _status;
        private string _linkage_name;
        private int _device_id;
        private int _trigger_opt;
        private int _in_address_hide;
        private int _in_address;
        private int _out_type_hide;
        private int _out_address_hide;
        private int _out_address;
        private int _action_type;
        private int _video_linkageio_id;
        private int _lchannel_num;
        /// <summary>
        /// Defaults to 20; it is written as OutTime, and PullCmd2Model keeps 20 when no OutTime key
        /// is present.
        /// </summary>
        private int _delay_time = 20;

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
        public string delete_time
        {
            set { _delete_time = value; }
            get { return _delete_time; }
        }
        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
        public string linkage_name
        {
            set { _linkage_name = value; }
            get { return _linkage_name; }
        }
        public int device_id
        {
            set { _device_id = value; }
            get { return _device_id; }
        }
        public int trigger_opt
        {
            set { _trigger_opt = value; }
            get { return _trigger_opt; }
        }
        public int in_address_hide
        {
            set { _in_address_hide = value; }
            get { return _in_address_hide; }
        }
        public int in_address
        {
            set { _in_address = value; }
            get { return _in_address; }
        }
        public int out_type_hide
        {
            set { _out_type_hide = value; }
            get { return _out_type_hide; }
        }
        public int out_address_hide
        {
            set { _out_address_hide = value; }
            get { return _out_address_hide; }
        }
        public int out_address
        {
            set { _out_address = value; }
            get { return _out_address; }
        }
        public int action_type
        {
            set { _action_type = value; }
            get { return _action_type; }
        }
        public int delay_time
        {
            set { _delay_time = value; }
            get { return _delay_time; }
        }
        public int video_linkageio_id
        {
            set { _video_linkageio_id = value; }
            get { return _video_linkageio_id; }
        }
        public int lchannel_num
        {
            set { _lchannel_num = value; }
            get { return _lchannel_num; }
        }

        /// <summary>
        /// All fields are strings or ints, so the MemberwiseClone copy is independent once either
        /// object is reassigned.
        /// </summary>
        public AccLinkAgeIo Copy()
        {
            return (AccLinkAgeIo)this.MemberwiseClone();
        }
        #endregion Model

        #region pullsdk相关

        /// <param name="machine">设备</param>
        /// <returns>要下发的参数字符串</returns>
        public string ToPullCmdString(Machines machine)
        {
            // Converts the machine with ToDeviceModel and uses the ObjDevice overload, so both
            // overloads produce the same text for the same device.
            return ToPullCmdString(machine.ToDeviceModel());
        }

        /// <param name="dev">设备</param>
        /// <returns>要下发的参数字符串</returns>
        public string ToPullCmdString(ObjDevice dev)
        {
            StringBuilder strCmd = new StringBuilder();
            // For DeviceType 15 only, the record starts with InDevID=1 and OutDevID=1; for every
            // other device type they are left out.
            if (dev.DeviceType == 15)
            {
                strCmd.Append(string.Format("{0}={1}\t", "InDevID", 1));
                strCmd.Append(string.Format("{0}={1}\t", "OutDevID", 1));
            }
            // The fields are written in a fixed order. The record's id goes out as Index, and
            // out_type_hide goes out as OutType; in_address_hide and out_address_hide are not
            // written.
            strCmd.Append(string.Format("{0}={1}\t", "Index", id));
            strCmd.Append(string.Format("{0}={1}\t", "EventType", trigger_opt));
            strCmd.Append(string.Format("{0}={1}\t", "InAddr", in_address));
            strCmd.Append(string.Format("{0}={1}\t", "OutType", out_type_hide));
            strCmd.Append(string.Format("{0}={1}\t", "OutAddr", out_address));
            strCmd.Append(string.Format("{0}={1}\t", "OutTime", delay_time));
            // Reserved is always last with an empty value. With id 3, trigger_opt 0, in_address 1,
            // out_type_hide 0, out_address 2 and delay_time 20, the result is
            // "Index=3\tEventType=0\tInAddr=1\tOutType=0\tOutAddr=2\tOutTime=20\tReserved=".
            strCmd.Append(string.Format("{0}={1}\t", "Reserved", ""));

            // Removes the one tab left after "Reserved=", so the string ends with "Reserved=".
            if ((strCmd != null)
                && (strCmd.Length > 0)
                && (strCmd[strCmd.Length - 1] == '\t'))
            {
                strCmd.Remove(strCmd.Length - 1, 1);
            }

            return strCmd.ToString();
        }

        /// <summary>
        /// 最终的model
        /// </summary>
        /// <param name="CmdString">数据源</param>
        /// <param name="model">最终model</param>
        /// <returns>是否成功</returns>
        public static bool PullCmd2Model(string CmdString, out AccLinkAgeIo model)
        {
            // The model is created before any check, so callers always get a non-null object
            // carrying defaults, including delay_time 20, for keys that are absent.
            model = new AccLinkAgeIo();
            bool flag = false;

            if (string.IsNullOrEmpty(CmdString))
            {
                return flag;
            }

            // Tab, CR and LF all split tokens, with empty pieces dropped.
            string[] strArr = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strArr.Length == 0)
            {
                return flag;
            }

            foreach (string s in strArr)
            {
                // "Reserved=" splits into a single piece and is skipped. InDevID and OutDevID
                // match no case below, so they leave flag unchanged; because flag starts false, a
                // record that begins with them stops at its first token with false.
                string[] arr = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // 单机
                if (arr.Length >= 2)
                {
                    // Keys are matched without regard to case, and each maps back to the same
                    // field ToPullCmdString wrote it from.
                    switch (arr[0].ToLower())
                    {
                        case "index":
                            int tmp;
                            flag = int.TryParse(arr[1], out tmp);
                            if (!flag)
                            {
                                break;
                            }
                            // Index fills id, so a parsed model carries the device-side index as
                            // its id.
                            model.id = tmp;
                            break;

                        case "eventtype":
                            int tmp1;
                            flag = int.TryParse(arr[1], out tmp1);
                            if (!flag)
                            {
                                break;
                            }
                            model.trigger_opt = tmp1;
                            break;

                        case "inaddr":
                            int tmp2;
                            flag = int.TryParse(arr[1], out tmp2);
                            if (!flag)
                            {
                                break;
                            }
                            model.in_address = tmp2;
                            break;

                        case "outtype":
                            int tmp3;
                            flag = int.TryParse(arr[1], out tmp3);
                            if (!flag)
                            {
                                break;
                            }
                            // OutType is stored into out_type_hide, matching what ToPullCmdString
                            // sends.
                            model.out_type_hide = tmp3;
                            break;

                        case "outaddr":
                            int tmp4;
                            flag = int.TryParse(arr[1], out tmp4);
                            if (!flag)
                            {
                                break;
                            }
                            model.out_address = tmp4;
                            break;

                        // OutTime carries delay_time, as ToPullCmdString writes it.
                        case "outtime":
                            int tmp5;
                            flag = int.TryParse(arr[1], out tmp5);
                            if (flag)
                            {
                                model.delay_time = tmp5;
                            }
                            break;
                    }

                    // The first recognised key whose value is not an integer ends parsing, leaving
                    // later fields at their defaults.
                    if (!flag)
                    {
                        break;
                    }
                }
            }           

            // True only if the last key that set flag parsed successfully; empty input or input
            // with no usable tokens returns false.
            return flag;
        }   

        #endregion
    }
}
