/*
 * Reads and writes card issue records in the personnel_issuecard table of an OleDb database,
 * mostly through DbHelperOleDb with parameter arrays. The two list inserts instead open their own
 * ADO connection and recordset from DbHelperADODB.ConnectionString. Rows read back go through
 * DataConvert, which GetModel uses; Delete relies on GetModel to find the owning user before it
 * clears that user's card number in USERINFO. Id lists for the batch deletes pass through
 * ToIdList, which keeps only integer values before they are placed in the SQL text, while GetList
 * appends a caller-given filter as it stands.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using ADODB;
using System.Reflection;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
    /// 发卡记录
	/// </summary>
	public class PersonnelIssuecardDal:IPersonnelIssuecard
    {
        /// <summary>
        /// 获取最大的ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // The id column name and table name are handed to DbHelperOleDb.GetMaxID, and the
            // value returned is whatever that helper computes for them.
            return DbHelperOleDb.GetMaxID("id", "personnel_issuecard");
        }

        /// <summary>
        /// Checks USERINFO rather than the issue table, so it tells whether any user already holds
        /// this card number, as reported by DbHelperOleDb.Exists for the count query.
        /// </summary>
        public bool ExistsCard(string cardNO)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO ");
            strSql.Append(" where CardNo=@p_cardno");
            // OleDb binds parameters by position, so this single entry lines up with the one
            // placeholder in the text.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50)			};
            parameters[0].Value = cardNO;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 根据用户ID得到发卡记录ID
        /// 不存在记录返回-1
		/// </summary>
        public int Search(int  userID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id");
            strSql.Append(" FROM personnel_issuecard ");
            // userID is an int, so its text adds only digits and possibly a minus sign to the
            // condition.
            strSql.Append(" where UserID_id=" + userID.ToString());
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // A null result means no row came back and DBNull means the column was empty; both
            // give -1, the value callers read as no issue record for this user.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return -1;
            }
            else
            {
                // The value goes through its string form, so an id stored as any numeric type
                // parses the same way.
                return int.Parse(obj.ToString());
            }
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from personnel_issuecard");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.PersonnelIssuecard model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into personnel_issuecard(");
			// The column list and the VALUES placeholders must stay in the same order as the
			// parameter array below, because OleDb matches them by position; id is not written
			// here.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_UserID_id,@p_cardno,@p_effectivenessdate,@p_isvalid,@p_cardpwd,@p_failuredate,@p_cardstatus,@p_issuedate)");
			// Types follow the model: times and dates as Date, status and user id as 4-byte
			// integers, isvalid as Boolean and the text fields as VarChar of 50.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_UserID_id", OleDbType.Integer,4),
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50),
					new OleDbParameter("@p_effectivenessdate", OleDbType.Date),
					new OleDbParameter("@p_isvalid", OleDbType.Boolean,1),
					new OleDbParameter("@p_cardpwd", OleDbType.VarChar,50),
					new OleDbParameter("@p_failuredate", OleDbType.Date),
					new OleDbParameter("@p_cardstatus", OleDbType.VarChar,50),
					new OleDbParameter("@p_issuedate", OleDbType.Date)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.UserID_id;
			parameters[8].Value = model.cardno;
			parameters[9].Value = model.effectivenessdate;
			parameters[10].Value = model.isvalid;
			parameters[11].Value = model.cardpwd;
			parameters[12].Value = model.failuredate;
			parameters[13].Value = model.cardstatus;
			parameters[14].Value = model.issuedate;

			// Returns the row count from DbHelperOleDb.ExecuteSql, not the id of the new row.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// Replaces each user's issue records with the given ones: for every card it first deletes
        /// all rows for that card's UserID_id, then adds the new row. Null or empty input returns 0
        /// without opening a connection.
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PersonnelIssuecard> mList)
        {
            if (mList == null || mList.Count <= 0)
            {
                return 0;
            }
            int nCount = 0;
            string connectionString = DbHelperADODB.ConnectionString;
            Connection conn = new ConnectionClass();
            Recordset mrsPerson = new RecordsetClass();
            try
            {
                // The empty user and password and option 0 leave credentials and open mode to the
                // connection string.
                conn.Open(connectionString, "", "", 0);
                // Type.Missing stands for the omitted optional COM arguments of AddNew and Update.
                object missing = Type.Missing;
                object obj3;
                // The {0} slot receives UserID_id, an int, through string.Format.
                string sSQL = "Delete From personnel_issuecard where UserID_id={0}";
                // Option 2 is adCmdTable, so the recordset opens the whole table by name; the
                // keyset cursor with optimistic locking lets AddNew and Update write rows.
                mrsPerson.Open("personnel_issuecard", conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 2);
                foreach (OBMEVAN.Data.Model.PersonnelIssuecard card in mList)
                {
                    // The delete runs before AddNew, so old rows for this user are gone before the
                    // new one is written. If the list holds two cards for the same user, the
                    // second delete also removes the row just added for the first, leaving one row
                    // while the count still rises by two.
                    conn.Execute(string.Format(sSQL, card.UserID_id), out obj3, -1);
                    mrsPerson.AddNew(missing, missing);
                    mrsPerson.Fields["change_operator"].Value = card.change_operator;
                    mrsPerson.Fields["change_time"].Value = card.change_time;
                    mrsPerson.Fields["create_operator"].Value = card.create_operator;
                    mrsPerson.Fields["create_time"].Value = card.create_time;
                    mrsPerson.Fields["delete_operator"].Value = card.delete_operator;
                    mrsPerson.Fields["delete_time"].Value = card.delete_time;
                    mrsPerson.Fields["status"].Value = card.status;
                    mrsPerson.Fields["UserID_id"].Value = card.UserID_id;
                    mrsPerson.Fields["cardno"].Value = card.cardno;
                    mrsPerson.Fields["effectivenessdate"].Value = card.effectivenessdate;
                    mrsPerson.Fields["isvalid"].Value = card.isvalid;
                    mrsPerson.Fields["cardpwd"].Value = card.cardpwd;
                    mrsPerson.Fields["failuredate"].Value = card.failuredate;
                    mrsPerson.Fields["cardstatus"].Value = card.cardstatus;
                    mrsPerson.Fields["issuedate"].Value = card.issuedate;
                    // Update writes the pending row to the table before the next card is handled.
                    mrsPerson.Update(missing, missing);
                    nCount++;
                }
                // In ADO a State of 0 means closed, so only objects that are still open get
                // closed.
                if ((mrsPerson != null) && (mrsPerson.State != 0))
                {
                    mrsPerson.Close();
                }
                if ((conn != null) && (conn.State != 0))
                {
                    conn.Close();
                }
            }
            catch (Exception exception)
            {
                // On any failure both objects are closed and 0 is returned, yet rows already
                // deleted or added earlier in the loop stay as they are, since no transaction
                // wraps the loop.
                if ((mrsPerson != null) && (mrsPerson.State != 0))
                {
                    mrsPerson.Close();
                }
                if ((conn != null) && (conn.State != 0))
                {
                    conn.Close();
                }
                string message = exception.Message;
                return 0;
            }
            // Equals the number of cards written, which is mList.Count when no error occurs.
            return nCount;
        }

        /// <summary>
        /// Same write path as Add(List) but without deleting earlier rows, so existing records for
        /// the same users remain and each card adds one more row.
        /// </summary>
        public int AddEx(List<OBMEVAN.Data.Model.PersonnelIssuecard> mList)
        {
            if (mList == null || mList.Count <= 0)
            {
                return 0;
            }
            int nCount = 0;
            string connectionString = DbHelperADODB.ConnectionString;
            Connection conn = new ConnectionClass();
            Recordset mrsPerson = new RecordsetClass();
            try
            {
                conn.Open(connectionString, "", "", 0);
                object missing = Type.Missing;
                string sSQL = "Select * from personnel_issuecard ";
                // Opens the table through a SELECT * text command instead of by table name; the
                // keyset cursor with optimistic locking still allows AddNew.
                mrsPerson.Open(sSQL, conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);
                foreach (OBMEVAN.Data.Model.PersonnelIssuecard card in mList)
                {
                    mrsPerson.AddNew(Type.Missing, Type.Missing);
                    mrsPerson.Fields["change_operator"].Value = card.change_operator;
                    mrsPerson.Fields["change_time"].Value = card.change_time;
                    mrsPerson.Fields["create_operator"].Value = card.create_operator;
                    mrsPerson.Fields["create_time"].Value = card.create_time;
                    mrsPerson.Fields["delete_operator"].Value = card.delete_operator;
                    mrsPerson.Fields["delete_time"].Value = card.delete_time;
                    mrsPerson.Fields["status"].Value = card.status;
                    mrsPerson.Fields["UserID_id"].Value = card.UserID_id;
                    mrsPerson.Fields["cardno"].Value = card.cardno;
                    mrsPerson.Fields["effectivenessdate"].Value = card.effectivenessdate;
                    mrsPerson.Fields["isvalid"].Value = card.isvalid;
                    mrsPerson.Fields["cardpwd"].Value = card.cardpwd;
                    mrsPerson.Fields["failuredate"].Value = card.failuredate;
                    mrsPerson.Fields["cardstatus"].Value = card.cardstatus;
                    mrsPerson.Fields["issuedate"].Value = card.issuedate;
                    mrsPerson.Update(missing, missing);
                    nCount++;
                }
                if ((mrsPerson != null) && (mrsPerson.State != 0))
                {
                    mrsPerson.Close();
                }
                if ((conn != null) && (conn.State != 0))
                {
                    conn.Close();
                }
            }
            catch (Exception exception)
            {
                if ((mrsPerson != null) && (mrsPerson.State != 0))
                {
                    mrsPerson.Close();
                }
                if ((conn != null) && (conn.State != 0))
                {
                    conn.Close();
                }
                string message = exception.Message;
                // As in Add(List), a failure returns 0 while rows written before it remain.
                return 0;
            }
            return nCount;
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.PersonnelIssuecard model)
		{
			// Every column except id is overwritten from the model, so a caller needs a fully
			// filled model, such as one from GetModel, or stored values are replaced by whatever
			// the model holds.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update personnel_issuecard set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("UserID_id=@p_UserID_id,");
			strSql.Append("cardno=@p_cardno,");
			strSql.Append("effectivenessdate=@p_effectivenessdate,");
			strSql.Append("isvalid=@p_isvalid,");
			strSql.Append("cardpwd=@p_cardpwd,");
			strSql.Append("failuredate=@p_failuredate,");
			strSql.Append("cardstatus=@p_cardstatus,");
			strSql.Append("issuedate=@p_issuedate");
			strSql.Append(" where id=@p_id");
			// @p_id comes last to match the trailing WHERE, since OleDb binds by position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_UserID_id", OleDbType.Integer,4),
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50),
					new OleDbParameter("@p_effectivenessdate", OleDbType.Date),
					new OleDbParameter("@p_isvalid", OleDbType.Boolean,1),
					new OleDbParameter("@p_cardpwd", OleDbType.VarChar,50),
					new OleDbParameter("@p_failuredate", OleDbType.Date),
					new OleDbParameter("@p_cardstatus", OleDbType.VarChar,50),
					new OleDbParameter("@p_issuedate", OleDbType.Date),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.UserID_id;
			parameters[8].Value = model.cardno;
			parameters[9].Value = model.effectivenessdate;
			parameters[10].Value = model.isvalid;
			parameters[11].Value = model.cardpwd;
			parameters[12].Value = model.failuredate;
			parameters[13].Value = model.cardstatus;
			parameters[14].Value = model.issuedate;
			parameters[15].Value = model.id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// True when at least one row with this id was changed; an id that does not exist gives
			// false.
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
        /// 根据用户ID删除一条数据
        /// </summary>
        public bool DeleteByUserId(int userID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            // Removes every record for the user, not just one; false when the user had none.
            strSql.Append(" where UserID_id=" + userID.ToString());
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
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
            // Loads the record first to learn which user holds the card; an unknown id returns
            // false with nothing changed.
            OBMEVAN.Data.Model.PersonnelIssuecard mode = this.GetModel(id);
            if (mode != null)
            {
                // The user's card number in USERINFO is cleared before the issue row is deleted,
                // so for id 12 belonging to user 7, userinfo row 7 gets an empty cardno. If the
                // delete that follows affects no rows, the card number stays cleared.
                DbHelperOleDb.ExecuteSql("update userinfo set cardno='' where userid=" + mode.UserID_id.ToString());
            }
            else
            {
                return false;
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from personnel_issuecard ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from personnel_issuecard ");
			// ToIdList reduces the list to comma-separated integers, so "'3', 5" becomes "3,5"; a
			// non-numeric entry throws FormatException from int.Parse before any SQL runs.
			strSql.Append(" where id in ("+ToIdList(idlist) + ")  ");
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteListByUserIDs(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            // Same as DeleteList but matched on user id, so every record of each listed user is
            // removed.
            strSql.Append(" where UserID_id in (" + ToIdList(idlist) + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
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
		public OBMEVAN.Data.Model.PersonnelIssuecard DataConvert(DataRow dr)
		{
			// Fields keep the model's own defaults unless their cell text is non-empty; a DBNull
			// cell turns into an empty string, so null columns leave the default in place.
			OBMEVAN.Data.Model.PersonnelIssuecard model=new OBMEVAN.Data.Model.PersonnelIssuecard();
			if (dr["id"] != null && dr["id"].ToString() != "")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"] != null && dr["change_time"].ToString() != "")
			{
				// Dates and numbers go through their text form and Parse, and DateTime.Parse reads
				// that text with the current culture.
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if (dr["create_time"] != null && dr["create_time"].ToString() != "")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
			{
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if (dr["status"] != null && dr["status"].ToString() != "")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if (dr["UserID_id"] != null && dr["UserID_id"].ToString() != "")
			{
				model.UserID_id=int.Parse(dr["UserID_id"].ToString());
			}
			if (dr["cardno"] != null && dr["cardno"].ToString() != "")
			{
				model.cardno=dr["cardno"].ToString();
			}
			if (dr["effectivenessdate"] != null && dr["effectivenessdate"].ToString() != "")
			{
				model.effectivenessdate=DateTime.Parse(dr["effectivenessdate"].ToString());
			}
			if (dr["isvalid"] != null && dr["isvalid"].ToString() != "")
			{
				// isvalid counts as true for "1" or any casing of "true"; any other non-empty
				// text, such as "0" or "False", gives false.
				if ((dr["isvalid"].ToString() == "1") || (dr["isvalid"].ToString().ToLower() == "true"))
				{
					model.isvalid=true;
				}
				else
				{
					model.isvalid=false;
				}
			}
			if (dr["cardpwd"] != null && dr["cardpwd"].ToString() != "")
			{
				model.cardpwd=dr["cardpwd"].ToString();
			}
			if (dr["failuredate"] != null && dr["failuredate"].ToString() != "")
			{
				model.failuredate=DateTime.Parse(dr["failuredate"].ToString());
			}
			if (dr["cardstatus"] != null && dr["cardstatus"].ToString() != "")
			{
				model.cardstatus=dr["cardstatus"].ToString();
			}
			if (dr["issuedate"] != null && dr["issuedate"].ToString() != "")
			{
				model.issuedate=DateTime.Parse(dr["issuedate"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.PersonnelIssuecard GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			// Lists the same columns DataConvert reads by name, so dropping one here makes
			// DataConvert throw when it looks that column up in the row.
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate ");
			strSql.Append(" from personnel_issuecard ");
			strSql.Append(" where id=" + id.ToString());
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			// Only the first row is converted; a null DataSet, no table or no row returns null,
			// which Delete uses to stop early.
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
            // The inner query joins each issue record to its user's department id, badge number
            // and names, and the outer query adds that department's code and name.
            strSql.Append(" select A.*,departments.code,departments.deptname from (select personnel_issuecard.*,USERINFO.defaultdeptid,USERINFO.badgenumber,USERINFO.name,USERINFO.lastname ");
            strSql.Append(" FROM personnel_issuecard left join USERINFO on USERINFO.userid=personnel_issuecard.UserID_id");
            // Keeps only rows whose user has a department other than -1; records with no matching
            // user carry a NULL defaultdeptid, which fails the comparison, so they drop out
            // despite the left join.
            strSql.Append(" where  USERINFO.defaultdeptid <> -1 ");
			// strWhere must not be null, since Trim is called on it. It is added inside the
			// subquery, so it refers to personnel_issuecard and USERINFO columns, not to the alias
			// A.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" and "+strWhere);
			}
            strSql.Append(" ) as A left join departments on departments.DEPTID=A.defaultdeptid ");
			return DbHelperOleDb.Query(strSql.ToString());
		}
        /// <summary>
        /// 清空发卡记录
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from personnel_issuecard");
            // Deletes every issue record in one statement; card numbers in USERINFO are left as
            // they are.
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        private static string ToIdList(string idlist)
        {
            List<string> ids = new List<string>();
            // Empty pieces from doubled or trailing commas are dropped, and each piece is trimmed
            // of spaces and single quotes before int.Parse, so "'3', 5,,7" gives "3,5,7". Input
            // with no pieces yields an empty string.
            foreach (string part in idlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ids.Add(int.Parse(part.Trim().Trim('\'')).ToString());
            }
            return string.Join(",", ids.ToArray());
        }

	}
}
