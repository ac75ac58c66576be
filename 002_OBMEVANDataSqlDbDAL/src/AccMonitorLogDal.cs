/*
 * Stores and reads door-access monitor log records in the SQL Server table acc_monitor_log, moving
 * values between that table and the AccMonitorLog model. Single-row writes, deletes and queries go
 * through DbHelperSQL. Batch writes go through an ADODB recordset from DbHelperADODB instead.
 * AddMulti stages a batch in acc_monitor_logTmp, which InitTableTmp creates or empties before and
 * after use, and then copies over only the rows not already logged. Every read path turns result
 * rows into models with DataConvert, so each query that feeds it must select all of the columns
 * DataConvert reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using ADODB;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccMonitorLogDal
	/// </summary>
	public class AccMonitorLogDal:IAccMonitorLog
	{
        /// <summary>
        /// 返回表中最大Id
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // The column name "id" and the table name are handed to DbHelperSQL.GetMaxID, which
            // builds the query itself.
            return DbHelperSQL.GetMaxID("id", "acc_monitor_log");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <returns></returns>
        public bool Exists(int id)
        {
            // Runs a count query on the primary key; the id goes in as a typed int parameter
            // rather than being spliced into the text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_monitor_log");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            // The true/false decision is made inside DbHelperSQL.Exists from the count this query
            // returns.
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Appends each model in the list to acc_monitor_log through an open ADODB table recordset,
        /// one row at a time. It returns how many rows were saved. A row whose field assignment or
        /// Update throws is cancelled and skipped, and the loop goes on. For example, 5 models
        /// where one throws gives 4 saved rows and a return value of 4. A failure outside the
        /// per-row block returns -1.
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.AccMonitorLog> list)
        {
            // A null or empty list returns 1 straight away, without opening a connection.
            if (list == null || list.Count <= 0) return 1;
            DbHelperADODB helper = null;
            try
            {
                helper = new DbHelperADODB();
                helper.Open();
                // Opens the whole table as a recordset (adCmdTable), so AddNew/Update write
                // straight into acc_monitor_log. No INSERT text is involved.
                Recordset rs = helper.GetRecordSet("acc_monitor_log", CommandTypeEnum.adCmdTable);
                int index = 0, all = 0;
                for (index = 0; index < list.Count; index++)
                {
                    try
                    {
                        rs.AddNew(Type.Missing, Type.Missing);
                        rs.Fields["change_operator"].Value = list[index].change_operator;
                        rs.Fields["change_time"].Value = list[index].change_time;
                        rs.Fields["create_operator"].Value = list[index].create_operator;
                        rs.Fields["create_time"].Value = list[index].create_time;
                        rs.Fields["delete_operator"].Value = list[index].delete_operator;
                        rs.Fields["delete_time"].Value = list[index].delete_time;
                        rs.Fields["status"].Value = list[index].status;
                        rs.Fields["log_tag"].Value = list[index].log_tag;
                        rs.Fields["time"].Value = list[index].time;
                        // A null pin is stored as an empty string rather than as a database NULL.
                        // card_no, description and event_point_name below get the same
                        // substitution.
                        rs.Fields["pin"].Value = list[index].pin==null ? "" : list[index].pin;
                        rs.Fields["card_no"].Value = list[index].card_no == null ? "" : list[index].card_no;
                        rs.Fields["device_id"].Value = list[index].device_id;
                        rs.Fields["device_sn"].Value = list[index].device_sn;
                        rs.Fields["device_name"].Value = list[index].device_name;
                        rs.Fields["verified"].Value = list[index].verified;
                        rs.Fields["state"].Value = list[index].state;
                        rs.Fields["event_type"].Value = list[index].event_type;
                        rs.Fields["description"].Value = list[index].description==null ? "" : list[index].description;
                        rs.Fields["event_point_type"].Value = list[index].event_point_type;
                        rs.Fields["event_point_id"].Value = list[index].event_point_id;
                        rs.Fields["event_point_name"].Value = list[index].event_point_name==null ? "" : list[index].event_point_name;
                        rs.Fields["IsMask"].Value = list[index].IsMask;
                        rs.Fields["Temperature"].Value = list[index].Temperature;
                        rs.Update(Type.Missing, Type.Missing);
                        all++;
                    }
                    catch (Exception)
                    {
                        // Discards the half-filled new record so the recordset can accept the next
                        // AddNew. Without it, the pending record would still be open when the loop
                        // continues.
                        rs.CancelUpdate();
                    }
                }
                // The recordset is closed before the helper's connection, which is the order its
                // dependency requires.
                rs.Close();
                rs = null;
                helper.Close();
                return all;
            }
            catch (Exception)
            {
                if (helper != null)
                {
                    helper.Close();
                }
                // -1 marks a failure outside the per-row loop, such as a failed Open or
                // GetRecordSet. Rows already saved before the failure stay in the table.
                return -1;
            }
        }
        /// <summary>
        /// Batch insert that skips duplicates. Rows are first written to the staging table
        /// acc_monitor_logTmp through ADODB. One INSERT ... SELECT then copies into acc_monitor_log
        /// only those staged rows that match no existing row. The return value counts staged rows,
        /// not rows that reached the main table. Example: 10 models, two identical in every copied
        /// column and three others already present in acc_monitor_log, gives a return of 10 but 6
        /// new rows.
        /// </summary>
        public int AddMulti(List<OBMEVAN.Data.Model.AccMonitorLog> list)
        {
            if (list == null || list.Count <= 0) return 1;
            // Ensures the staging table exists and is empty before staging begins. It sits outside
            // the try, so an exception here reaches the caller instead of becoming -1.
            InitTableTmp();
            DbHelperADODB helper = null;
            try
            {
                helper = new DbHelperADODB();
                helper.Open();
                // The recordset targets the staging table. The main table is only touched by the
                // INSERT ... SELECT further down.
                Recordset rs = helper.GetRecordSet("acc_monitor_logTmp", CommandTypeEnum.adCmdTable);
                int index = 0, all = 0;
                for (index = 0; index < list.Count; index++)
                {
                    try
                    {
                        rs.AddNew(Type.Missing, Type.Missing);
                        rs.Fields["change_operator"].Value = list[index].change_operator;
                        rs.Fields["change_time"].Value = list[index].change_time;
                        rs.Fields["create_operator"].Value = list[index].create_operator;
                        rs.Fields["create_time"].Value = list[index].create_time;
                        rs.Fields["delete_operator"].Value = list[index].delete_operator;
                        rs.Fields["delete_time"].Value = list[index].delete_time;
                        rs.Fields["status"].Value = list[index].status;
                        rs.Fields["log_tag"].Value = list[index].log_tag;
                        rs.Fields["time"].Value = list[index].time;
                        // Replacing null with "" matters here: the NOT EXISTS match below uses =,
                        // and in SQL a NULL never equals NULL. A NULL pin would therefore never
                        // match an existing row, and the record would be inserted again on every
                        // call.
                        rs.Fields["pin"].Value = list[index].pin == null ? "" : list[index].pin;
                        rs.Fields["card_no"].Value = list[index].card_no == null ? "" : list[index].card_no;
                        rs.Fields["device_id"].Value = list[index].device_id;
                        rs.Fields["device_sn"].Value = list[index].device_sn;
                        rs.Fields["device_name"].Value = list[index].device_name;
                        rs.Fields["verified"].Value = list[index].verified;
                        rs.Fields["state"].Value = list[index].state;
                        rs.Fields["event_type"].Value = list[index].event_type;
                        rs.Fields["description"].Value = list[index].description == null ? "" : list[index].description;
                        rs.Fields["event_point_type"].Value = list[index].event_point_type;
                        rs.Fields["event_point_id"].Value = list[index].event_point_id;
                        rs.Fields["event_point_name"].Value = list[index].event_point_name == null ? "" : list[index].event_point_name;
                        rs.Fields["IsMask"].Value = list[index].IsMask;
                        rs.Fields["Temperature"].Value = list[index].Temperature;
                        rs.Update(Type.Missing, Type.Missing);
                        all++;
                    }
                    catch (Exception)
                    {
                        rs.CancelUpdate();
                    }
                }
                rs.Close();
                rs = null;
                // The ADODB connection is released before the insert-select, which runs on a
                // separate connection through DbHelperSQL.
                helper.Close();
                StringBuilder strSql = new StringBuilder();
                // Only status through Temperature are copied. The change, create and delete
                // operator/time columns that were staged above are not carried into
                // acc_monitor_log.
                strSql.Append(" insert into acc_monitor_log");
                strSql.Append(" ([status],log_tag,[time],pin,card_no,device_id,device_sn,device_name,verified,state,event_type,[description]");
                strSql.Append(" ,event_point_type,event_point_id,event_point_name ,IsMask,Temperature) ");
                // DISTINCT drops staged rows that are identical in all 17 selected columns, so a
                // batch holding the same event twice inserts it once.
                strSql.Append(" select distinct [status],log_tag,[time],pin,card_no,device_id,device_sn,device_name,verified,state,event_type,[description]");
                strSql.Append(" ,event_point_type,event_point_id,event_point_name ,IsMask,Temperature");
                // A staged row is treated as already logged when an existing row equals it in all
                // 15 columns from status to event_point_name. IsMask and Temperature are copied
                // but take no part in the match.
                strSql.Append(" from acc_monitor_logTmp AS B where not exists");
                strSql.Append(" (select * from acc_monitor_log AS A where");
                strSql.Append(" A.[status]=B.[status] and A.log_tag=B.log_tag and A.[time]=B.[time] and A.pin=B.pin and A.card_no=B.card_no");
                strSql.Append(" and A.device_id=B.device_id and A.device_sn=B.device_sn and A.device_name=B.device_name and A.verified=B.verified");
                strSql.Append(" and A.state=B.state and A.event_type=B.event_type and A.[description]=B.[description]");
                strSql.Append(" and A.event_point_type=B.event_point_type and A.event_point_id=B.event_point_id and A.event_point_name=B.event_point_name)");
                // If this statement throws, control jumps to the catch and the InitTableTmp on the
                // next line is skipped. The staged rows then stay until the next AddMulti empties
                // the table at its start.
                DbHelperSQL.ExecuteSql(strSql.ToString());
                // Empties the staging table again after a successful copy, so its rows do not
                // linger between calls.
                InitTableTmp();
                return all;
            }
            catch (Exception)
            {
                if (helper != null)
                {
                    helper.Close();
                }
                // -1 is returned for any failure after staging began, including a failed
                // insert-select. The count of staged rows is not reported in that case.
                return -1;
            }
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccMonitorLog model)
		{
			// The parameter names @IsMask and @Temperature lack the @p_ prefix used by the others.
			// They must be spelled the same way in the VALUES list and in the parameter array.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_monitor_log(");
			strSql.Append("[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[log_tag],[time],[pin],[card_no],[device_id],[device_sn],[device_name],[verified],[state]");
            strSql.Append(" ,event_type,description,event_point_type,event_point_id,event_point_name,IsMask,Temperature)");
			strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_log_tag,@p_time,@p_pin,@p_card_no,@p_device_id,@p_device_sn,@p_device_name,@p_verified,@p_state");
            strSql.Append(",@p_event_type,@p_description,@p_event_point_type,@p_event_point_id,@p_event_point_name,@IsMask,@Temperature) ");

			// The array order must follow the assignments below, which set values by index:
			// parameters[21] is IsMask and parameters[22] is Temperature. Inserting a parameter in
			// the middle shifts every later index.
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_log_tag", SqlDbType.Int,4),
					new SqlParameter("@p_time", SqlDbType.DateTime),
					new SqlParameter("@p_pin", SqlDbType.NVarChar,50),
					new SqlParameter("@p_card_no", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_device_sn", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_verified", SqlDbType.Int,4),
					new SqlParameter("@p_state", SqlDbType.NVarChar,50),
					new SqlParameter("@p_event_type", SqlDbType.NVarChar,50),
					new SqlParameter("@p_description", SqlDbType.NVarChar),
					new SqlParameter("@p_event_point_type", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_id", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_name", SqlDbType.NVarChar,50),
                    new SqlParameter("@IsMask", SqlDbType.Int,4), 
                    new SqlParameter("@Temperature", SqlDbType.NVarChar,50)};
			// Unlike the ADODB batch path, null strings such as pin or card_no are passed as they
			// are, with no conversion to "".
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.log_tag;
			parameters[8].Value = model.time;
			parameters[9].Value = model.pin;
			parameters[10].Value = model.card_no;
			parameters[11].Value = model.device_id;
			parameters[12].Value = model.device_sn;
			parameters[13].Value = model.device_name;
			parameters[14].Value = model.verified;
			parameters[15].Value = model.state;
			parameters[16].Value = model.event_type;
			parameters[17].Value = model.description;
			parameters[18].Value = model.event_point_type;
			parameters[19].Value = model.event_point_id;
			parameters[20].Value = model.event_point_name;
            parameters[21].Value = model.IsMask;
            parameters[22].Value = model.Temperature;

            // The value returned is whatever DbHelperSQL.ExecuteSql returns for this insert.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccMonitorLog model, bool isCloseConnection)
        {
            // Same 23-column insert as the single-argument Add. The only difference is the
            // DbHelperSQL overload called at the end.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_monitor_log(");
            strSql.Append("[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[log_tag],[time],[pin],[card_no],[device_id],[device_sn],[device_name],[verified],[state],event_type,description,event_point_type,event_point_id,event_point_name,IsMask,Temperature)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_log_tag,@p_time,@p_pin,@p_card_no,@p_device_id,@p_device_sn,@p_device_name,@p_verified,@p_state,@p_event_type,@p_description,@p_event_point_type,@p_event_point_id,@p_event_point_name,@IsMask,@Temperature)");

            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_log_tag", SqlDbType.Int,4),
					new SqlParameter("@p_time", SqlDbType.DateTime),
					new SqlParameter("@p_pin", SqlDbType.NVarChar,50),
					new SqlParameter("@p_card_no", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_device_sn", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_verified", SqlDbType.Int,4),
					new SqlParameter("@p_state", SqlDbType.NVarChar,50),
					new SqlParameter("@p_event_type", SqlDbType.NVarChar,50),
					new SqlParameter("@p_description", SqlDbType.NVarChar),
					new SqlParameter("@p_event_point_type", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_id", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_name", SqlDbType.NVarChar,50),
                    new SqlParameter("@IsMask", SqlDbType.Int,4), 
                    new SqlParameter("@Temperature", SqlDbType.NVarChar,50)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.log_tag;
            parameters[8].Value = model.time;
            parameters[9].Value = model.pin;
            parameters[10].Value = model.card_no;
            parameters[11].Value = model.device_id;
            parameters[12].Value = model.device_sn;
            parameters[13].Value = model.device_name;
            parameters[14].Value = model.verified;
            parameters[15].Value = model.state;
            parameters[16].Value = model.event_type;
            parameters[17].Value = model.description;
            parameters[18].Value = model.event_point_type;
            parameters[19].Value = model.event_point_id;
            parameters[20].Value = model.event_point_name;
            parameters[21].Value = model.IsMask;
            parameters[22].Value = model.Temperature;

            // isCloseConnection is passed straight to DbHelperSQL.ExecuteSql. What it does with
            // the connection is decided there.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), isCloseConnection, parameters);
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMonitorLog model)
		{
			// Overwrites 21 columns of the row with the model's id. IsMask and Temperature are not
			// in the SET list, so their stored values stay as they are.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_monitor_log set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("log_tag=@p_log_tag,");
			strSql.Append("time=@p_time,");
			strSql.Append("pin=@p_pin,");
			strSql.Append("card_no=@p_card_no,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("device_sn=@p_device_sn,");
			strSql.Append("device_name=@p_device_name,");
			strSql.Append("verified=@p_verified,");
			strSql.Append("state=@p_state,");
			strSql.Append("event_type=@p_event_type,");
			strSql.Append("description=@p_description,");
			strSql.Append("event_point_type=@p_event_point_type,");
			strSql.Append("event_point_id=@p_event_point_id,");
			strSql.Append("event_point_name=@p_event_point_name");
			// The row is chosen only by id, so model.id must hold the key of an existing row.
			// Otherwise nothing is updated and the method returns false.
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_log_tag", SqlDbType.Int,4),
					new SqlParameter("@p_time", SqlDbType.DateTime),
					new SqlParameter("@p_pin", SqlDbType.NVarChar,50),
					new SqlParameter("@p_card_no", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_device_sn", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_verified", SqlDbType.Int,4),
					new SqlParameter("@p_state", SqlDbType.NVarChar,50),
					new SqlParameter("@p_event_type", SqlDbType.NVarChar,50),
					new SqlParameter("@p_description", SqlDbType.NVarChar),
					new SqlParameter("@p_event_point_type", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_id", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.log_tag;
			parameters[8].Value = model.time;
			parameters[9].Value = model.pin;
			parameters[10].Value = model.card_no;
			parameters[11].Value = model.device_id;
			parameters[12].Value = model.device_sn;
			parameters[13].Value = model.device_name;
			parameters[14].Value = model.verified;
			parameters[15].Value = model.state;
			parameters[16].Value = model.event_type;
			parameters[17].Value = model.description;
			parameters[18].Value = model.event_point_type;
			parameters[19].Value = model.event_point_id;
			parameters[20].Value = model.event_point_name;
			// The id is the last entry, index 21, matching @p_id's position at the end of the
			// parameter array.
			parameters[21].Value = model.id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// Success means a positive result from ExecuteSql. For a single-id update that is
			// normally 1, and 0 when no row has that id.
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
			
			// Deletes by primary key with a typed parameter. It returns false when no row had that
			// id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_monitor_log ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
        /// 删除全部数据
        /// </summary>
        public bool DeleteAll()
        {

            // Removes every row with a logged DELETE. It returns false when the table was already
            // empty, because zero rows were affected.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_log");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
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
			strSql.Append("delete from acc_monitor_log ");
			// idlist is placed inside the IN list as it stands, so callers must pass only
			// comma-separated integer ids. For example, "3,7,9" produces "where id in (3,7,9)".
			strSql.Append(" where id in ("+idlist + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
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
        /// Deletes the rows matching a raw SQL condition and returns ExecuteSql's result. The
        /// condition text is appended without parameters, so callers must build it from checked
        /// values.
        /// </summary>
        public int Delete(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_log ");
            // A null, empty or whitespace-only condition leaves out the WHERE clause, which
            // deletes every row in the table.
            if (where != null && where.Trim() != "")
            {
                strSql.Append(" where " + where);
            }
            return DbHelperSQL.ExecuteSql(strSql.ToString());
        }


        #region  数据行转换

        /// <summary>
        /// Builds a model from one result row. Each column indexer throws if the column is missing
        /// from the row, so every query passed here must select all 24 columns read below.
        /// </summary>
        public OBMEVAN.Data.Model.AccMonitorLog DataConvert(System.Data.DataRow dr)
        {
            OBMEVAN.Data.Model.AccMonitorLog model=new OBMEVAN.Data.Model.AccMonitorLog();
            // A database NULL arrives as DBNull, whose ToString() is "". The != "" test therefore
            // leaves the model's default value in place for NULL columns, and for columns that
            // hold an empty string.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["description"] != null && dr["description"].ToString() != "")
            {
                model.description = dr["description"].ToString();
            }
            
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["log_tag"] != null && dr["log_tag"].ToString() != "")
            {
                model.log_tag = int.Parse(dr["log_tag"].ToString());
            }
            if (dr["time"] != null && dr["time"].ToString() != "")
            {
                model.time = DateTime.Parse(dr["time"].ToString());
            }
            if (dr["pin"] != null && dr["pin"].ToString() != "")
            {
                model.pin = dr["pin"].ToString();
            }
            if (dr["card_no"] != null && dr["card_no"].ToString() != "")
            {
                model.card_no = dr["card_no"].ToString();
            }
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.device_id = int.Parse(dr["device_id"].ToString());
            }
            if (dr["device_sn"] != null && dr["device_sn"].ToString() != "")
            {
                model.device_sn = dr["device_sn"].ToString();
            }
            if (dr["device_name"] != null && dr["device_name"].ToString() != "")
            {
                model.device_name = dr["device_name"].ToString();
            }
            if (dr["verified"] != null && dr["verified"].ToString() != "")
            {
                model.verified = int.Parse(dr["verified"].ToString());
            }
            if (dr["state"] != null && dr["state"].ToString() != "")
            {
                model.state = int.Parse(dr["state"].ToString());
            }
            if (dr["event_type"] != null && dr["event_type"].ToString() != "")
            {
                model.event_type = int.Parse(dr["event_type"].ToString());
            }
            if (dr["event_point_type"] != null && dr["event_point_type"].ToString() != "")
            {
                model.event_point_type = int.Parse(dr["event_point_type"].ToString());
            }
            if (dr["event_point_id"] != null && dr["event_point_id"].ToString() != "")
            {
                model.event_point_id = int.Parse(dr["event_point_id"].ToString());
            }
            if (dr["event_point_name"] != null && dr["event_point_name"].ToString() != "")
            {
                model.event_point_name = dr["event_point_name"].ToString();
            }
            if (dr["IsMask"] != null && dr["IsMask"].ToString() != "")
            {
                // The text "0" maps to 0, and any other non-empty value maps to 1. For example,
                // "2" is stored as 1.
                model.IsMask = (dr["IsMask"].ToString() == "0" ? 0 : 1);
            }
            // Only a null reference is checked here, so a NULL Temperature becomes "" through
            // DBNull.ToString() rather than keeping the model's default.
            if (dr["Temperature"] != null)
            {
                model.Temperature = dr["Temperature"].ToString();
            }

            return model;
        }
        #endregion

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccMonitorLog GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name,IsMask,Temperature ");
			strSql.Append(" from acc_monitor_log ");
			// The id is an int, so concatenating it can only add digits to the query text.
			strSql.Append(" where id="+id.ToString());
			DataSet ds=DbHelperSQL.Query(strSql.ToString());

            // Returns null when the query yields no table or no row. When a row exists, only the
            // first one is converted.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count>0)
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name,IsMask,Temperature ");
			strSql.Append(" FROM acc_monitor_log ");
			// strWhere must not be null, because Trim() is called on it. An empty or
			// whitespace-only string returns the whole table.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            // Rows are ordered newest first by the time column.
            strSql.Append(" order by time desc  ");
			return DbHelperSQL.Query(strSql.ToString());
		}

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // TRUNCATE removes all rows without a per-row delete, and the method returns nothing
            // to report how many were removed.
            strSql.Append("truncate table acc_monitor_log");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        public void InitTableTmp()
        {
            StringBuilder strSql = new StringBuilder();
            // Checks syscolumns for any column of the object acc_monitor_logTmp. If the table
            // exists, its rows are deleted. If not, SELECT ... INTO with the always-false WHERE
            // 1=0 creates it with acc_monitor_log's columns and no rows.
            strSql.Append("if  exists(select * from syscolumns where id=object_id('acc_monitor_logTmp')) delete from acc_monitor_logTmp\r\n" +
            "            else select * into  acc_monitor_logTmp from acc_monitor_log where 1=0");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere)
		{
            // A page number of 0 or less is treated as page 1, so the skip count below is never
            // negative.
            if (currentPage <= 1)
            {
                currentPage = 1;
            }
            StringBuilder strSqlCount = new StringBuilder(); 
	
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name,IsMask,Temperature ");
			strSql.Append(" FROM acc_monitor_log ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append("  ");
            // The filtered query is numbered by time descending and left-joined to USERINFO, where
            // Badgenumber equals pin, to add deptID and Badgenumber. The outer query then keeps
            // TOP pageSize rows after skipping pageSize*(currentPage-1). Example: pageSize 20 and
            // currentPage 3 skip 40 and return rows numbered 41 to 60. Despite its name,
            // strSqlCount holds this page query, not a count.
            strSqlCount.AppendFormat("SELECT TOP {0} * FROM ( SELECT ROW_NUMBER() Over(Order by time desc) AS RowNumber,* FROM ({1})M ) A left join  (select DEFAULTDEPTID as deptID,Badgenumber from USERINFO) as BD on BD.Badgenumber=A.pin WHERE RowNumber > {2} order by  RowNumber",
                pageSize, strSql, pageSize * (currentPage - 1));

            return DbHelperSQL.Query(strSqlCount.ToString());
		}

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(id) as CountNum from acc_monitor_log");
            // A null or empty condition counts every row. count(id) counts only rows whose id is
            // not NULL.
            if (!string.IsNullOrEmpty(where))
            {
                strSql.Append(" where " + where);
            }
           

            DataSet ds = DbHelperSQL.Query(strSql.ToString());

            // Returns 0 when the result has no rows.
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    int count=0;
                    // TryParse turns text that does not parse into a return of 0 instead of an
                    // exception.
                    if(int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(),out count))
                    {
                        return count;
                    }
                    return 0;
                }
                catch
                {
                }
            }
            return 0;            
        }
	}
}
