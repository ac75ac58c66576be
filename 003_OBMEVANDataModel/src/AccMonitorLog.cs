/*
 * Holds one access monitor log entry: event time, pin, card number, source device, verification
 * and state codes, event type and event point, mask flag and temperature. It offers a shallow Copy
 * and a ToString that prints the time, pin, card number and device name on one line.
 */
using System;

namespace OBMEVAN.Data.Model
{
    ///<summary>
    ///AccMonitorLog 门禁监控记录
    ///</summary>
    [System.Serializable]
    public class AccMonitorLog
    {
        #region Model
        private int _id;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status;
        private int _log_tag;
        private DateTime? _time;
        private string _pin;
        private string _card_no;
        private int _device_id;
        private string _device_sn;
        private string _device_name;
        /// <summary>
        /// Defaults to 200 on a new instance, so an entry that never sets verified reports 200
        /// rather than 0.
        /// </summary>
        private int _verified = 200;
        private int _state;
        private int _event_type;
        private int _event_point_type;
        private int _event_point_id;
        private string _event_point_name;
        /// <summary>
        /// Starts as an empty string, not null, so callers can append or compare without a null
        /// check unless they assign null themselves.
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// No initializer, so this stays null until a caller assigns it.
        /// </summary>
        public string event_point_name
        {
            set { _event_point_name = value; }
            get { return _event_point_name; }
        }

        public string description
        {
            set { _description = value; }
            get { return _description; }
        }

        public int event_point_type
        {
            set { _event_point_type = value; }
            get { return _event_point_type; }
        }
        public int event_point_id
        {
            set { _event_point_id = value; }
            get { return _event_point_id; }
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
        public int log_tag
        {
            set { _log_tag = value; }
            get { return _log_tag; }
        }
        /// <summary>
        /// Nullable; ToString prints an empty Time value when it is null.
        /// </summary>
        public DateTime? time
        {
            set { _time = value; }
            get { return _time; }
        }
        public string pin
        {
            set { _pin = value; }
            get { return _pin; }
        }
        public string card_no
        {
            set { _card_no = value; }
            get { return _card_no; }
        }
        public int device_id
        {
            set { _device_id = value; }
            get { return _device_id; }
        }
        public string device_sn
        {
            set { _device_sn = value; }
            get { return _device_sn; }
        }
        public string device_name
        {
            set { _device_name = value; }
            get { return _device_name; }
        }
        public int verified
        {
            set { _verified = value; }
            get { return _verified; }
        }
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }
        public int event_type
        {
            set { _event_type = value; }
            get { return _event_type; }
        }

        /// <summary>
        /// 是否戴口罩
        /// </summary>
        public int IsMask { get; set; }

        /// <summary>
        /// 温度
        /// </summary>
        public string Temperature { get; set; }

        /// <summary>
        /// Every field is a string, int or nullable DateTime, and the two auto-properties are an
        /// int and a string, so the copy can be reassigned without changing the original.
        /// </summary>
        public AccMonitorLog Copy()
        {
            return (AccMonitorLog)this.MemberwiseClone();
        }

        /// <summary>
        /// The time is formatted with the 24-hour pattern yyyy-MM-dd HH:mm:ss, and device_name is
        /// printed under the label Alias. With pin "1", card_no "123" and device_name "Door1", the
        /// line reads "Time=&lt;time&gt;,Pin=1,CardNo=123,Alias=Door1". string.Format writes null
        /// pin, card_no or device_name as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Time={0},Pin={1},CardNo={2},Alias={3}",
                this.time == null ? "" : this.time.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                this.pin, this.card_no, this.device_name);
        }

        #endregion Model

    }
}
