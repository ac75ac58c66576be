/*
 * Models one access-control time segment: audit fields, three start/end slot pairs for each
 * weekday and for each of three holiday types, and four numeric zone ids. It converts to and from
 * a tab-separated command string of key=value entries. ToPullCmdString packs each slot pair into
 * one integer through EncodeTimeZone, and adds the four zone-id keys only when the device's SDK
 * type is StandaloneSDK. PullCmd2Model splits such a string, matches keys without regard to case,
 * and unpacks each integer with DecodeBeginTime and DecodeEndTime into a fresh instance. The
 * packing keeps start hour*100+minute in the upper 16 bits and end hour*100+minute in the lower
 * 16, so a decoded slot carries only a time of day on a fixed calendar day.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// AccTimeseg : 门禁时间段。
    /// </summary>
    [Serializable]
    public class AccTimeseg
    {
        #region Constructors
        /// <summary>
        /// Does nothing itself. The field initializers fill every slot with the current local time,
        /// while the audit, name and memo fields stay null or zero.
        /// </summary>
        public AccTimeseg()
        {
        } 
        #endregion
        #region Private Fields

        /// <summary>
        /// Sent as the TimezoneId entry, except that ToPullCmdString sends 1 when this equals the
        /// default id it is given. PullCmd2Model fills it from the timezoneid key.
        /// </summary>
        private int _id;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status;
        private string _timeseg_name;
        private string _memo;
        /// <summary>
        /// Every slot field starts at the construction time. Start and end of each pair then share
        /// hour and minute, so EncodeTimeZone turns an untouched pair into 0. The same defaults
        /// survive in a model returned by PullCmd2Model for any key the parsed string lacks.
        /// </summary>
        private DateTime? _sunday_start1 = DateTime.Now;
        private DateTime? _sunday_end1 = DateTime.Now;
        private DateTime? _sunday_start2 = DateTime.Now;
        private DateTime? _sunday_end2 = DateTime.Now;
        private DateTime? _sunday_start3 = DateTime.Now;
        private DateTime? _sunday_end3 = DateTime.Now;
        private DateTime? _monday_start1 = DateTime.Now;
        private DateTime? _monday_end1 = DateTime.Now;
        private DateTime? _monday_start2 = DateTime.Now;
        private DateTime? _monday_end2 = DateTime.Now;
        private DateTime? _monday_start3 = DateTime.Now;
        private DateTime? _monday_end3 = DateTime.Now;
        private DateTime? _tuesday_start1 = DateTime.Now;
        private DateTime? _tuesday_end1 = DateTime.Now;
        private DateTime? _tuesday_start2 = DateTime.Now;
        private DateTime? _tuesday_end2 = DateTime.Now;
        private DateTime? _tuesday_start3 = DateTime.Now;
        private DateTime? _tuesday_end3 = DateTime.Now;
        private DateTime? _wednesday_start1 = DateTime.Now;
        private DateTime? _wednesday_end1 = DateTime.Now;
        private DateTime? _wednesday_start2 = DateTime.Now;
        private DateTime? _wednesday_end2 = DateTime.Now;
        private DateTime? _wednesday_start3 = DateTime.Now;
        private DateTime? _wednesday_end3 = DateTime.Now;
        private DateTime? _thursday_start1 = DateTime.Now;
        private DateTime? _thursday_end1 = DateTime.Now;
        private DateTime? _thursday_start2 = DateTime.Now;
        private DateTime? _thursday_end2 = DateTime.Now;
        private DateTime? _thursday_start3 = DateTime.Now;
        private DateTime? _thursday_end3 = DateTime.Now;
        private DateTime? _friday_start1 = DateTime.Now;
        private DateTime? _friday_end1 = DateTime.Now;
        private DateTime? _friday_start2 = DateTime.Now;
        private DateTime? _friday_end2 = DateTime.Now;
        private DateTime? _friday_start3 = DateTime.Now;
        private DateTime? _friday_end3 = DateTime.Now;
        private DateTime? _saturday_start1 = DateTime.Now;
        private DateTime? _saturday_end1 = DateTime.Now;
        private DateTime? _saturday_start2 = DateTime.Now;
        private DateTime? _saturday_end2 = DateTime.Now;
        private DateTime? _saturday_start3 = DateTime.Now;
        private DateTime? _saturday_end3 = DateTime.Now;
        /// <summary>
        /// Holiday slots follow the same start/end pattern as the weekdays and are sent as
        /// Hol1Time1 through Hol3Time3.
        /// </summary>
        private DateTime? _holidaytype1_start1 = DateTime.Now;
        private DateTime? _holidaytype1_end1 = DateTime.Now;
        private DateTime? _holidaytype1_start2 = DateTime.Now;
        private DateTime? _holidaytype1_end2 = DateTime.Now;
        private DateTime? _holidaytype1_start3 = DateTime.Now;
        private DateTime? _holidaytype1_end3 = DateTime.Now;
        private DateTime? _holidaytype2_start1 = DateTime.Now;
        private DateTime? _holidaytype2_end1 = DateTime.Now;
        private DateTime? _holidaytype2_start2 = DateTime.Now;
        private DateTime? _holidaytype2_end2 = DateTime.Now;
        private DateTime? _holidaytype2_start3 = DateTime.Now;
        private DateTime? _holidaytype2_end3 = DateTime.Now;
        private DateTime? _holidaytype3_start1 = DateTime.Now;
        private DateTime? _holidaytype3_end1 = DateTime.Now;
        private DateTime? _holidaytype3_start2 = DateTime.Now;
        private DateTime? _holidaytype3_end2 = DateTime.Now;
        private DateTime? _holidaytype3_start3 = DateTime.Now;
        private DateTime? _holidaytype3_end3 = DateTime.Now;
        #endregion
        #region Public Properties
        /// <summary>
        /// Plain pass-through properties, like the rest of this region. None of them validates or
        /// orders its start/end pair; the ordering rule is applied only when encoding.
        /// </summary>
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string change_operator
        {
            get { return _change_operator; }
            set { _change_operator = value; }
        }

        public DateTime? change_time
        {
            get { return _change_time; }
            set { _change_time = value; }
        }

        public string create_operator
        {
            get { return _create_operator; }
            set { _create_operator = value; }
        }

        public DateTime? create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        public string delete_operator
        {
            get { return _delete_operator; }
            set { _delete_operator = value; }
        }

        public DateTime? delete_time
        {
            get { return _delete_time; }
            set { _delete_time = value; }
        }

        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string timeseg_name
        {
            get { return _timeseg_name; }
            set { _timeseg_name = value; }
        }

        public string memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// Each startN/endN property pair forms one slot. Only the hour and minute of each value
        /// reach the command string, but the start-before-end test in EncodeTimeZone compares full
        /// date and time.
        /// </summary>
        public DateTime? sunday_start1
        {
            get { return _sunday_start1; }
            set { _sunday_start1 = value; }
        }

        public DateTime? sunday_end1
        {
            get { return _sunday_end1; }
            set { _sunday_end1 = value; }
        }

        public DateTime? sunday_start2
        {
            get { return _sunday_start2; }
            set { _sunday_start2 = value; }
        }

        public DateTime? sunday_end2
        {
            get { return _sunday_end2; }
            set { _sunday_end2 = value; }
        }

        public DateTime? sunday_start3
        {
            get { return _sunday_start3; }
            set { _sunday_start3 = value; }
        }

        public DateTime? sunday_end3
        {
            get { return _sunday_end3; }
            set { _sunday_end3 = value; }
        }

        public DateTime? monday_start1
        {
            get { return _monday_start1; }
            set { _monday_start1 = value; }
        }

        public DateTime? monday_end1
        {
            get { return _monday_end1; }
            set { _monday_end1 = value; }
        }

        public DateTime? monday_start2
        {
            get { return _monday_start2; }
            set { _monday_start2 = value; }
        }

        public DateTime? monday_end2
        {
            get { return _monday_end2; }
            set { _monday_end2 = value; }
        }

        public DateTime? monday_start3
        {
            get { return _monday_start3; }
            set { _monday_start3 = value; }
        }

        public DateTime? monday_end3
        {
            get { return _monday_end3; }
            set { _monday_end3 = value; }
        }

        public DateTime? tuesday_start1
        {
            get { return _tuesday_start1; }
            set { _tuesday_start1 = value; }
        }

        public DateTime? tuesday_end1
        {
            get { return _tuesday_end1; }
            set { _tuesday_end1 = value; }
        }

        public DateTime? tuesday_start2
        {
            get { return _tuesday_start2; }
            set { _tuesday_start2 = value; }
        }

        public DateTime? tuesday_end2
        {
            get { return _tuesday_end2; }
            set { _tuesday_end2 = value; }
        }

        public DateTime? tuesday_start3
        {
            get { return _tuesday_start3; }
            set { _tuesday_start3 = value; }
        }

        public DateTime? tuesday_end3
        {
            get { return _tuesday_end3; }
            set { _tuesday_end3 = value; }
        }

        public DateTime? wednesday_start1
        {
            get { return _wednesday_start1; }
            set { _wednesday_start1 = value; }
        }

        public DateTime? wednesday_end1
        {
            get { return _wednesday_end1; }
            set { _wednesday_end1 = value; }
        }

        public DateTime? wednesday_start2
        {
            get { return _wednesday_start2; }
            set { _wednesday_start2 = value; }
        }

        public DateTime? wednesday_end2
        {
            get { return _wednesday_end2; }
            set { _wednesday_end2 = value; }
        }

        public DateTime? wednesday_start3
        {
            get { return _wednesday_start3; }
            set { _wednesday_start3 = value; }
        }

        public DateTime? wednesday_end3
        {
            get { return _wednesday_end3; }
            set { _wednesday_end3 = value; }
        }

        public DateTime? thursday_start1
        {
            get { return _thursday_start1; }
            set { _thursday_start1 = value; }
        }

        public DateTime? thursday_end1
        {
            get { return _thursday_end1; }
            set { _thursday_end1 = value; }
        }

        public DateTime? thursday_start2
        {
            get { return _thursday_start2; }
            set { _thursday_start2 = value; }
        }

        public DateTime? thursday_end2
        {
            get { return _thursday_end2; }
            set { _thursday_end2 = value; }
        }

        public DateTime? thursday_start3
        {
            get { return _thursday_start3; }
            set { _thursday_start3 = value; }
        }

        public DateTime? thursday_end3
        {
            get { return _thursday_end3; }
            set { _thursday_end3 = value; }
        }

        public DateTime? friday_start1
        {
            get { return _friday_start1; }
            set { _friday_start1 = value; }
        }

        public DateTime? friday_end1
        {
            get { return _friday_end1; }
            set { _friday_end1 = value; }
        }

        public DateTime? friday_start2
        {
            get { return _friday_start2; }
            set { _friday_start2 = value; }
        }

        public DateTime? friday_end2
        {
            get { return _friday_end2; }
            set { _friday_end2 = value; }
        }

        public DateTime? friday_start3
        {
            get { return _friday_start3; }
            set { _friday_start3 = value; }
        }

        public DateTime? friday_end3
        {
            get { return _friday_end3; }
            set { _friday_end3 = value; }
        }

        public DateTime? saturday_start1
        {
            get { return _saturday_start1; }
            set { _saturday_start1 = value; }
        }

        public DateTime? saturday_end1
        {
            get { return _saturday_end1; }
            set { _saturday_end1 = value; }
        }

        public DateTime? saturday_start2
        {
            get { return _saturday_start2; }
            set { _saturday_start2 = value; }
        }

        public DateTime? saturday_end2
        {
            get { return _saturday_end2; }
            set { _saturday_end2 = value; }
        }

        public DateTime? saturday_start3
        {
            get { return _saturday_start3; }
            set { _saturday_start3 = value; }
        }

        public DateTime? saturday_end3
        {
            get { return _saturday_end3; }
            set { _saturday_end3 = value; }
        }

        public DateTime? holidaytype1_start1
        {
            get { return _holidaytype1_start1; }
            set { _holidaytype1_start1 = value; }
        }

        public DateTime? holidaytype1_end1
        {
            get { return _holidaytype1_end1; }
            set { _holidaytype1_end1 = value; }
        }

        public DateTime? holidaytype1_start2
        {
            get { return _holidaytype1_start2; }
            set { _holidaytype1_start2 = value; }
        }

        public DateTime? holidaytype1_end2
        {
            get { return _holidaytype1_end2; }
            set { _holidaytype1_end2 = value; }
        }

        public DateTime? holidaytype1_start3
        {
            get { return _holidaytype1_start3; }
            set { _holidaytype1_start3 = value; }
        }

        public DateTime? holidaytype1_end3
        {
            get { return _holidaytype1_end3; }
            set { _holidaytype1_end3 = value; }
        }

        public DateTime? holidaytype2_start1
        {
            get { return _holidaytype2_start1; }
            set { _holidaytype2_start1 = value; }
        }

        public DateTime? holidaytype2_end1
        {
            get { return _holidaytype2_end1; }
            set { _holidaytype2_end1 = value; }
        }

        public DateTime? holidaytype2_start2
        {
            get { return _holidaytype2_start2; }
            set { _holidaytype2_start2 = value; }
        }

        public DateTime? holidaytype2_end2
        {
            get { return _holidaytype2_end2; }
            set { _holidaytype2_end2 = value; }
        }

        public DateTime? holidaytype2_start3
        {
            get { return _holidaytype2_start3; }
            set { _holidaytype2_start3 = value; }
        }

        public DateTime? holidaytype2_end3
        {
            get { return _holidaytype2_end3; }
            set { _holidaytype2_end3 = value; }
        }

        public DateTime? holidaytype3_start1
        {
            get { return _holidaytype3_start1; }
            set { _holidaytype3_start1 = value; }
        }

        public DateTime? holidaytype3_end1
        {
            get { return _holidaytype3_end1; }
            set { _holidaytype3_end1 = value; }
        }

        public DateTime? holidaytype3_start2
        {
            get { return _holidaytype3_start2; }
            set { _holidaytype3_start2 = value; }
        }

        public DateTime? holidaytype3_end2
        {
            get { return _holidaytype3_end2; }
            set { _holidaytype3_end2 = value; }
        }

        public DateTime? holidaytype3_start3
        {
            get { return _holidaytype3_start3; }
            set { _holidaytype3_start3 = value; }
        } 

        public DateTime? holidaytype3_end3
        {
            get { return _holidaytype3_end3; }
            set { _holidaytype3_end3 = value; }
        }


        /// <summary>
        /// Auto-properties that go out as TimeZone1Id, TimeZone2Id, TimeZone3Id and
        /// TimeZoneHolidayId only for StandaloneSDK devices. They are read back by PullCmd2Model
        /// under the same keys, in lower case.
        /// </summary>
        public int TimeZone1Id { get; set; }
        public int TimeZone2Id { get; set; }
        public int TimeZone3Id { get; set; }
        public int TimeZoneHolidayId { get; set; }
        
        #endregion

        /// <summary>
        /// Shallow copy. Every field is a value type, a nullable value type or a string, so the
        /// copy shares no mutable state with the source.
        /// </summary>
        public AccTimeseg Copy()
        {
            return (AccTimeseg)this.MemberwiseClone();
        }

        /// <summary>
        /// 将一个 门禁时间段 类编码为下传所需指令字符串
        /// </summary>
        public string ToPullCmdString(Machines machine, int DefaultTimesegId)
        {
            // Converts the machine to a device model and hands off to the overload below, which
            // alone decides the layout.
            return ToPullCmdString(machine.ToDeviceModel(), DefaultTimesegId);
        }
        /// <summary>
        /// 将一个 门禁时间段 类编码为下传所需指令字符串
        /// </summary>
        public string ToPullCmdString(OBMEVAN.Data.Model.PullSDK.ObjDevice dev, int DefaultTimesegId)
        {
            // Builds 31 entries for every device: 21 weekday slots, 9 holiday slots and
            // TimezoneId. Four zone-id entries follow for StandaloneSDK, giving 35. Each entry
            // ends with a tab that the final trim turns into separators.
            System.Text.StringBuilder cmd = new System.Text.StringBuilder();

            // 一般指令串格式为： [参数字段名]=[参数值][TAB]
            // 参数字段及带时间段的 参数＝[起始时间][终止时间](24小时时间，精确到分钟)[TAB] 

            cmd.Append(string.Format("{0}={1}\t", "SunTime1",EncodeTimeZone(this.sunday_start1, this.sunday_end1)));        
            // Key order is fixed: Sunday through Saturday, then holiday types 1 to 3, with slots 1
            // to 3 inside each group. PullCmd2Model does not depend on this order, because it
            // dispatches by key.
            cmd.Append(string.Format("{0}={1}\t", "SunTime2", EncodeTimeZone(this.sunday_start2, this.sunday_end2)));
            cmd.Append(string.Format("{0}={1}\t", "SunTime3", EncodeTimeZone(this.sunday_start3, this.sunday_end3)));
            cmd.Append(string.Format("{0}={1}\t", "MonTime1", EncodeTimeZone(this.monday_start1, this.monday_end1)));
            cmd.Append(string.Format("{0}={1}\t", "MonTime2", EncodeTimeZone(this.monday_start2, this.monday_end2)));
            cmd.Append(string.Format("{0}={1}\t", "MonTime3", EncodeTimeZone(this.monday_start3, this.monday_end3)));
            cmd.Append(string.Format("{0}={1}\t", "TueTime1", EncodeTimeZone(this.tuesday_start1, this.tuesday_end1)));
            cmd.Append(string.Format("{0}={1}\t", "TueTime2", EncodeTimeZone(this.tuesday_start2, this.tuesday_end2)));
            cmd.Append(string.Format("{0}={1}\t", "TueTime3", EncodeTimeZone(this.tuesday_start3, this.tuesday_end3)));
            cmd.Append(string.Format("{0}={1}\t", "WedTime1", EncodeTimeZone(this.wednesday_start1, this.wednesday_end1)));
            cmd.Append(string.Format("{0}={1}\t", "WedTime2", EncodeTimeZone(this.wednesday_start2, this.wednesday_end2)));
            cmd.Append(string.Format("{0}={1}\t", "WedTime3", EncodeTimeZone(this.wednesday_start3, this.wednesday_end3)));
            cmd.Append(string.Format("{0}={1}\t", "ThuTime1", EncodeTimeZone(this.thursday_start1, this.thursday_end1)));
            cmd.Append(string.Format("{0}={1}\t", "ThuTime2", EncodeTimeZone(this.thursday_start2, this.thursday_end2)));
            cmd.Append(string.Format("{0}={1}\t", "ThuTime3", EncodeTimeZone(this.thursday_start3, this.thursday_end3)));
            cmd.Append(string.Format("{0}={1}\t", "FriTime1", EncodeTimeZone(this.friday_start1, this.friday_end1)));
            cmd.Append(string.Format("{0}={1}\t", "FriTime2", EncodeTimeZone(this.friday_start2, this.friday_end2)));
            cmd.Append(string.Format("{0}={1}\t", "FriTime3", EncodeTimeZone(this.friday_start3, this.friday_end3)));
            cmd.Append(string.Format("{0}={1}\t", "SatTime1", EncodeTimeZone(this.saturday_start1, this.saturday_end1)));
            cmd.Append(string.Format("{0}={1}\t", "SatTime2", EncodeTimeZone(this.saturday_start2, this.saturday_end2)));
            cmd.Append(string.Format("{0}={1}\t", "SatTime3", EncodeTimeZone(this.saturday_start3, this.saturday_end3)));
            cmd.Append(string.Format("{0}={1}\t", "Hol1Time1", EncodeTimeZone(this.holidaytype1_start1, this.holidaytype1_end1)));
            cmd.Append(string.Format("{0}={1}\t", "Hol1Time2", EncodeTimeZone(this.holidaytype1_start2, this.holidaytype1_end2)));
            cmd.Append(string.Format("{0}={1}\t", "Hol1Time3", EncodeTimeZone(this.holidaytype1_start3, this.holidaytype1_end3)));
            cmd.Append(string.Format("{0}={1}\t", "Hol2Time1", EncodeTimeZone(this.holidaytype2_start1, this.holidaytype2_end1)));
            cmd.Append(string.Format("{0}={1}\t", "Hol2Time2", EncodeTimeZone(this.holidaytype2_start2, this.holidaytype2_end2)));
            cmd.Append(string.Format("{0}={1}\t", "Hol2Time3", EncodeTimeZone(this.holidaytype2_start3, this.holidaytype2_end3)));
            cmd.Append(string.Format("{0}={1}\t", "Hol3Time1", EncodeTimeZone(this.holidaytype3_start1, this.holidaytype3_end1)));
            cmd.Append(string.Format("{0}={1}\t", "Hol3Time2", EncodeTimeZone(this.holidaytype3_start2, this.holidaytype3_end2)));
            cmd.Append(string.Format("{0}={1}\t", "Hol3Time3", EncodeTimeZone(this.holidaytype3_start3, this.holidaytype3_end3)));
            // Remaps the id. With DefaultTimesegId 5, an id of 5 is written as TimezoneId=1 and an
            // id of 7 as TimezoneId=7. An id of 1 is also written as 1, whatever the default is.
            cmd.Append(string.Format("{0}={1}\t", "TimezoneId", (DefaultTimesegId == this.id ? 1 : this.id)));

            // Only this SDK type receives the four zone-id entries. For other devices the
            // TimeZone*Id properties do not affect the string at all.
            if (dev.DevSDKType == SDKType.StandaloneSDK)
            {
                cmd.Append(string.Format("{0}={1}\t", "TimeZone1Id", this.TimeZone1Id));
                cmd.Append(string.Format("{0}={1}\t", "TimeZone2Id", this.TimeZone2Id));
                cmd.Append(string.Format("{0}={1}\t", "TimeZone3Id", this.TimeZone3Id));
                cmd.Append(string.Format("{0}={1}\t", "TimeZoneHolidayId", this.TimeZoneHolidayId));
            }

            // 去掉末尾多余的tab 符号
            if (cmd != null && cmd.Length > 0 && cmd[cmd.Length - 1] == '\t')
            {
                // Every append above ends in a tab, so this branch always runs and drops just the
                // last one. The result has tabs only between entries.
                cmd.Remove(cmd.Length - 1, 1);
            }

            // Returns a string like SunTime1=54396625<TAB>SunTime2=0...TimezoneId=7, with no
            // trailing separator.
            return cmd.ToString();
        }

        /// <summary>
        /// 将时间段编码为指定格式时间((起始时*100+起始分)*65536 + (终止时*100+终止分))
        /// </summary>
        private int EncodeTimeZone(DateTime? StartTime, DateTime? EndTime)
        {
            //如果EndTime小于或等于StartTime时，输出0
            if (!StartTime.HasValue || !EndTime.HasValue || EndTime <= StartTime
                || (StartTime.Value.Hour == EndTime.Value.Hour && StartTime.Value.Minute == EndTime.Value.Minute))
            {
                // Also covers a missing start or end, and any pair whose hour and minute match
                // even if seconds or dates differ. A zero is what the decoders turn back into
                // null.
                return 0;
            }

            // Packs the pair. With 08:30 to 17:45, 830<<16 is 54394880, plus 1745 gives 54396625.
            // The full-date test above lets a start of 23:00 on one day and an end of 01:00 the
            // next pass, encoding as (2300<<16)+100.
            return ((StartTime.Value.Hour * 100 + StartTime.Value.Minute) << 16)
                + (EndTime.Value.Hour * 100 + EndTime.Value.Minute);
        }


        /// <summary>
        /// 将下传指令字符串解析为一个 门禁时间段 类
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out AccTimeseg model)
        {
            // 初始化
            model = new AccTimeseg();

            // Shared by every case below as the TryParse target. Only the value from the current
            // line is used.
            int timeValue;
            // Starts false. An empty string, a string of only separators, or a first entry with an
            // unknown key therefore makes the method return false.
            bool retCode = false;

            // The out model is already a new instance here, so callers get a non-null object with
            // default slots even when false is returned.
            if (string.IsNullOrEmpty(CmdString))
            {
                return retCode;
            }

            // Splits on tab, carriage return and newline together, and drops empty pieces. Entries
            // may therefore be separated by any mix of these, and the trailing tab that
            // ToPullCmdString removes would be harmless anyway.
            string []lines = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // Reached when the string consisted only of separator characters.
            if (lines.Length == 0)
            {
                return retCode;
            }

            // Later entries overwrite earlier ones, so a duplicate key keeps its last successfully
            // parsed value.
            foreach (string strLine in lines)
            {
                // Empty pieces are removed, so "=5" or "SunTime1=" yields one part and is skipped.
                // With "a=b=c" only the first two parts are used and the rest is ignored.
                string[] clientData = strLine.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // A skipped line leaves retCode as it was, so it neither stops the loop nor
                // changes the result.
                if (clientData.Length < 2)
                {
                    continue;
                }

                // ToLower makes key matching case-insensitive. An unrecognised key assigns
                // nothing, and retCode keeps its value from the previous line.
                switch (clientData[0].ToLower())
                {
                    case "suntime1": //周日1时间段
                        // The assignment inside the condition makes each recognised key decide
                        // retCode. A non-numeric value sets it false, leaves the slot untouched,
                        // and then stops the loop below.
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        // Splits one packed value into both ends of the slot. Either end becomes
                        // null if its 16-bit half is zero, so an encoded 0 yields a pair of nulls.
                        model.sunday_start1 = DecodeBeginTime(timeValue);
                        model.sunday_end1 = DecodeEndTime(timeValue);
                        break;
                    case "suntime2": //周日2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.sunday_start2 = DecodeBeginTime(timeValue);
                        model.sunday_end2 = DecodeEndTime(timeValue);
                        break;
                    case "suntime3": //周日3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.sunday_start3 = DecodeBeginTime(timeValue);
                        model.sunday_end3 = DecodeEndTime(timeValue);
                        break;
                    case "montime1": //周一1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.monday_start1 = DecodeBeginTime(timeValue);
                        model.monday_end1 = DecodeEndTime(timeValue);
                        break;
                    case "montime2": //周一2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.monday_start2 = DecodeBeginTime(timeValue);
                        model.monday_end2 = DecodeEndTime(timeValue);
                        break;
                    case "montime3": //周一3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.monday_start3 = DecodeBeginTime(timeValue);
                        model.monday_end3 = DecodeEndTime(timeValue);
                        break;
                    case "tuetime1": //周二1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.tuesday_start1 = DecodeBeginTime(timeValue);
                        model.tuesday_end1 = DecodeEndTime(timeValue);
                        break;
                    case "tuetime2": //周二2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.tuesday_start2 = DecodeBeginTime(timeValue);
                        model.tuesday_end2 = DecodeEndTime(timeValue);
                        break;
                    case "tuetime3": //周二3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.tuesday_start3 = DecodeBeginTime(timeValue);
                        model.tuesday_end3 = DecodeEndTime(timeValue);
                        break;
                    case "wedtime1": //周三1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.wednesday_start1 = DecodeBeginTime(timeValue);
                        model.wednesday_end1 = DecodeEndTime(timeValue);
                        break;
                    case "wedtime2": //周三2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.wednesday_start2 = DecodeBeginTime(timeValue);
                        model.wednesday_end2 = DecodeEndTime(timeValue);
                        break;
                    case "wedtime3": //周三3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.wednesday_start3 = DecodeBeginTime(timeValue);
                        model.wednesday_end3 = DecodeEndTime(timeValue);
                        break;
                    case "thutime1": //周四1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.thursday_start1 = DecodeBeginTime(timeValue);
                        model.thursday_end1 = DecodeEndTime(timeValue);
                        break;
                    case "thutime2": //周四2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.thursday_start2 = DecodeBeginTime(timeValue);
                        model.thursday_end2 = DecodeEndTime(timeValue);
                        break;
                    case "thutime3": //周四3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.thursday_start3 = DecodeBeginTime(timeValue);
                        model.thursday_end3 = DecodeEndTime(timeValue);
                        break;
                    case "fritime1": //周五1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.friday_start1 = DecodeBeginTime(timeValue);
                        model.friday_end1 = DecodeEndTime(timeValue);
                        break;
                    case "fritime2": //周五2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.friday_start2 = DecodeBeginTime(timeValue);
                        model.friday_end2 = DecodeEndTime(timeValue);
                        break;
                    case "fritime3": //周五3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.friday_start3 = DecodeBeginTime(timeValue);
                        model.friday_end3 = DecodeEndTime(timeValue);
                        break;
                    case "sattime1": //周六1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.saturday_start1 = DecodeBeginTime(timeValue);
                        model.saturday_end1 = DecodeEndTime(timeValue);
                        break;
                    case "sattime2": //周六2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.saturday_start2 = DecodeBeginTime(timeValue);
                        model.saturday_end2 = DecodeEndTime(timeValue);
                        break;
                    case "sattime3": //周六3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.saturday_start3 = DecodeBeginTime(timeValue);
                        model.saturday_end3 = DecodeEndTime(timeValue);
                        break;
                    case "hol1time1": //假日类型1的1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype1_start1 = DecodeBeginTime(timeValue);
                        model.holidaytype1_end1 = DecodeEndTime(timeValue);
                        break;
                    case "hol1time2": //假日类型1的2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype1_start2 = DecodeBeginTime(timeValue);
                        model.holidaytype1_end2 = DecodeEndTime(timeValue);
                        break;
                    case "hol1time3": //假日类型1的3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype1_start3 = DecodeBeginTime(timeValue);
                        model.holidaytype1_end3 = DecodeEndTime(timeValue);
                        break;
                    case "hol2time1": //假日类型2的1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype2_start1 = DecodeBeginTime(timeValue);
                        model.holidaytype2_end1 = DecodeEndTime(timeValue);
                        break;
                    case "hol2time2": //假日类型2的2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype2_start2 = DecodeBeginTime(timeValue);
                        model.holidaytype2_end2 = DecodeEndTime(timeValue);
                        break;
                    case "hol2time3": //假日类型2的3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype2_start3 = DecodeBeginTime(timeValue);
                        model.holidaytype2_end3 = DecodeEndTime(timeValue);
                        break;
                    case "hol3time1": //假日类型3的1时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype3_start1 = DecodeBeginTime(timeValue);
                        model.holidaytype3_end1 = DecodeEndTime(timeValue);
                        break;
                    case "hol3time2": //假日类型3的2时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype3_start2 = DecodeBeginTime(timeValue);
                        model.holidaytype3_end2 = DecodeEndTime(timeValue);
                        break;
                    case "hol3time3": //假日类型3的3时间段
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.holidaytype3_start3 = DecodeBeginTime(timeValue);
                        model.holidaytype3_end3 = DecodeEndTime(timeValue);
                        break;
                    // TimezoneId goes straight into id with no reverse of the default-id remap. A
                    // segment written as 1 because it matched the default comes back with id 1.
                    case "timezoneid": //时间段号码
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.id = timeValue;
                        break;
                    case "timezone1id": //时间段1号码
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        // The zone-id keys are accepted from any string, even though
                        // ToPullCmdString writes them only for StandaloneSDK devices.
                        model.TimeZone1Id = timeValue;
                        break;
                    case "timezone2id": //时间段2号码
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.TimeZone2Id = timeValue;
                        break;
                    case "timezone3id": //时间段3号码
                        if (!(retCode = int.TryParse(clientData[1], out timeValue)))
                        {
                            break;
                        }
                        model.TimeZone3Id = timeValue;
                        break;
                    case "timezoneholidayid": //假日时间段号码
                        // Same logic as the other cases, written as a separate parse and test: a
                        // failed parse sets retCode false and leaves the property unchanged.
                        retCode = int.TryParse(clientData[1], out timeValue);
                        if (retCode)
                        {
                            model.TimeZoneHolidayId = timeValue;
                        }
                        break;
                }

                // Stops at the first line whose outcome left retCode false. Entries after a bad
                // value, or after an unknown key seen before any successful parse, are never read.
                if (!retCode)
                {
                    break;
                }
            }


            // True only if the last line that set retCode parsed. The model may be partly filled
            // whether true or false is returned.
            return retCode;
        }

        /// <summary>
        /// Reads the upper 16 bits as hour*100+minute. For 54396625, shifting right by 16 gives
        /// 830, which becomes 08:30.
        /// </summary>
        private static DateTime? DecodeBeginTime(int TimeCode)
        {
            DateTime? ret;

            // The masked half is cast to short. Values up to 2359 fit, and zero is treated as an
            // empty end of the slot.
            short hm = (short)((TimeCode >> 16) & 0xFFFF);
            if (hm == 0)
            {
                ret = null;
            }
            else
            {
                // The date is fixed, so only hour and minute carry meaning. If hm/100 is over 23
                // or hm%100 over 59, the DateTime constructor throws, and PullCmd2Model does not
                // catch it.
                ret = new DateTime(2000, 1, 1, hm / 100, hm % 100, 0);
            }
            return ret;
        }


        /// <summary>
        /// Mirror of DecodeBeginTime for the lower 16 bits. For 54396625, the low half is 1745,
        /// which becomes 17:45.
        /// </summary>
        private static DateTime? DecodeEndTime(int TimeCode)
        {
            DateTime? ret;
            // Masking alone isolates the end half, with no shift needed. A zero low half gives
            // null, just like the start decoder.
            short hm = (short)(TimeCode & 0xFFFF);
            if (hm == 0)
            {
                ret = null;
            }
            else
            {
                // Same fixed date and the same range rule as the start decoder. An out-of-range
                // hour or minute throws from the DateTime constructor.
                ret = new DateTime(2000, 1, 1, hm / 100, hm % 100, 0);
            }
            return ret;
        }
    }
}
