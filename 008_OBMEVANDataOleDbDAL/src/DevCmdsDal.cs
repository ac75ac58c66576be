/*
 * Reads and writes rows of the devcmds table in three ways: parameterized OleDb statements run
 * through DbHelperOleDb (or DbHelperOleDbEx for AddEx), ADODB recordsets opened on the whole table
 * for the list-based insert and update, and SQL text built by splicing caller-supplied filter
 * strings. DataConvert turns a DataRow into a DevCmds model, and GetModel relies on it, while the
 * list queries return DataSets as they are. The class keeps no state of its own, so its methods
 * can be called in any order, each one doing its work through the helpers. OleDb binds parameters
 * by position, so every parameter array must stay in the same order as the @p_ placeholders in its
 * SQL text.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using ADODB;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// OleDb数据访问类:DevCmds
	/// </summary>
	public class DevCmdsDal : IDevCmds
	{
		#region  BasicMethod

		
		public DevCmdsDal()
		{}

		//获取表格最大ID
		public int GetMaxId()
		{
			// Hands the key column and table name to the shared helper and returns whatever value
			// the helper works out for that column.
			return DbHelperOleDb.GetMaxID("id", "devcmds"); 
		}


		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// count(1) over rows matching the id; the helper turns that count into the boolean
			// result.
			strSql.Append("select count(1) from devcmds");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(OBMEVAN.Data.Model.DevCmds model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into devcmds(");
			// id is left out of the column list, so the database supplies it; the 16 columns here
			// must stay in step with the 16 placeholders and the 16 parameters below.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");
			// Positions matter: OleDb ignores the @p_ names and binds by index, so moving one
			// entry without moving its placeholder writes values into the wrong columns. Text
			// columns are capped at 50 characters, except CmdContent, which is LongVarChar.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_SN_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdOperate_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdContent", OleDbType.LongVarChar),
					new OleDbParameter("@p_CmdCommitTime", OleDbType.Date),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_CmdImmediately", OleDbType.Boolean,1)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.SN_id;
			parameters[8].Value = model.CmdOperate_id;
			parameters[9].Value = model.CmdContent;
			parameters[10].Value = model.CmdCommitTime;
			parameters[11].Value = model.CmdTransTime;
			parameters[12].Value = model.CmdOverTime;
			parameters[13].Value = model.CmdReturn;
			parameters[14].Value = model.CmdReturnContent;
			parameters[15].Value = model.CmdImmediately;
			// The row count returned by ExecuteSql is dropped, so callers get no confirmation that
			// a row was inserted.
			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// Builds the same insert as Add, with the same column and parameter order, but runs it
        /// through DbHelperOleDbEx instead of DbHelperOleDb.
        /// </summary>
        public void AddEx(OBMEVAN.Data.Model.DevCmds model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into devcmds(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_SN_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdOperate_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdContent", OleDbType.LongVarChar),
					new OleDbParameter("@p_CmdCommitTime", OleDbType.Date),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_CmdImmediately", OleDbType.Boolean,1)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.SN_id;
            parameters[8].Value = model.CmdOperate_id;
            parameters[9].Value = model.CmdContent;
            parameters[10].Value = model.CmdCommitTime;
            parameters[11].Value = model.CmdTransTime;
            parameters[12].Value = model.CmdOverTime;
            parameters[13].Value = model.CmdReturn;
            parameters[14].Value = model.CmdReturnContent;
            parameters[15].Value = model.CmdImmediately;
            DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
        }

		/// <summary>
		/// Inserts a batch through one ADODB connection and a keyset, optimistic-lock recordset
		/// over the whole table, and returns how many rows were written. A null or empty list
		/// returns 0 without opening anything.
		/// </summary>
		public int Add(System.Collections.Generic.List<OBMEVAN.Data.Model.DevCmds> modelList)
		{
			if (modelList == null || modelList.Count <= 0) return 0;
		    string strConnection = DbHelperADODB.ConnectionString;
            Connection cnn = new ConnectionClass();
		    Recordset rstUsers = new RecordsetClass();
		    int intCount = 0;

            try
            {
                cnn.Open(strConnection, "","", 0);
                rstUsers.Open("devcmds", cnn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdTable);

                // Missing.Value fills the optional FieldList and Values arguments of AddNew and
                // Update, so the new row starts empty and its fields are set one at a time by
                // name.
                object misValue = System.Reflection.Missing.Value;
                foreach (OBMEVAN.Data.Model.DevCmds model in modelList)
                {
                    rstUsers.AddNew(misValue, misValue);

			rstUsers.Fields["change_operator"].Value = model.change_operator;
			rstUsers.Fields["change_time"].Value = model.change_time;
			rstUsers.Fields["create_operator"].Value = model.create_operator;
			rstUsers.Fields["create_time"].Value = model.create_time;
			rstUsers.Fields["delete_operator"].Value = model.delete_operator;
			rstUsers.Fields["delete_time"].Value = model.delete_time;
			rstUsers.Fields["status"].Value = model.status;
			rstUsers.Fields["SN_id"].Value = model.SN_id;
			rstUsers.Fields["CmdOperate_id"].Value = model.CmdOperate_id;
			rstUsers.Fields["CmdContent"].Value = model.CmdContent;
			rstUsers.Fields["CmdCommitTime"].Value = model.CmdCommitTime;
			rstUsers.Fields["CmdTransTime"].Value = model.CmdTransTime;
			rstUsers.Fields["CmdOverTime"].Value = model.CmdOverTime;
			rstUsers.Fields["CmdReturn"].Value = model.CmdReturn;
			rstUsers.Fields["CmdReturnContent"].Value = model.CmdReturnContent;
			rstUsers.Fields["CmdImmediately"].Value = model.CmdImmediately;

                    // Commits each new row before the next AddNew, so rows written earlier in the
                    // loop stay in the table even when a later row fails.
                    rstUsers.Update(misValue, misValue);
                    intCount++;
                }
                rstUsers.Close();
                cnn.Close();
                return intCount;
            }
            catch
            {
                // Any failure reports 0, even when some rows were already committed: in a list of
                // 5 where the 4th fails, the first 3 stay in the table but the result is 0.
                return 0;
            }

		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.DevCmds model)
		{
			// Writes only status, CmdTransTime, CmdOverTime, CmdReturn and CmdReturnContent,
			// matched by id; the other columns in the model are ignored.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update devcmds set ");
			strSql.Append("status=@p_status,");
			strSql.Append("CmdTransTime=@p_CmdTransTime,");
			strSql.Append("CmdOverTime=@p_CmdOverTime,");
			strSql.Append("CmdReturn=@p_CmdReturn,");
			strSql.Append("CmdReturnContent=@p_CmdReturnContent");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.status;
			parameters[1].Value = model.CmdTransTime;
			parameters[2].Value = model.CmdOverTime;
			parameters[3].Value = model.CmdReturn;
			parameters[4].Value = model.CmdReturnContent;
			parameters[5].Value = model.id;

			// True when at least one row had that id, false when no row matched.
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
        /// Updates the same five columns as Update, but matches by SN_id and only on rows whose
        /// status is still 0, so a single call can change several rows.
        /// </summary>
        public bool UpdateEx(OBMEVAN.Data.Model.DevCmds model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update devcmds set ");
            strSql.Append("status=@p_status,");
            strSql.Append("CmdTransTime=@p_CmdTransTime,");
            strSql.Append("CmdOverTime=@p_CmdOverTime,");
            strSql.Append("CmdReturn=@p_CmdReturn,");
            strSql.Append("CmdReturnContent=@p_CmdReturnContent");
            strSql.Append(" where SN_id=@p_id ");
            // Example: with three status-0 rows and one status-1 row for SN_id 7, all three
            // status-0 rows are rewritten and the status-1 row is left as it is; the result is
            // true because rows > 0.
            strSql.Append(" and status = 0 ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.status;
            parameters[1].Value = model.CmdTransTime;
            parameters[2].Value = model.CmdOverTime;
            parameters[3].Value = model.CmdReturn;
            parameters[4].Value = model.CmdReturnContent;
            //更新id值应该为：SN_id而不是id
            parameters[5].Value = model.SN_id;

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
		/// <summary>
		/// Rewrites all 16 columns of each model's row, matched by id, through an ADODB recordset
		/// over the whole table. A null or empty list counts as success and returns true.
		/// </summary>
		public bool Update(System.Collections.Generic.List<OBMEVAN.Data.Model.DevCmds> lstModel)
		{
			if (lstModel == null || lstModel.Count <= 0) return true;

            ADODB.Recordset rstResult = null;//查询后的返回结果
            DbHelperADODB oDB = null;
            try
            {
                oDB = new DbHelperADODB();
                oDB.Open();
                rstResult = oDB.GetRecordSet("devcmds", CommandTypeEnum.adCmdTable);
                // Returns before MoveFirst is tried on an empty recordset; with no rows there is
                // nothing to update, so the result is still true.
                if (rstResult.RecordCount <= 0)
                {
                    oDB.Dispose();
                    return (true);
                }

                foreach (OBMEVAN.Data.Model.DevCmds model in lstModel)
                {
                    // Find searches from the current row, so the cursor is moved back to the start
                    // each time; otherwise a model whose row lies before the previous match would
                    // not be found.
                    rstResult.MoveFirst();
                    // SkipRows 0 includes the current row, and Type.Missing starts the search at
                    // the current position. When nothing matches, the cursor ends at EOF and that
                    // model is skipped without any report.
                    rstResult.Find("id=" + model.id.ToString(), 0, SearchDirectionEnum.adSearchForward, Type.Missing);
                    if (!rstResult.EOF)
                    {

			rstResult.Fields["change_operator"].Value = model.change_operator;
			rstResult.Fields["change_time"].Value = model.change_time;
			rstResult.Fields["create_operator"].Value = model.create_operator;
			rstResult.Fields["create_time"].Value = model.create_time;
			rstResult.Fields["delete_operator"].Value = model.delete_operator;
			rstResult.Fields["delete_time"].Value = model.delete_time;
			rstResult.Fields["status"].Value = model.status;
			rstResult.Fields["SN_id"].Value = model.SN_id;
			rstResult.Fields["CmdOperate_id"].Value = model.CmdOperate_id;
			rstResult.Fields["CmdContent"].Value = model.CmdContent;
			rstResult.Fields["CmdCommitTime"].Value = model.CmdCommitTime;
			rstResult.Fields["CmdTransTime"].Value = model.CmdTransTime;
			rstResult.Fields["CmdOverTime"].Value = model.CmdOverTime;
			rstResult.Fields["CmdReturn"].Value = model.CmdReturn;
			rstResult.Fields["CmdReturnContent"].Value = model.CmdReturnContent;
			rstResult.Fields["CmdImmediately"].Value = model.CmdImmediately;

                        // Commits the edited row right away, so rows updated before an exception
                        // stay changed even though the method then returns false.
                        rstResult.Update(Type.Missing, Type.Missing);
                    }
                }

                oDB.Dispose();
                return true;
            }
            catch
            {
                if (oDB != null) oDB.Dispose();
                return false;
            }
		}

        public int UpdateStatus(int status, string strWhere)
        {
            // Sets status on every row that matches strWhere, which is spliced in as raw SQL; a
            // null or blank filter updates every row. Example: (1, "SN_id=3") runs "Update devcmds
            // set status=1 where SN_id=3". Returns the affected-row count.
            return DbHelperOleDb.ExecuteSql(string.Format("Update devcmds set status={0} {1}", status, (strWhere != null && strWhere.Trim() != "" ? "where " + strWhere : "")));
        }



		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from devcmds ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// True only when a row with that id was removed.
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
		public bool DeleteList(string idlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from devcmds ");
			// idlist goes into IN ( ) word for word, so it must be valid SQL list text such as
			// "1,2,5". The result is true when any row was removed.
			strSql.Append(" where id in ("+idlist + ")  ");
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

		//按条件删除记录
		public int DeleteDateTime(string where)
		{
			// where is any SQL condition text; when it is null or blank, the statement deletes
			// every row. Returns the number of rows removed.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from devcmds ");
			if (where != null && where.Trim() != "")
			{
				strSql.Append(" where " + where);
			}

            return DbHelperOleDb.ExecuteSql(strSql.ToString());
		}

        /// <summary>
        /// 删除单个机器下面的所有命令
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public int DeleteByMachineId(string idList)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            // idList is spliced word for word into an IN list on SN_id, so every command row for
            // each listed value is removed; the result is the number of rows deleted, 0 when none
            // matched.
            strSql.Append(" where SN_id in (" + idList + ")  ");

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            return rows;
        }

		#endregion  BasicMethod

		#region  ExtensionMethod

		/// <summary>
		/// 数据转换
		/// </summary>
		public OBMEVAN.Data.Model.DevCmds DataConvert(System.Data.DataRow dr)
		{
			// A column is copied only when its value is non-null and its string form is non-empty;
			// DBNull prints as an empty string, so null columns leave the model's defaults.
			// Indexing by name throws when the row lacks any of these 17 columns.
			OBMEVAN.Data.Model.DevCmds model=new OBMEVAN.Data.Model.DevCmds();

			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// Dates go through their string form and DateTime.Parse, so they rely on the
				// current culture reading back what it wrote.
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if (dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if (dr["create_time"]!=null && dr["create_time"].ToString()!="")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if (dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if (dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
			{
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if (dr["status"]!=null && dr["status"].ToString()!="")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if (dr["SN_id"]!=null && dr["SN_id"].ToString()!="")
			{
				model.SN_id=int.Parse(dr["SN_id"].ToString());
			}
			if (dr["CmdOperate_id"]!=null && dr["CmdOperate_id"].ToString()!="")
			{
				model.CmdOperate_id=int.Parse(dr["CmdOperate_id"].ToString());
			}
			if (dr["CmdContent"]!=null && dr["CmdContent"].ToString()!="")
			{
				model.CmdContent=dr["CmdContent"].ToString();
			}
			if (dr["CmdCommitTime"]!=null && dr["CmdCommitTime"].ToString()!="")
			{
				model.CmdCommitTime=DateTime.Parse(dr["CmdCommitTime"].ToString());
			}
			if (dr["CmdTransTime"]!=null && dr["CmdTransTime"].ToString()!="")
			{
				model.CmdTransTime=DateTime.Parse(dr["CmdTransTime"].ToString());
			}
			if (dr["CmdOverTime"]!=null && dr["CmdOverTime"].ToString()!="")
			{
				model.CmdOverTime=DateTime.Parse(dr["CmdOverTime"].ToString());
			}
			if (dr["CmdReturn"]!=null && dr["CmdReturn"].ToString()!="")
			{
				model.CmdReturn=int.Parse(dr["CmdReturn"].ToString());
			}
			if (dr["CmdReturnContent"]!=null && dr["CmdReturnContent"].ToString()!="")
			{
				model.CmdReturnContent=dr["CmdReturnContent"].ToString();
			}
			if (dr["CmdImmediately"]!=null && dr["CmdImmediately"].ToString()!="")
			{
				// "1", or "true" in any letter case, gives true, and any other non-empty value
				// gives false. A Boolean column prints as "True" and so lands here as true.
				if ((dr["CmdImmediately"].ToString()=="1")||(dr["CmdImmediately"].ToString().ToLower()=="true"))
				{
					model.CmdImmediately=true;
				}
				else
				{
					model.CmdImmediately=false;
				}
			}

			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DevCmds GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
			strSql.Append(" from devcmds ");
			// id is an int, so adding it straight into the text cannot change the statement's
			// shape.
			strSql.Append(" where id="+id );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());

			// Only the first matching row is converted; null means no row had that id.
			if(ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
			strSql.Append(" FROM devcmds ");
			// strWhere must not be null, because Trim is called on it; an empty or blank string
			// returns every row.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}


		/// <summary>
		/// 初始化命令表
		/// </summary>
		public void InitTable()
		{
			// Removes every row of the table.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from devcmds");
			DbHelperOleDb.ExecuteSql(strSql.ToString());
		}

		/// <summary>
		/// 清除一个月以前的记录
		/// </summary>
		public void Clear()
		{
			StringBuilder strSql = new StringBuilder();
            // AddMonths clamps to the end of a shorter month; for example, the 31st going back
            // into a 30-day month gives the 30th.
            DateTime oldDateTime = DateTime.Now.AddMonths(-1);
            // The date is written as year-month-day with no zero padding, and the time part is
            // fixed at midnight.
            string oldDateTimeString = oldDateTime.Year.ToString() + "-" + oldDateTime.Month.ToString() + "-" + oldDateTime.Day.ToString() + " 00:00:00";
			// The # marks delimit a date literal in the query text. Only status=1 rows committed
			// on or before that midnight are removed; rows with any other status are kept, however
			// old they are.
			strSql.Append("delete from devcmds where status=1 and CmdCommitTime<=#"+oldDateTimeString+"# ");
			DbHelperOleDb.ExecuteSql(strSql.ToString());
		}

		public long GetCount(string strWhere)
		{
			long t;
			// "where 1=1" lets the optional filter always be joined with " and ", whether or not
			// one is given.
			string strSql = "Select Count(*) From devcmds where 1=1 ";
			if (strWhere != null && strWhere.Trim() != "")
				strSql = strSql + " and " + strWhere ;
			// Count(*) always yields one row, so indexing row 0 is fine; if the text fails to
			// parse, TryParse leaves t at 0.
			long.TryParse(DbHelperOleDb.Query(strSql).Tables[0].Rows[0][0].ToString(), out t);
			return t;
		}

		/// <summary>
		/// 分页查询命令表
		/// </summary>
		/// <param name="pageSize">每页记录总数</param>
		/// <param name="currentPage">当前页</param>
		/// <param name="strWhere">查询条件</param>
		/// <returns>当前页</returns>
		public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere)
		{
			// A zero or negative page is treated as page 1; strWhere must not be null, because
			// Trim is called on it.
			if (currentPage <= 1) currentPage = 1;
			StringBuilder strSql=new StringBuilder();
			StringBuilder strClassify=new StringBuilder();  
			strClassify.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
			strClassify.Append(" FROM devcmds ");
			if(strWhere.Trim()!="")
			{
				strClassify.Append(" where "+strWhere);
			}
			// Paging works on id order, so it expects ids to be unique and to rise in the order
			// pages should show.
			strClassify.Append(" order by id ");
			// After the clamp, page 1 always takes this branch: it returns the first pageSize rows
			// of the filtered, id-ordered set.
			if (currentPage <= 1)
			{
				strSql.AppendFormat("select top {0} * from  ", pageSize);
				strSql.Append("(");
				strSql.Append(strClassify.ToString());
				strSql.Append(") order by id ");
				
			}
			else
			{
				// Later pages skip by key instead of by offset. The top pageSize*(currentPage-1)
				// rows are taken, and the top 1 of those in descending order gives the last id
				// already shown. Then the next pageSize rows with a larger id are returned.
				// Example: pageSize 20, page 3 takes the first 40 rows; if their largest id is 57,
				// the page is the next 20 rows with id > 57. When the offset passes the end, the
				// largest id in the table is the limit, so the page comes back empty.
				strSql.AppendFormat(" select top {0} * from (select M.* from ({1}) as M order by M.id ) where id >(select top 1 id  from (select top {2} * from (select M.* from ({3}) as M order by M.id )) order by  id desc)", pageSize, strClassify.ToString(), pageSize * (currentPage - 1), strClassify.ToString());
			}		
			return DbHelperOleDb.Query(strSql.ToString());
		}


        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public int GetRecordsCount(string filter)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(id) as CountNum from DevCmds");
            // Null or empty skips the filter, but a whitespace-only string is still appended after
            // " where ".
            if (!String.IsNullOrEmpty(filter))
            {
                strSql.Append(" where " + filter);
            }
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // count(id) counts rows whose id is not null. A result that cannot be parsed, or an
            // exception while reading it, gives 0, the same as an empty table.
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    int c;
                    if (int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out c))
                    {
                        return c;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch
                {
                    return 0;
                }

            }

            return 0;
        }

		#endregion  ExtensionMethod
	}
}
