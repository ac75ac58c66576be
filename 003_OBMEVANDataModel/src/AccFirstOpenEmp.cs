/*
 * Link row pairing one employee id with one AccFirstOpen id. Copy returns a MemberwiseClone, which
 * is independent of the original because every field is an int.
 */
using System;

namespace OBMEVAN.Data.Model
{
	/// <summary>
	/// 接口表
	/// </summary>
	[Serializable]
    public class AccFirstOpenEmp
    {
        private int _id;
        private int _accfirstopen_id;
        private int _employee_id;

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public AccFirstOpenEmp()
		{
		}

        #region Model
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int accfirstopen_id
        {
            set { _accfirstopen_id = value; }
            get { return _accfirstopen_id; }
        }
        public int employee_id
        {
            set { _employee_id = value; }
            get { return _employee_id; }
        }
        #endregion Model

        /// <summary>
        /// 获取对象的复制
        /// </summary>
        public AccFirstOpenEmp Copy()
		{
			return (AccFirstOpenEmp)this.MemberwiseClone();
        }
    }
}
