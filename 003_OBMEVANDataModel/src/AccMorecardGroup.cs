/*
 * Stores one serializable record tying together two integer keys, comb_id and group_id, with an
 * opener_number count. Alongside them sit a string id, an integer status and audit fields naming
 * who created, changed and deleted the record and when. The class holds no logic beyond plain
 * get/set pairs, so it checks no ranges and accepts null for every string and time. Copy returns a
 * shallow clone that can be edited without touching the source.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccMorecardGroup
    {
        //NOTE Model Member
        private string _id;
        /// <summary>
        /// ID
        /// </summary>
        public string id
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
        /// Nullable, so a record that has never been changed can carry no time at all; the create
        /// and delete times follow the same rule.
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
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _comb_id;
        public int comb_id
        {
            get { return _comb_id; }
            set { _comb_id = value; }
        }

        private int _group_id;
        public int group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }

        private int _opener_number;
        public int opener_number
        {
            get { return _opener_number; }
            set { _opener_number = value; }
        }
        #region Copy and Paste
        /// <summary>
        /// 复制一个新的对象
        /// </summary>
        public AccMorecardGroup Copy()
        {
            // MemberwiseClone copies each field; since every field is a string, an int or a
            // nullable DateTime, setting a property on the copy leaves the original unchanged.
            return (AccMorecardGroup)MemberwiseClone();
        } 
        #endregion
    }
}
