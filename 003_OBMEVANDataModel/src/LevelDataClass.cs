/*
 * A flat data row with an integer id and five string properties, each reading and writing its own
 * field without checks; Copy returns a duplicate of the row.
 */
namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 员工在门禁权限中详细信息的 Model
    /// </summary>
    public class LevelDataClass
    {
        private int _id;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _levelName;

        /// <summary>
        /// 门禁名称
        /// </summary>
        public string levelName
        {
            get { return _levelName; }
            set { _levelName = value; }
        }
        
        private string _doorName;

        /// <summary>
        /// 门名称
        /// </summary>
        public string doorName
        {
            get { return _doorName; }
            set { _doorName = value; }
        }

        private string _name;

        /// <summary>
        /// 员工姓名
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        /// <summary>
        /// The card number is stored as a string, so leading zeros and non-digit characters are
        /// kept exactly as given.
        /// </summary>
        private string _cardNO;

        /// <summary>
        /// 卡号
        /// </summary>
        public string cardNO
        {
            get { return _cardNO; }
            set { _cardNO = value; }
        }
        
        private string _timesegName;

        /// <summary>
        /// 时间段
        /// </summary>
        public string timesegName
        {
            get { return _timesegName; }
            set { _timesegName = value; }
        }
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public LevelDataClass()
        {
        }

        /// <summary>
        /// 返回当前类的副本
        /// </summary>
        /// <returns>当前类的副本</returns>
        public LevelDataClass Copy()
        {
            // All fields are ints or immutable strings, so this shallow copy can be edited without
            // touching the original.
            return ((LevelDataClass)this.MemberwiseClone());
        }
    }
}
