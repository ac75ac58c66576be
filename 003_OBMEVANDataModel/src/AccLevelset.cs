/*
 * Holds an access level group: a name, one time-segment id, a list of device/door strings and the
 * shared audit fields. Copy makes a shallow clone, so the list is not duplicated.
 */
using System;
using System.Collections.Generic;

namespace OBMEVAN.Data.Model
{
    ///<summary>
    ///AccLevelset 门禁权限组
    ///</summary>
    [System.Serializable]
    public class AccLevelset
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
        private string _level_name;
        /// <summary>
        /// A single time-segment id applies to the whole group.
        /// </summary>
        private int _level_timeseg_id;
        /// <summary>
        /// No initializer, so the list is null until a caller assigns one; code reading
        /// device_door_exp must allow for that.
        /// </summary>
        private List<string> _device_door_exp;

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
        public string level_name
        {
            set { _level_name = value; }
            get { return _level_name; }
        }
        public int level_timeseg_id
        {
            set { _level_timeseg_id = value; }
            get { return _level_timeseg_id; }
        }
        public List<string> device_door_exp
        {
            set { _device_door_exp = value; }
            get { return _device_door_exp; }
        }


        /// <summary>
        /// MemberwiseClone copies the reference to the device_door_exp list, so the copy and the
        /// original share one list. Adding or removing entries through either shows in both; only
        /// assigning a new list separates them.
        /// </summary>
        public AccLevelset Copy()
        {
            return (AccLevelset)this.MemberwiseClone();
        }

        #endregion Model

    }
}
