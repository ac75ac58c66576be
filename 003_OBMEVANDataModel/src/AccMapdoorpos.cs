/*
 * Holds where one door sits on one map: the map-door id, the map id, left and top coordinates and
 * a width, plus audit fields. Copy returns a MemberwiseClone.
 */
using System;

namespace OBMEVAN.Data.Model
{
    ///<summary>
	///AccMapdoorpos 门禁地图门布局
	///</summary>
	[System.Serializable]
	public class AccMapdoorpos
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
		/// <summary>
		/// Points to the door being placed, while map_id points to the map it is placed on.
		/// </summary>
		private int _map_door_id;
		private int _map_id;
		/// <summary>
		/// Defaults to 40 on a new instance, while left and top start at 0 until assigned.
		/// </summary>
		private int _width=40;
		/// <summary>
		/// Left and top are plain ints with no bounds check, so negative values are stored as
		/// given.
		/// </summary>
		private int _left;
		private int _top;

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
		public int map_door_id
		{
			set{ _map_door_id=value;}
			get{return _map_door_id;}
		}
		public int map_id
		{
			set{ _map_id=value;}
			get{return _map_id;}
		}
		public int width
		{
			set{ _width=value;}
			get{return _width;}
		}
		public int left
		{
			set{ _left=value;}
			get{return _left;}
		}
		public int top
		{
			set{ _top=value;}
			get{return _top;}
		}

        /// <summary>
        /// All fields are strings, ints or nullable DateTimes, so assigning a field on the copy
        /// leaves the original unchanged.
        /// </summary>
        public AccMapdoorpos Copy()
        {
            return (AccMapdoorpos)this.MemberwiseClone();
        }
		#endregion Model

    }
}
