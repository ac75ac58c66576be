/*
 * Reads and writes rows of the FaceTemp table through two helpers. Single-row inserts, deletes,
 * flag updates and queries build SQL text for the static DbHelperOleDb. The list Add and both
 * Update overloads instead open an ADODB recordset through a new DbHelperADODB, set fields by name
 * and write each row with Update. Query results come back as DataSets, and DataConvert turns one
 * DataRow into a FaceTemp model, which GetModel uses for its single-row lookup. The class keeps no
 * fields, so each call opens its own query or connection. Several methods splice caller text such
 * as where clauses, field lists or comma-separated ids straight into the SQL.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Collections.Generic;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:FaceTemp（人脸数据信息）
	/// </summary>
	public partial class FaceTempDal:OBMEVAN.Data.IDAL.IFaceTemp
	{
		#region BasicMethod
				
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// The column and table names are passed as text; how the maximum is found, and what an
		// empty table yields, is decided inside DbHelperOleDb.GetMaxID.
		return DbHelperOleDb.GetMaxID("TEMPLATEID", "FaceTemp"); 
		}
		
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int TEMPLATEID)
		{
		 	// count(1) counts the matching rows, and DbHelperOleDb.Exists turns that count into
		 	// the returned bool.
		 	StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from FaceTemp");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID");
			// The OLE DB provider binds parameters by position, not by their @ names, so every
			// parameter array in this class must follow the order in which its placeholders appear
			// in the SQL.
			OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.FaceTemp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into FaceTemp(");
			// TEMPLATEID is left out of the column list, so its value is supplied by the database.
			// [SIZE] and [FACEID] are bracketed so they are read as column identifiers.
			strSql.Append("USERNO,[SIZE],pin,[FACEID],VALID,RESERVE,ACTIVETIME,VFCOUNT,TEMPLATE,FaceType)");
			strSql.Append(" values (");
			strSql.Append("@USERNO,@SIZE,@pin,@FACEID,@VALID,@RESERVE,@ACTIVETIME,@VFCOUNT,@TEMPLATE,@FaceType)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@USERNO", OleDbType.VarChar,24),
					new OleDbParameter("@SIZE", OleDbType.Integer,4),
					new OleDbParameter("@pin", OleDbType.Integer,4),
					new OleDbParameter("@FACEID", OleDbType.Integer,4),
					new OleDbParameter("@VALID", OleDbType.Integer,4),
					new OleDbParameter("@RESERVE", OleDbType.Integer,4),
					new OleDbParameter("@ACTIVETIME", OleDbType.Integer,4),
					new OleDbParameter("@VFCOUNT", OleDbType.Integer,4),
					new OleDbParameter("@TEMPLATE", OleDbType.Binary),
					new OleDbParameter("@FaceType", OleDbType.TinyInt)};
			parameters[0].Value = model.UserId;
			parameters[1].Value = model.Size;
			parameters[2].Value = model.Pin;
			parameters[3].Value = model.FaceId;
			parameters[4].Value = model.Valid;
			parameters[5].Value = model.Reserve;
			parameters[6].Value = model.ActiveTime;
			parameters[7].Value = model.VFCOUNT;
			parameters[8].Value = model.Template;
			parameters[9].Value = model.FaceType;
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
        public void Add(List<OBMEVAN.Data.Model.FaceTemp> list)
        {
            // A null or empty list returns at once, without opening a connection.
            if (list != null && list.Count > 0)
            {
                DbHelperADODB getrs = new DbHelperADODB();
                getrs.Open();
                // adCmdTable opens the whole FaceTemp table as the recordset, so new rows are
                // appended to it and fields are matched by name rather than position.
                ADODB.Recordset pRs = getrs.GetRecordSet("FaceTemp", ADODB.CommandTypeEnum.adCmdTable);
                foreach (OBMEVAN.Data.Model.FaceTemp item in list)
                {
                    // AddNew starts a blank row and the Update at the end of the loop writes it,
                    // so each item is stored as it is reached; rows written before a failing item
                    // stay stored.
                    pRs.AddNew(Type.Missing, Type.Missing);

                    pRs.Fields["UserNo"].Value = item.UserId;
                    pRs.Fields["Size"].Value = item.Size;
                    pRs.Fields["Pin"].Value = item.Pin;
                    pRs.Fields["FaceId"].Value = item.FaceId;
                    pRs.Fields["Valid"].Value = item.Valid;
                    pRs.Fields["Reserve"].Value = item.Reserve;
                    pRs.Fields["ActiveTime"].Value = item.ActiveTime;
                    pRs.Fields["VFCOUNT"].Value = item.VFCOUNT;
                    pRs.Fields["Template"].Value = item.Template;
                    pRs.Fields["FaceType"].Value = item.FaceType;
                    pRs.Update(Type.Missing, Type.Missing);
                }
                pRs.Close();
                getrs.Close();
            }
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.FaceTemp model)
		{
            DbHelperADODB getrs = new DbHelperADODB();
            getrs.Open();
            // The id is formatted into the SQL text rather than passed as a parameter, and only
            // the current first row of the result is edited.
            ADODB.Recordset pRs = getrs.GetRecordSet("Select * from FaceTemp Where TemplateId=" + model.TemplateId, ADODB.CommandTypeEnum.adCmdText);
            // When no row matches, the table is left unchanged and false is returned; both
            // branches close the recordset before its connection.
            if (pRs.RecordCount > 0)
            {
                pRs.Fields["UserNo"].Value = model.UserId;
                pRs.Fields["Size"].Value = model.Size;
                pRs.Fields["Pin"].Value = model.Pin;
                pRs.Fields["FaceId"].Value = model.FaceId;
                pRs.Fields["Valid"].Value = model.Valid;
                pRs.Fields["Reserve"].Value = model.Reserve;
                pRs.Fields["ActiveTime"].Value = model.ActiveTime;
                pRs.Fields["VFCOUNT"].Value = model.VFCOUNT;
                pRs.Fields["Template"].Value = model.Template;
                pRs.Fields["FaceType"].Value = model.FaceType;

                pRs.Update(Type.Missing, Type.Missing);
                pRs.Close();
                getrs.Close();
                return true;
            }
            pRs.Close();
            getrs.Close();
            return false;
		}
        public void Update(List<OBMEVAN.Data.Model.FaceTemp> list)
        {
            if (list != null && list.Count > 0)
            {
                DbHelperADODB getrs = new DbHelperADODB();
                getrs.Open();
                // The whole table is opened once, and each item is then located inside it with
                // Find instead of running one query per item.
                ADODB.Recordset pRs = getrs.GetRecordSet("FaceTemp", ADODB.CommandTypeEnum.adCmdTable);
                foreach (OBMEVAN.Data.Model.FaceTemp item in list)
                {
                    // Find searches forward from the current row, so the cursor is rewound before
                    // each item; without this, an item whose row lies before the previous match
                    // would not be found. The rewind is skipped on an empty recordset, which has
                    // no row to move to.
                    if (pRs.RecordCount > 0)
                    {
                    pRs.MoveFirst();
                    }
                    pRs.Find(string.Format("TemplateId={0}",item.TemplateId ), 0, ADODB.SearchDirectionEnum.adSearchForward, Type.Missing );
                    // Find leaves the recordset at EOF when no row matches, so items whose
                    // TemplateId is not in the table are skipped without error.
                    if (!pRs.EOF)
                    {
                        pRs.Fields["UserNo"].Value = item.UserId;
                        pRs.Fields["Size"].Value = item.Size;
                        pRs.Fields["Pin"].Value = item.Pin;
                        pRs.Fields["FaceId"].Value = item.FaceId;
                        pRs.Fields["Valid"].Value = item.Valid;
                        pRs.Fields["Reserve"].Value = item.Reserve;
                        pRs.Fields["ActiveTime"].Value = item.ActiveTime;
                        pRs.Fields["VFCOUNT"].Value = item.VFCOUNT;
                        pRs.Fields["Template"].Value = item.Template;
                        pRs.Fields["FaceType"].Value = item.FaceType;
                        pRs.Update(Type.Missing, Type.Missing);
                    }
                }
                pRs.Close();
                getrs.Close();
            }
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int TEMPLATEID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from FaceTemp ");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			// The result is true only when ExecuteSql reports more than zero rows, so an unknown
			// TEMPLATEID gives false.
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
		public bool DeleteList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// 0>1 is always false, so nothing is deleted unless strWhere widens it, for example "
			// or pin=5". An empty strWhere deletes no rows and returns false.
			strSql.Append("delete from FaceTemp where 0>1 ");
			strSql.Append(strWhere);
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
		/// 批量删除指定Pin的数据
		/// </summary>
		public bool DeleteByPinList(string PinList)
		{
            // A null or blank list counts as success without touching the table.
            if (PinList == null || "" == PinList.Trim())
            {
                return true;
            }
			StringBuilder strSql=new StringBuilder();
			// PinList is spliced in as written, so it must be values valid inside an IN clause;
			// for example "3,5,8" gives where pin in (3,5,8).
			strSql.Append("delete from FaceTemp where pin in (" + PinList + ")");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
            // Any non-negative result counts as success, so a list that matches no rows still
            // returns true.
            return rows >= 0;
		}
		

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public OBMEVAN.Data.Model.FaceTemp DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.FaceTemp model = new  OBMEVAN.Data.Model.FaceTemp();
			// Each column is copied only when it is non-null and its text is not empty.
			// DBNull.Value.ToString() is empty, so database nulls leave the model's default. Every
			// column named here must be present in the row, because the DataRow indexer throws for
			// an unknown column name.
			if (dr["TEMPLATEID"]!=null && dr["TEMPLATEID"].ToString()!="")
			{
			    model.TemplateId= int.Parse(dr["TEMPLATEID"].ToString());
			}
			if(dr["UserNo"]!=null && dr["UserNo"].ToString()!="")
			{
                model.UserId = int.Parse(dr["UserNo"].ToString());
			}
			if(dr["Size"]!=null && dr["Size"].ToString()!="")
			{
				model.Size=int.Parse(dr["Size"].ToString());
			}
			if(dr["Pin"]!=null && dr["Pin"].ToString()!="")
			{
					// Pin is kept as text, while the other numeric columns are parsed with
					// int.Parse, which throws on non-numeric text.
					model.Pin=dr["Pin"].ToString();
			}
			if(dr["FaceId"]!=null && dr["FaceId"].ToString()!="")
			{
				model.FaceId=int.Parse(dr["FaceId"].ToString());
			}
			if(dr["Valid"]!=null && dr["Valid"].ToString()!="")
			{
				model.Valid=int.Parse(dr["Valid"].ToString());
			}
			if(dr["Reserve"]!=null && dr["Reserve"].ToString()!="")
			{
				model.Reserve=int.Parse(dr["Reserve"].ToString());
			}
			if(dr["ActiveTime"]!=null && dr["ActiveTime"].ToString()!="")
			{
				model.ActiveTime=int.Parse(dr["ActiveTime"].ToString());
			}
			if(dr["VFCOUNT"]!=null && dr["VFCOUNT"].ToString()!="")
			{
				model.VFCOUNT=int.Parse(dr["VFCOUNT"].ToString());
            }
            if (dr["Template"] != null && dr["Template"].ToString()!="")
			{
				// Template is cast directly, so the column must hold a byte array. FaceType is
				// parsed from text and must fit in 0 to 255.
				model.Template=(byte[])dr["Template"];
			}
            if (dr["FaceType"] != null && dr["FaceType"].ToString()!="")
			{
				model.FaceType=byte.Parse(dr["FaceType"].ToString());
			}

			return model;
		}
        public OBMEVAN.Data.Model.FaceTemp GetModel(int TEMPLATEID)
        {
            StringBuilder strSql = new StringBuilder();
			strSql.Append("select TEMPLATEID,UserNo,[Size],Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType from FaceTemp ");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

            OBMEVAN.Data.Model.FaceTemp model = new OBMEVAN.Data.Model.FaceTemp();
			DataSet ds = DbHelperOleDb.Query(strSql.ToString(),parameters);
			// A null DataSet, a missing table or no row returns null; otherwise only the first row
			// is converted.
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
			strSql.Append("select TEMPLATEID,UserNo,[Size],Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType ");
			strSql.Append(" FROM FaceTemp ");
			// strWhere must not be null, because Trim is called on it. Blank text selects every
			// row; otherwise the text follows where unchanged.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得每个人员注册的次数
		/// </summary>
		public Dictionary<int, int> GetUserId_FaceTempCountDic(string Filter)
		{
			Dictionary<int, int> dic = new Dictionary<int, int>();
			StringBuilder strSql=new StringBuilder();
			// Grouping by UserNo gives one row per user holding its template count. Filter, when
			// given, is placed before the group by as a where clause.
			strSql.Append("Select Count(TEMPLATEID) as TemplateCount,UserNo From FaceTemp ");
			if (Filter != null && Filter.Trim() != "")
			{
				strSql.Append("where " + Filter);
			}
			strSql.Append(" Group by UserNo ");
			// Tables[0] is read without a check, so the query helper must return a DataSet that
			// holds a table.
			DataTable table = DbHelperOleDb.Query(strSql.ToString()).Tables[0];
			int UserId;
			int TemplateCount;
			foreach (DataRow row in table.Rows)
			{
				// Rows whose count or UserNo does not parse as an int are skipped; for example,
				// the rows (3, "12") and (1, "A7") give {12: 3}.
				if (int.TryParse(row["TemplateCount"].ToString(), out TemplateCount) &&
					int.TryParse(row["UserNo"].ToString(), out UserId) )
				{
					dic.Add(UserId, TemplateCount);
				}
			}
			return dic;
		}
		/// <summary>
		/// 初始化表，如果 初始化人员信息 则调用该方法
		/// </summary>
		public void InitTable()
		{
			StringBuilder strSql = new StringBuilder();
			// Removes every row of FaceTemp, with no condition.
			strSql.Append("delete from FaceTemp");
			DbHelperOleDb.ExecuteSql(strSql.ToString());
		}

        public Dictionary<int, Dictionary<int,int>> GetPIN_FaceIdDic()
        {
            Dictionary<int, Dictionary<int, int>> dic = 
                new Dictionary<int, Dictionary<int, int>>();
            // Ordering by pin and then faceid makes the rows of one pin arrive together, in rising
            // faceid order.
            DataSet ds = DbHelperOleDb.Query("Select TemplateId,pin,faceid from FaceTemp order by pin,faceid");
            if (ds == null || ds.Tables.Count <= 0)
            {
                return dic;
            }
            int TemplateId;
            int Pin;
            int FaceId;
            Dictionary<int, int> tempDic;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A value that fails to parse leaves its variable at 0, so such a row is filed
                // under pin 0 or recorded with id 0.
                int.TryParse(dr["TemplateId"].ToString(), out TemplateId);
                int.TryParse(dr["pin"].ToString(), out Pin);
                int.TryParse(dr["faceId"].ToString(), out FaceId);
                // Each pin maps to a map from TemplateId to FaceId, and a later row whose FaceId
                // is already present for that pin is dropped. For example, the rows (5,1,0),
                // (7,1,0) and (9,1,1), read as TemplateId, pin, faceid, give {1: {5:0, 9:1}} when
                // row 5 comes first.
                if (!dic.ContainsKey(Pin))
                {
                    tempDic = new Dictionary<int, int>();
                    tempDic.Add(TemplateId, FaceId);
                    dic.Add(Pin, tempDic);
                }
                else
                {

                    tempDic = dic[Pin];

                    if (!tempDic.ContainsValue(FaceId))
                    {
                        tempDic.Add(TemplateId, FaceId);
                    }
                    dic[Pin] = tempDic;
                }
            }
            return dic;
        }

        public System.Data.DataTable GetFields(string Fields, string strWhere)
        {
            // Fields becomes the select list and a non-empty strWhere follows where, both
            // unchanged; only the first table of the result is returned.
            return DbHelperOleDb.Query(string.Format("Select {0} from FaceTemp {1}", Fields, 
                string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere)).Tables[0];
        }

        #region 批量导入状态迁移flag
        /// <summary>
        /// 更新FaceTemp的StateMigrationFlag
        /// </summary>
        public bool Update_StateMigrationFlag(int TEMPLATEID)
        {

            StringBuilder strSql = new StringBuilder();
            // Sets StateMigrationFlag to the text '1' for one template; the result is true only
            // when a row was changed.
            strSql.Append("update FaceTemp set StateMigrationFlag='1' ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
            parameters[0].Value = TEMPLATEID;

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

        ///<summary>
        ///批量更新StateMigrationFlag
        ///</summary>
        public bool UpdateList_StateMigrationFlag(List<int> lists)
        {
            StringBuilder strbufer = new StringBuilder();
            string strList = string.Empty;
            // A null or empty list returns false without running any query.
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    // For [4, 9, 12] the loop builds "4,9,12,", and the trailing comma is removed
                    // below, giving where TEMPLATEID in (4,9,12).
                    strbufer.Append(lists[i].ToString()).Append(",");
                }
                if (strbufer.ToString().Length > 0)
                {
                    strbufer.Remove(strbufer.Length - 1, 1);
                }
                strList = strbufer.ToString();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update FaceTemp set StateMigrationFlag='1' ");
                strSql.Append(" where TEMPLATEID in (" + strList + ")");

                int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
                // Any non-negative result counts as success, including the case where none of the
                // ids exist.
                return rows >= 0;
            }
            return false;
        }
        #endregion
		#endregion  BasicMethod
  }
}
