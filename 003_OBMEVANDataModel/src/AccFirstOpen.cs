/*
 * Row model linking a door to a time segment, with audit columns for who created, changed or
 * deleted the row and when, and a Copy method for duplicating it.
 */
using System;

namespace OBMEVAN.Data.Model
{
	/// <summary>
	/// 接口表
	/// </summary>
	[Serializable]
    public class AccFirstOpen
    {
        private int _id;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status;
        private int _timeseg_id;
        /// <summary>
        /// door_id starts at 1 while every other field starts at its type default. A new instance
        /// therefore refers to door 1 and time segment 0 until they are set.
        /// </summary>
        private int _door_id=1;

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public AccFirstOpen()
		{
		}

        #region Model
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
        public int door_id
        {
            set { _door_id = value; }
            get { return _door_id; }
        }
        public int timeseg_id
        {
            set { _timeseg_id = value; }
            get { return _timeseg_id; }
        }
        #endregion Model

        /// <summary>
        /// 获取对象的复制
        /// </summary>
        public AccFirstOpen Copy()
		{
			// MemberwiseClone makes a shallow copy. Every field is a value type or an immutable
			// string, so editing the clone leaves the original unchanged.
			return (AccFirstOpen)this.MemberwiseClone();
        }
    }
}
