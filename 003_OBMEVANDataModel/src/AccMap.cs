/*
 * Holds one map record: a name, a path, an area id, a width and a height, plus audit fields. Copy
 * returns a MemberwiseClone.
 */
using System;

namespace OBMEVAN.Data.Model
{
    ///<summary>
	///AccMap 门禁平面图
	///</summary>
	[System.Serializable]
	public class AccMap
	{
		#region Model
		/// <summary>
		/// The id property is the only accessor for this value; this class does nothing else with
		/// it.
		/// </summary>
		private int _id;
		private string _change_operator;
		private DateTime? _change_time;
		private string _create_operator;
		private DateTime? _create_time;
		private string _delete_operator;
		private DateTime? _delete_time;
		private int _status;
		private string _map_name;
		/// <summary>
		/// Only a stored string; this class neither opens nor checks the path.
		/// </summary>
		private string _map_path;
		private int _area_id;
		/// <summary>
		/// Width and height are plain ints with no default and no range check, so a new instance
		/// reports 0 for both.
		/// </summary>
		private int _width;
		private int _height;

		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string change_operator
		{
			set{ _change_operator=value;}
			get{return _change_operator;}
		}
		public DateTime? change_time
		{
			set{ _change_time=value;}
			get{return _change_time;}
		}
		public string create_operator
		{
			set{ _create_operator=value;}
			get{return _create_operator;}
		}
		public DateTime? create_time
		{
			set{ _create_time=value;}
			get{return _create_time;}
		}
		public string delete_operator
		{
			set{ _delete_operator=value;}
			get{return _delete_operator;}
		}
		public DateTime? delete_time
		{
			set{ _delete_time=value;}
			get{return _delete_time;}
		}
		public int status
		{
			set{ _status=value;}
			get{return _status;}
		}
		public string map_name
		{
			set{ _map_name=value;}
			get{return _map_name;}
		}
		public string map_path
		{
			set{ _map_path=value;}
			get{return _map_path;}
		}
		public int area_id
		{
			set{ _area_id=value;}
			get{return _area_id;}
		}
		public int width
		{
			set{ _width=value;}
			get{return _width;}
		}
		public int height
		{
			set{ _height=value;}
			get{return _height;}
		}

        /// <summary>
        /// All fields are strings, ints or nullable DateTimes, so assigning a field on the copy
        /// leaves the original unchanged.
        /// </summary>
        public AccMap Copy()
        {
            return (AccMap)this.MemberwiseClone();
        }
		#endregion Model
    }
}
