/*
 * Holds one row linking an access level group to a door: the group id, the door id, a door number,
 * the door's device id and a time-segment id. Copy clones it.
 */
using System;

namespace OBMEVAN.Data.Model
{
    ///<summary>
    ///AccLevelsetDoorGroup 权限组门
    ///</summary>
    [System.Serializable]
    public class AccLevelsetDoorGroup
    {
        #region Model
        private int _id;
        private int _acclevelset_id;
        private int _accdoor_id;
        private int _accdoor_no_exp;
        /// <summary>
        /// Keeps the device id of the door on the row itself, next to accdoor_id.
        /// </summary>
        private int _accdoor_device_id;
        private int _level_timeseg_id;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int acclevelset_id
        {
            set { _acclevelset_id = value; }
            get { return _acclevelset_id; }
        }
        public int accdoor_id
        {
            set { _accdoor_id = value; }
            get { return _accdoor_id; }
        }
        public int accdoor_no_exp
        {
            set { _accdoor_no_exp = value; }
            get { return _accdoor_no_exp; }
        }
        public int accdoor_device_id
        {
            set { _accdoor_device_id = value; }
            get { return _accdoor_device_id; }
        }
        public int level_timeseg_id
        {
            set { _level_timeseg_id = value; }
            get { return _level_timeseg_id; }
        }

        /// <summary>
        /// Every field is an int, so the MemberwiseClone copy is fully independent of the original.
        /// </summary>
        public AccLevelsetDoorGroup Copy()
        {
            return (AccLevelsetDoorGroup)this.MemberwiseClone();
        }
        #endregion Model

    }
}
