/*
 * A plain property bag in which each public property reads and writes its own private field
 * without checks. Besides its own name, mode and start and end times, it carries creation, change
 * and deletion operators and times, and status marks whether the row is deleted.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 表iclock_dstime的强类型模型。
    /// </summary>
    [Serializable]
    public class IClockDsTime
    {
        private int _id;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _change_operator;

        public string change_operator
        {
            get { return _change_operator; }
            set { _change_operator = value; }
        }

        /// <summary>
        /// The change, create and delete times are nullable, so each can be left unset instead of
        /// holding a default date.
        /// </summary>
        private DateTime? _change_time;

        public DateTime? change_time
        {
            get { return _change_time; }
            set { _change_time = value; }
        }

        private string _create_operator;

        public string create_operator
        {
            get { return _create_operator; }
            set { _create_operator = value; }
        }

        private DateTime? _create_time;

        public DateTime? create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        private string _delete_operator;

        public string delete_operator
        {
            get { return _delete_operator; }
            set { _delete_operator = value; }
        }

        private DateTime? _delete_time;

        public DateTime? delete_time
        {
            get { return _delete_time; }
            set { _delete_time = value; }
        }

        private int _status;

        /// <summary>
        /// 0:正常;1:删除
        /// </summary>
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _dst_name;
        public string dst_name
        {
            get { return _dst_name; }
            set { _dst_name = value; }
        }


        private int _mode;
        public int mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Start and end times are kept as plain strings, and no format is checked when they are
        /// set.
        /// </summary>
        private string _start_time;
        public string start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }

        private string _end_time;
        public string end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public IClockDsTime()
        {
        }

        /// <summary>
        /// 返回当前类的副本
        /// </summary>
        /// <returns>当前类的副本</returns>
        public IClockDsTime Copy()
        {
            // This shallow copy is fully independent: every field is an int, a nullable DateTime
            // or an immutable string, so setting a property on the copy never alters the original.
            return ((IClockDsTime)this.MemberwiseClone());
        }
    }
}
