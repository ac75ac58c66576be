/*
 * Holds one holiday record (name, type, date range, yearly-loop flag and audit fields) and
 * converts it to and from the tab-separated key=value parameter strings used for devices. Both
 * ToPullCmdString overloads end in the ObjDevice one, which picks its output by SDK type. For
 * StandaloneSDK it writes a single record carrying StartDate/EndDate plus HolidayNo and HolidayTZ.
 * For any other type it writes one CRLF-separated Holiday line per calendar day in the range.
 * PullCmd2Model reads either shape back into a fresh model, rebuilding start_date and end_date as
 * the earliest and latest Holiday day it sees.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;


namespace OBMEVAN.Data.Model
{
    ///<summary>
    ///AccHolidays 假日表
    ///</summary>
    [System.Serializable]
    public class AccHolidays
    {
        #region Model
        private string _id;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status;
        private string _holiday_name;
        /// <summary>
        /// Defaults to 1 on a new instance, so PullCmd2Model keeps 1 when the input has no
        /// HolidayType key.
        /// </summary>
        private int _holiday_type=1;
        private DateTime? _start_date;
        private DateTime? _end_date;
        /// <summary>
        /// Defaults to 2 on a new instance; it is written as Loop in both output formats and kept
        /// by PullCmd2Model when no Loop key is present.
        /// </summary>
        private int _loop_by_year=2;
        private string _memo;

        public string id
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
        public string holiday_name
        {
            set { _holiday_name = value; }
            get { return _holiday_name; }
        }
        public int holiday_type
        {
            set { _holiday_type = value; }
            get { return _holiday_type; }
        }
        public DateTime? start_date
        {
            set { _start_date = value; }
            get { return _start_date; }
        }
        public DateTime? end_date
        {
            set { _end_date = value; }
            get { return _end_date; }
        }
        public int loop_by_year
        {
            set { _loop_by_year = value; }
            get { return _loop_by_year; }
        }

        /// <summary>
        /// MemberwiseClone copies every field value. All fields here are strings, ints or nullable
        /// DateTimes, so later assignments on the copy do not change the original.
        /// </summary>
        public AccHolidays Copy()
        {
            return (AccHolidays)this.MemberwiseClone();
        }

        /// <summary>
        /// 备注：最多50个字符
        /// </summary>
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }

        /// <summary>
        /// 节假日编号
        /// </summary>
        public int HolidayNo
        {
            get;
            set;
        }
        /// <summary>
        /// 节假日暂时无效
        /// </summary>
        public int HolidayTZ
        {
            get;
            set;
        }

        #region pullsdk相关

        /// <param name="machine">设备</param>
        /// <returns>要下发的参数字符串</returns>
        public string ToPullCmdString(Machines machine)
        {
            // Converts the machine with ToDeviceModel, then uses the ObjDevice overload, so both
            // overloads produce the same text for the same device.
            return ToPullCmdString(machine.ToDeviceModel());
        }

        /// <param name="dev">设备</param>
        /// <returns>要下发的参数字符串</returns>
        public string ToPullCmdString(ObjDevice dev)
        {          
            StringBuilder strCmd = new StringBuilder();
            // The standalone branch writes one flat record in which every pair, including the
            // last, is followed by a tab; the trailing tab is trimmed further down.
            if (dev.DevSDKType == SDKType.StandaloneSDK)
            {
                //单机 

                if (start_date == null || end_date == null)
                {
                    strCmd.Append(string.Format("{0}={1}\t", "StartDate", ""));
                    strCmd.Append(string.Format("{0}={1}\t", "EndDate", ""));
                }
                else
                {
                    // Dates use yyyy-MM-dd here, while the per-day branch below uses yyyyMMdd.
                    strCmd.Append(string.Format("{0}={1}\t", "StartDate", start_date.Value.ToString("yyyy-MM-dd")));
                    strCmd.Append(string.Format("{0}={1}\t", "EndDate", end_date.Value.ToString("yyyy-MM-dd")));
                }

                strCmd.Append(string.Format("{0}={1}\t", "HolidayType", holiday_type));
                strCmd.Append(string.Format("{0}={1}\t", "Loop", loop_by_year));
                strCmd.Append(string.Format("{0}={1}\t", "HolidayNo", HolidayNo));
                strCmd.Append(string.Format("{0}={1}\t", "HolidayTZ", HolidayTZ));
            }
            else
            {
                // Without both dates there is no range to list, so the per-day format returns an
                // empty string and writes no Holiday lines.
                if (start_date == null || end_date == null)
                {
                    return "";
                }

                //普通设备                
                int dayCnt = (end_date.Value - start_date.Value).Days + 1;

                for (int i = 0; i < dayCnt; i++)
                {
                    // Each day becomes its own line "Holiday=yyyyMMdd\tHolidayType=n\tLoop=n",
                    // with no tab after Loop. A line starts with CRLF rather than ending with one,
                    // so only a leading CRLF needs trimming afterwards.
                    strCmd.Append(string.Format("\r\n{0}={1}\t", "Holiday", start_date.Value.AddDays(i).ToString("yyyyMMdd")));
                    strCmd.Append(string.Format("{0}={1}\t", "HolidayType", holiday_type));
                    strCmd.Append(string.Format("{0}={1}", "Loop", loop_by_year));
                }
            }

            // Trims the single tab the standalone branch leaves after HolidayTZ. The per-day
            // branch ends with the Loop value, so nothing is removed there.
            if ((strCmd != null)
                && (strCmd.Length > 0)
                && (strCmd[strCmd.Length - 1] == '\t'))
            {
                strCmd.Remove(strCmd.Length - 1, 1);
            }

            
            // Removes the CRLF in front of the first Holiday line. For a three-day range the
            // result is three lines joined by CRLF, with nothing before the first one.
            if ((strCmd != null)
                && (strCmd.Length > 0)
                && (strCmd.ToString().StartsWith("\r\n")))
            {
                strCmd.Remove(0, 2);
            }

            return strCmd.ToString();
        }

        /// <summary>
        /// 最终的model
        /// </summary>
        /// <param name="CmdString">数据源</param>
        /// <param name="model">最终model</param>
        /// <returns>是否成功</returns>
        public static bool PullCmd2Model(string CmdString, out AccHolidays model)
        {
            // The out parameter is set before any check, so callers always receive a non-null
            // model, holding defaults where parsing failed or stopped early.
            model = new AccHolidays();

            bool flag = false;

            if (string.IsNullOrEmpty(CmdString))
            {
                return flag;
            }

            // Splitting on tab, CR and LF with empty entries removed flattens both output formats
            // into one list of key=value tokens. A multi-day Holiday listing becomes a run of
            // Holiday, HolidayType and Loop tokens.
            string[] strArr = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strArr.Length == 0)
            {
                return flag;
            }

            foreach (string s in strArr)
            {
                // Empty pieces are dropped, so a token like "StartDate=" yields one element and is
                // skipped without touching flag. A value that itself contains '=' keeps only the
                // text before that '='.
                string[] arr = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // 单机
                if (arr.Length >= 2)
                {
                    switch (arr[0].ToLower())
                    {
                        case "holiday":
                            // A Holiday value must be exactly 8 characters (yyyyMMdd). Inserting
                            // at index 4 gives yyyy-MMdd, and inserting at Length - 2 (index 7)
                            // gives yyyy-MM-dd, which TryParse then reads.
                            flag = arr[1].Length == 8;
                            if (!flag)
                            {
                                break;
                            }

                            arr[1] = arr[1].Insert(4, "-");
                            arr[1] = arr[1].Insert(arr[1].Length - 2, "-");
                            DateTime tmpDtHoliday;
                            flag = DateTime.TryParse(arr[1], out tmpDtHoliday);
                            if (!flag)
                            {
                                break;
                            }

                            // The first Holiday token sets whichever of start_date and end_date is
                            // still null, so a single day gives a one-day range.
                            if (null == model.start_date || null == model.end_date)
                            {
                                model.start_date = null == model.start_date ? tmpDtHoliday : model.start_date;
                                model.end_date = null == model.end_date ? tmpDtHoliday : model.end_date;
                            }
                            else
                            {
                                // Later Holiday days only widen the range. For days read in the
                                // order 3, 1, 5 of one month, the range goes 3–3, then 1–3, then
                                // 1–5.
                                if (model.start_date > tmpDtHoliday)
                                {
                                    model.start_date = tmpDtHoliday;
                                }
                                else if (model.end_date < tmpDtHoliday)
                                {
                                    model.end_date = tmpDtHoliday;
                                }
                            }
                            break;
                        case "startdate":
                            DateTime tmpDt;
                            flag = DateTime.TryParse(arr[1], out tmpDt);
                            if (!flag)
                            {
                                break;
                            }
                            model.start_date = tmpDt;
                            break;
                        case "enddate":
                            DateTime tmpDt2;
                            flag = DateTime.TryParse(arr[1], out tmpDt2);
                            if (!flag)
                            {
                                break;
                            }
                            model.end_date = tmpDt2;
                            break;
                        case "holidaytype":
                            int tmpInt;
                            flag = int.TryParse(arr[1], out tmpInt);
                            if (!flag)
                            {
                                break;
                            }
                            model.holiday_type = tmpInt;
                            break;

                        case "loop":
                            int tmpInt2;
                            flag = int.TryParse(arr[1], out tmpInt2);
                            if (!flag)
                            {
                                break;
                            }
                            model.loop_by_year = tmpInt2;
                            break;

                        case "holidayno":
                            int tmpInt3;
                            flag = int.TryParse(arr[1], out tmpInt3);
                            if (!flag)
                            {
                                break;
                            }
                            model.HolidayNo = tmpInt3;
                            break;

                        case "holidaytz":
                            int tmpInt4;
                            flag = int.TryParse(arr[1], out tmpInt4);
                            if (flag)
                            {
                                model.HolidayTZ = tmpInt4;
                            }
                            break;
                    }

                    // After the first recognised key that fails to parse, reading stops and false
                    // is returned. A key that matches no case leaves flag as it was; because flag
                    // starts false, such a token in first position also stops the loop.
                    if (!flag)
                    {
                        break;
                    }
                }
            }

            // The result is the outcome of the last key that set flag. Input whose tokens all lack
            // a non-empty value returns false, with a default model.
            return flag;
        }   
   
        #endregion
        
        #endregion Model

    }
}
