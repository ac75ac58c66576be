/*
 * Stores and reads rows of the FingerVein table through the static DbHelperOleDb helper, and maps
 * each row to and from the FingerVein model. The single-row writes build parameterized SQL. OleDb
 * binds parameters by position, not by name, so each parameter array must follow the placeholder
 * order of its statement. The list overloads of Add and Update run their statements between
 * DbHelperOleDbEx.Open and Close, where the other methods use DbHelperOleDb. Reads return DataSets
 * or DataTables, and GetModel turns the first matching row into a model through DataConvert.
 * Several methods put caller text straight into the WHERE clause or the field list, so callers
 * must pass valid SQL fragments.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using System.Collections.Generic;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:FingerVein
	/// </summary>
	public class FingerVeinDal:IFingerVein
	{
		public FingerVeinDal()
		{}
		#region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
		{
            // Passes the FVID column and the FingerVein table to DbHelperOleDb.GetMaxID, and
            // returns whatever that helper computes, including for an empty table.
            return DbHelperOleDb.GetMaxID("FVID", "FingerVein"); 
		}

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int FVID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from FingerVein");
			strSql.Append(" where FVID=@FVID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)			};
			parameters[0].Value = FVID;

            // DbHelperOleDb.Exists receives the count query and decides how the count maps to true
            // or false.
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.FingerVein model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into FingerVein(");
			// FVID is not in the column list, so the database supplies it, and this method does
			// not read it back. The brackets make Size a quoted identifier, so keep them in every
			// statement that names the column.
			strSql.Append("UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index)");
            strSql.Append(" values (");
            strSql.Append("@UserID,@FingerID,@Template,@Size,@DuressFlag,@UserCode,@Fv_ID_Index)");
			// These bind by position, so this order must match the order of the placeholders in
			// the VALUES list above.
			OleDbParameter[] parameters = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@FingerID", OleDbType.Integer,4),
					new OleDbParameter("@Template", OleDbType.Binary),
					new OleDbParameter("@Size", OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag", OleDbType.Integer,4),
					new OleDbParameter("@UserCode", OleDbType.VarChar,20),
					new OleDbParameter("@Fv_ID_Index", OleDbType.Integer,4)};
			parameters[0].Value = model.UserID;
			parameters[1].Value = model.FingerID;
			parameters[2].Value = model.Template;
			parameters[3].Value = model.Size;
			parameters[4].Value = model.DuressFlag;
			parameters[5].Value = model.UserCode;
			parameters[6].Value = model.Fv_ID_Index;

			// Returns the value of DbHelperOleDb.ExecuteSql unchanged; Update and Delete read that
			// same call's value as an affected-row count.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
        }
        /// <summary>
        /// 批量添加
        /// <remarks>在一个数据库连接中循环向数据库写入数据，用于判断记录来至USB盘的上传和设备本身的记录的导入</remarks>
        /// </summary>
        /// <param name="list"></param>
        public void Add(List<OBMEVAN.Data.Model.FingerVein> list)
        {
            // A null or empty list does nothing and never touches DbHelperOleDbEx.
            if (list != null && list.Count > 0)
            {
                // Every insert in the loop goes through DbHelperOleDbEx between this Open and the
                // Close below.
                DbHelperOleDbEx.Open();
                for (int i = 0; i < list.Count; i++)
                {
                    OBMEVAN.Data.Model.FingerVein model = list[i];

                    // The SQL text and a new parameter array are built again for each item.
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("insert into FingerVein(");
                    strSql.Append("UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index)");
                    strSql.Append(" values (");
                    strSql.Append("@UserID,@FingerID,@Template,@Size,@DuressFlag,@UserCode,@Fv_ID_Index)");
                    OleDbParameter[] parameters = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@FingerID", OleDbType.Integer,4),
					new OleDbParameter("@Template", OleDbType.Binary),
					new OleDbParameter("@Size", OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag", OleDbType.Integer,4),
					new OleDbParameter("@UserCode", OleDbType.VarChar,20),
					new OleDbParameter("@Fv_ID_Index", OleDbType.Integer,4)};
                    parameters[0].Value = model.UserID;
                    parameters[1].Value = model.FingerID;
                    parameters[2].Value = model.Template;
                    parameters[3].Value = model.Size;
                    parameters[4].Value = model.DuressFlag;
                    parameters[5].Value = model.UserCode;
                    parameters[6].Value = model.Fv_ID_Index;

                    int Result = DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
                    // Stops at the first negative result, and later items are never tried. For a
                    // 5-item list that fails on item 3, items 4 and 5 are skipped and Close still
                    // runs.
                    if (Result < 0) break;
                }
                DbHelperOleDbEx.Close();
            }
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.FingerVein model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update FingerVein set ");
			strSql.Append("UserID=@UserID,");
			strSql.Append("FingerID=@FingerID,");
			strSql.Append("Template=@Template,");
			strSql.Append("[Size]=@Size,");
			strSql.Append("DuressFlag=@DuressFlag,");
			strSql.Append("UserCode=@UserCode,");
			strSql.Append("Fv_ID_Index=@Fv_ID_Index");
			strSql.Append(" where FVID=@FVID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@FingerID", OleDbType.Integer,4),
					new OleDbParameter("@Template", OleDbType.Binary),
					new OleDbParameter("@Size", OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag", OleDbType.Integer,4),
					new OleDbParameter("@UserCode", OleDbType.VarChar,20),
					new OleDbParameter("@Fv_ID_Index", OleDbType.Integer,4),
					new OleDbParameter("@FVID", OleDbType.Integer,4)};
			parameters[0].Value = model.UserID;
			parameters[1].Value = model.FingerID;
			parameters[2].Value = model.Template;
			parameters[3].Value = model.Size;
			parameters[4].Value = model.DuressFlag;
			parameters[5].Value = model.UserCode;
			parameters[6].Value = model.Fv_ID_Index;
			parameters[7].Value = model.FVID;

			// True only when at least one row changed; an FVID that matches no row returns false.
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

        /// <remarks>在一个数据库连接中循环进行批量更新，一般用于判断记录来至USB盘的上传和设备本身的记录的导入并覆盖</remarks>
        /// <param name="list"></param>
        public void Update(List<OBMEVAN.Data.Model.FingerVein> list)
        {
            // The statement text is built once and reused for every item in the list.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update FingerVein set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("FingerID=@FingerID,");
            strSql.Append("Template=@Template,");
            strSql.Append("[Size]=@Size,");
            strSql.Append("DuressFlag=@DuressFlag,");
            strSql.Append("UserCode=@UserCode,");
            strSql.Append("Fv_ID_Index=@Fv_ID_Index");
            strSql.Append(" where FVID=@FVID");

            // The statements in the loop run through DbHelperOleDbEx between this Open and the
            // Close at the end. The list is read without a null check.
            DbHelperOleDbEx.Open();
            // One parameter array serves every pass. Each iteration overwrites all eight values
            // before it executes, so nothing carries over from the previous item.
            OleDbParameter[] parameters = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@FingerID", OleDbType.Integer,4),
					new OleDbParameter("@Template", OleDbType.Binary),
					new OleDbParameter("@Size", OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag", OleDbType.Integer,4),
					new OleDbParameter("@UserCode", OleDbType.VarChar,20),
					new OleDbParameter("@Fv_ID_Index", OleDbType.Integer,4),
					new OleDbParameter("@FVID", OleDbType.Integer,4)};
            for (int i = 0; i < list.Count; i++)
            {
                OBMEVAN.Data.Model.FingerVein model = list[i];
                parameters[0].Value = model.UserID;
                parameters[1].Value = model.FingerID;
                parameters[2].Value = model.Template;
                parameters[3].Value = model.Size;
                parameters[4].Value = model.DuressFlag;
                parameters[5].Value = model.UserCode;
                parameters[6].Value = model.Fv_ID_Index;
                parameters[7].Value = model.FVID;
                // The result is not checked, so every item is attempted, and the method does not
                // report which FVIDs matched a row.
                DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
            }
            DbHelperOleDbEx.Close();
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int FVID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from FingerVein ");
			strSql.Append(" where FVID=@FVID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)			};
			parameters[0].Value = FVID;

			// True when at least one row was removed, false when no row had that FVID.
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
		public bool DeleteList(string FVIDlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from FingerVein ");
			// FVIDlist goes into the IN clause as written. For example, "3,7,9" gives where FVID
			// in (3,7,9), so the string must already be a comma-separated list of ids.
			strSql.Append(" where FVID in ("+FVIDlist + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.FingerVein DataConvert(DataRow dr)
		{
			// Starts from a default model and copies each column only when it is not null and its
			// text is not empty. DBNull turns into an empty string, so null columns keep the
			// model's default values.
			OBMEVAN.Data.Model.FingerVein model=new OBMEVAN.Data.Model.FingerVein();
				if(dr["FVID"]!=null && dr["FVID"].ToString()!="")
				{
					// int.Parse reads the column's text form and throws on text that is not
					// numeric.
					model.FVID=int.Parse(dr["FVID"].ToString());
				}
				if(dr["UserID"]!=null && dr["UserID"].ToString()!="")
				{
					model.UserID=int.Parse(dr["UserID"].ToString());
				}
				if(dr["FingerID"]!=null && dr["FingerID"].ToString()!="")
				{
					model.FingerID=int.Parse(dr["FingerID"].ToString());
				}
				// The text of a byte array is its type name, which is never empty, so any non-null
				// binary value reaches the cast. A value that is not binary makes the cast throw.
				if(dr["Template"]!=null && dr["Template"].ToString()!="")
				{
					model.Template=(byte[])dr["Template"];
				}
				if(dr["Size"]!=null && dr["Size"].ToString()!="")
				{
					model.Size=int.Parse(dr["Size"].ToString());
				}
				if(dr["DuressFlag"]!=null && dr["DuressFlag"].ToString()!="")
				{
					model.DuressFlag=int.Parse(dr["DuressFlag"].ToString());
				}
				if(dr["UserCode"]!=null && dr["UserCode"].ToString()!="")
				{
					model.UserCode=dr["UserCode"].ToString();
				}
				if(dr["Fv_ID_Index"]!=null && dr["Fv_ID_Index"].ToString()!="")
				{
					model.Fv_ID_Index=int.Parse(dr["Fv_ID_Index"].ToString());
				}

			return model;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.FingerVein GetModel(int FVID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select FVID,UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index from FingerVein ");
			strSql.Append(" where FVID=@FVID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)			};
			parameters[0].Value = FVID;

			OBMEVAN.Data.Model.FingerVein model=new OBMEVAN.Data.Model.FingerVein();
			DataSet ds=DbHelperOleDb.Query(strSql.ToString(),parameters);
			// Returns null when there is no DataSet, no table or no matching row; otherwise only
			// the first row is converted.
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
			strSql.Append("select FVID,UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index ");
			strSql.Append(" FROM FingerVein ");
			// A blank filter adds no WHERE clause and returns every row. Any other text follows
			// "where" exactly as given.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}
        
        /// <summary>
        /// 根据userId计算指纹记录数Dic
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, int> GetUserId_FingerVeinCountDic()
        {
            Dictionary<int, int> userId_enrolledFingerCountDic = new Dictionary<int, int>();
            StringBuilder strSql = new StringBuilder();
            // Groups by UserId, so each user appears once. For example, user 5 with three
            // templates yields the row (3, 5) and the entry 5 → 3.
            strSql.Append(@"Select Count(FVID) as TemplateCount,USERID From FingerVein Group by UserId ");
            DataTable endUserFingerCount = DbHelperOleDb.Query(strSql.ToString()).Tables[0];
            int userId;
            int count;
            foreach (DataRow singleRowData in endUserFingerCount.Rows)
            {
                // Rows whose count or user id does not parse as an int are skipped, such as the
                // group of null UserIDs, whose text is empty. GROUP BY keeps user ids distinct, so
                // Add never meets a duplicate key.
                if (Int32.TryParse(singleRowData["TemplateCount"].ToString(), out count)
                    && Int32.TryParse(singleRowData["USERID"].ToString(), out userId))
                {
                    userId_enrolledFingerCountDic.Add(userId, count);
                }
            }
            return userId_enrolledFingerCountDic;
        }

        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields becomes the select list verbatim, for example "UserID,FingerID". A null or
            // empty strWhere adds no WHERE clause. Only the first table of the result is returned.
            return DbHelperOleDb.Query(string.Format("Select {0} from FingerVein {1}", Fields
                   , string.IsNullOrEmpty(strWhere) ? "" : (" where " + strWhere))).Tables[0];
        }

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row with no filter, and the returned count is discarded.
            strSql.Append("delete from FingerVein");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        public int DeleteBy(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FingerVein ");
            // A null or blank filter deletes all rows; otherwise the text follows "where" as
            // given. Returns the value of ExecuteSql.
            if (where != null && "" != where.Trim())
            {
                strSql.Append(" where " + where);
            }
            return DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #region  ACCESS专用

        /// <summary>
        /// Sets StateMigrationFlag to the text '1' for one FVID and returns true only when a row
        /// changed. None of the other statements in this class read or write that column.
        /// </summary>
        public bool Update_StateMigrationFlag(int FVID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update FingerVein set StateMigrationFlag='1' ");
            strSql.Append(" where FVID=@FVID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)			};
            parameters[0].Value = FVID;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool UpdateList_StateMigrationFlag(List<int> lists)
        {
            var sb = new StringBuilder();
            string strFVID = string.Empty;
            if (lists != null && lists.Count > 0)
            {
                // Joins the ids with commas, then drops the trailing comma. For example, [4, 8,
                // 15] becomes "4,8,15" for the IN clause.
                for (int index = 0; index < lists.Count; index++)
                {
                    sb.Append(lists[index].ToString()).Append(",");
                }
                if (sb.ToString().Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }
                strFVID = sb.ToString();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update FingerVein set StateMigrationFlag='1' ");
                strSql.Append(" where FVID in (" + strFVID + ")");
                int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
                // Any non-negative count counts as success, so a list that matches no rows still
                // returns true. Update_StateMigrationFlag, by contrast, needs at least one changed
                // row.
                if (rows >= 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A null or empty list returns false without sending a statement.
                return false;
            }
        }
        #endregion
		#endregion  BasicMethod
	}
}
