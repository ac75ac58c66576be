/*
 * Describes one combination entry for a door: the door it belongs to by door_id, a display name
 * comb_name and a separate CombNo integer. These sit with an int id, an int status and the same
 * created, changed and deleted operator and time audit fields as the related group classes. All
 * members are plain get/set properties with no checks, so ranges and links to other records are
 * left to callers. Copy gives a shallow memberwise clone.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 多卡开门组合信息
    /// </summary>
    [Serializable]
    public class AccMorecardset
    {
        //NOTE Model Member
        private int _id;
        /// <summary>
        /// ID
        /// </summary>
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

        private int _door_id;
        /// <summary>
        /// 门
        /// </summary>
        public int door_id
        {
            get { return _door_id; }
            set { _door_id = value; }
        }

        private string _comb_name;
        /// <summary>
        /// 组合开门名称
        /// </summary>
        public string comb_name
        {
            get { return _comb_name; }
            set { _comb_name = value; }
        }

        /// <summary>
        /// CombNo is kept apart from id and door_id; nothing in this class ties them together or
        /// limits its range.
        /// </summary>
        public int CombNo { get; set; }

        #region Copy and Paste
        /// <summary>
        /// 复制一个新的对象
        /// </summary>
        public AccMorecardset Copy()
        {
            // Every field is an int, a string or a nullable DateTime, so edits to the clone do not
            // reach the original.
            return (AccMorecardset)MemberwiseClone();
        } 
        #endregion
    }
}
