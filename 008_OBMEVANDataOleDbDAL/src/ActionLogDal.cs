/*
 * Reads and writes action_log records through DbHelperOleDb, mapping each row to and from the
 * ActionLog model. GetList returns the newest entries first. DeleteDateTime removes rows matching
 * a caller-supplied condition, or every row when no condition is given. The class holds no state
 * of its own.
 */
using System;
using System.Text;
using System.Data;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:ActionLogDal
	/// </summary>
	public class ActionLogDal:IActionLog
	{
		#region BasicMethod
		/// <summary>
		/// No fields are set up here. Every method works only through the static DbHelperOleDb
		/// calls.
		/// </summary>
		public ActionLogDal()
		{}
		#region  ExtensionMethod
	
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
            // Passes the column name and the table name to DbHelperOleDb.GetMaxID and returns its
            // result unchanged.
            return DbHelperOleDb.GetMaxID("id", "action_log");
		}
		#endregion  ExtensionMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from action_log");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.ActionLog model)
		{
			// Inserts one log entry. The id column is not written, so the database supplies it and
			// model.id is ignored.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into action_log(");
			strSql.Append("action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message)");
			strSql.Append(" values (");
			strSql.Append("@p_action_time,@p_user_id,@p_content_type_id,@p_object_id,@p_object_repr,@p_action_flag,@p_change_message)");
			// These parameters are bound by position. Their order must match the placeholders from
			// @p_action_time through @p_change_message.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_action_time", OleDbType.Date),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_content_type_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_repr", OleDbType.VarChar,50),
					new OleDbParameter("@p_action_flag", OleDbType.Integer,4),
					new OleDbParameter("@p_change_message", OleDbType.VarChar,50)};
			parameters[0].Value = model.action_time;
			parameters[1].Value = model.user_id;
			parameters[2].Value = model.content_type_id;
			parameters[3].Value = model.object_id;
			parameters[4].Value = model.object_repr;
			parameters[5].Value = model.action_flag;
			parameters[6].Value = model.change_message;

			// The result is the value from ExecuteSql, which Update treats as a row count. It is
			// not the new entry's id.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.ActionLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update action_log set ");
			strSql.Append("action_time=@p_action_time,");
			strSql.Append("user_id=@p_user_id,");
			strSql.Append("content_type_id=@p_content_type_id,");
			strSql.Append("object_id=@p_object_id,");
			strSql.Append("object_repr=@p_object_repr,");
			strSql.Append("action_flag=@p_action_flag,");
			strSql.Append("change_message=@p_change_message");
			// @p_id belongs to the WHERE clause, which comes last in the text, so it must be the
			// eighth and last parameter.
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_action_time", OleDbType.Date),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_content_type_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_id", OleDbType.Integer,4),
					new OleDbParameter("@p_object_repr", OleDbType.VarChar,50),
					new OleDbParameter("@p_action_flag", OleDbType.Integer,4),
					new OleDbParameter("@p_change_message", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.action_time;
			parameters[1].Value = model.user_id;
			parameters[2].Value = model.content_type_id;
			parameters[3].Value = model.object_id;
			parameters[4].Value = model.object_repr;
			parameters[5].Value = model.action_flag;
			parameters[6].Value = model.change_message;
			parameters[7].Value = model.id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from action_log ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// Returns true only when at least one row with this id was deleted.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			StringBuilder ids=new StringBuilder();
			// Keeps only items that parse as integers after spaces and single quotes are trimmed.
			// For example, "4,'5', ,z" gives "4,5".
			foreach (string item in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(item.Trim().Trim('\''), out value))
				{
					if (ids.Length > 0) ids.Append(",");
					ids.Append(value);
				}
			}
			// If no id survives parsing, the method returns false and runs no SQL.
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from action_log ");
			strSql.Append(" where id in ("+ids.ToString() + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
        /// <summary>
        /// 删除多少天之前日志记录
        /// 当dataTime为空时,直接删除所有的
        /// </summary>
        public int DeleteDateTime(string dateTime)
        {
            // Despite its name, this method does not compute a date. The argument is appended as a
            // complete WHERE condition, so the caller must pass a condition on action_time (or any
            // other column).
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from action_log ");
            // A null, empty or whitespace-only argument leaves the WHERE clause out, which deletes
            // every row. The returned int is what ExecuteSql reports for the delete.
            if(!string.IsNullOrWhiteSpace(dateTime))
                strSql.Append(" where "+dateTime);
            return DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.ActionLog DataConvert(DataRow dr)
		{
			// NULL cells become "" through ToString and are skipped, leaving the model's default
			// value. The row must contain all eight selected columns.
			OBMEVAN.Data.Model.ActionLog model=new OBMEVAN.Data.Model.ActionLog();
			 if (dr["id"] != null && dr["id"].ToString() != "")
			    {
				model.id=int.Parse(dr["id"].ToString());
			}
			 if (dr["action_time"] != null && dr["action_time"].ToString() != "")
			    {
				model.action_time=DateTime.Parse(dr["action_time"].ToString());
			}
			 if (dr["user_id"] != null && dr["user_id"].ToString() != "")
			    {
				model.user_id=int.Parse(dr["user_id"].ToString());
			}
			 if (dr["content_type_id"] != null && dr["content_type_id"].ToString() != "")
			    {
				model.content_type_id=int.Parse(dr["content_type_id"].ToString());
			}
			 if (dr["object_id"] != null && dr["object_id"].ToString() != "")
			    {
				model.object_id=int.Parse(dr["object_id"].ToString());
			}
			 if (dr["object_repr"] != null && dr["object_repr"].ToString() != "")
			    {
				model.object_repr=dr["object_repr"].ToString();
			}
			 if (dr["action_flag"] != null && dr["action_flag"].ToString() != "")
			    {
				model.action_flag=int.Parse(dr["action_flag"].ToString());
			}
			 if (dr["change_message"] != null && dr["change_message"].ToString() != "")
			    {
				model.change_message=dr["change_message"].ToString();
			}
			return model;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.ActionLog GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message ");
			strSql.Append(" from action_log ");
			// Only the first matching row is converted. If no row matches, the method returns
			// null.
			strSql.Append(" where id="+id.ToString());
			DataSet ds= DbHelperOleDb.Query(strSql.ToString());
			if(ds!=null && ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
			{
				return DataConvert(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// strWhere must not be null. An empty or blank value returns the whole table.
			strSql.Append("select id,action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message ");
			strSql.Append(" FROM action_log ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The ordering is added after the optional filter, so results always come newest first
			// by action_time.
			strSql.Append(" order by action_time desc  ");
			return DbHelperOleDb.Query(strSql.ToString());
		}

		#endregion  BasicMethod

		#region  ExtensionMethod
		/// <summary>
		/// 删除表里全部数据
		/// </summary>
		public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			// Empties the table and ignores the result from ExecuteSql.
			strSql.Append("delete from action_log");
			DbHelperOleDb.ExecuteSql(strSql.ToString());
		}
		#endregion  ExtensionMethod
	}
}
