/*
 * Holds one row assigning an employee to an access level group, plus an untyped Tag slot for the
 * caller's own data.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 门禁权限组指定人员
    /// </summary>
    [Serializable]
    public class AccLevelsetEmp
    {
        private int _id;
        private int _acclevelset_id;
        private int _employee_id;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int acclevelset_id
        {
            get { return _acclevelset_id; }
            set { _acclevelset_id = value; }
        }

        public int employee_id
        {
            get { return _employee_id; }
            set { _employee_id = value; }
        }

        /// <summary>
        /// Tag can hold any object. Copy copies only the reference, so the original and the copy
        /// share whatever object Tag points to.
        /// </summary>
        public object Tag { get; set; }

        public AccLevelsetEmp Copy()
        {
            return (AccLevelsetEmp)this.MemberwiseClone();
        }
    }
}
