/*
 * Reads and writes rows of the BioTemplate table through the static DbHelperOleDb helper, mapping
 * each row to and from the BioTemplate model. Single-row inserts, updates and deletes share
 * private builders with their list versions. Each builder returns a SQL string plus a parameter
 * array, so a list method only wraps each builder result in a SqlStatement and hands the whole
 * list to ExecuteMultiSql in one call. Reads build select text, run it through Query, GetSingle or
 * Exists, and turn the rows into models with DataRowToModel or into count dictionaries. The class
 * has no fields and keeps no state between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Data.Common;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.OleDbDAL
{

    public class BioTemplateDAL : IBioTemplate
    {
        #region IBioTemplate 成员

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(BioTemplate model)
        {
            StringBuilder strSql;
            OleDbParameter[] parameters;
            GetInsertSQLFromModel(model, out strSql, out parameters);

            // The result is boxed into object and converted back below. Update and Delete treat
            // the same helper's return value as a count of affected rows. Here 0 is returned only
            // when obj is null.
            object obj = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// Builds the parameterised insert for one model and is shared by both Add overloads, so
        /// the single and batch paths write identical columns. ID is not in the column list, so
        /// model.ID plays no part in an insert.
        /// </summary>
        private static void GetInsertSQLFromModel(BioTemplate model, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("insert into BioTemplate(");
            strSql.Append("UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData)");
            strSql.Append(" values (");
            strSql.Append("@UserID,@BadgeNumber,@CreateOperator,@CreateTime,@ValidFlag,@IsDuress,@BioType,@Version,@DataFormat,@TemplateNO,@TemplateNOIndex,@nOldType,@TemplateData);");
            // OleDb binds placeholders by position rather than by name, so this array must stay in
            // the same order as the values list above. Adding a column means inserting it at the
            // same position in the column list, the values list, this array and the index
            // assignments below.
            parameters = new OleDbParameter[]{
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@CreateOperator", OleDbType.VarChar,30),
					new OleDbParameter("@CreateTime", OleDbType.Date),
					new OleDbParameter("@ValidFlag", OleDbType.VarChar,1),
					new OleDbParameter("@IsDuress", OleDbType.VarChar,1),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@DataFormat", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@nOldType", OleDbType.Integer,4),
					new OleDbParameter("@TemplateData", OleDbType.VarChar,3000)};
            // Indexes follow the array order above: for example, index 6 is @BioType, the seventh
            // column of the insert.
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.BadgeNumber;
            parameters[2].Value = model.CreateOperator;
            parameters[3].Value = model.CreateTime;
            parameters[4].Value = model.ValidFlag;
            parameters[5].Value = model.IsDuress;
            parameters[6].Value = model.BioType;
            parameters[7].Value = model.Version;
            parameters[8].Value = model.DataFormat;
            parameters[9].Value = model.TemplateNO;
            parameters[10].Value = model.TemplateNOIndex;
            parameters[11].Value = model.nOldType;
            parameters[12].Value = model.TemplateData;
        }

        /// <summary>
        /// 批量插入数据
        /// </summary>
        public int Add(List<BioTemplate> list)
        {
            // Each model gets its own statement with its own parameter array, so no parameter
            // objects are shared between statements. An empty list produces an empty statement
            // list, which is still passed to ExecuteMultiSql.
            List<SqlStatement> lstSql = new List<SqlStatement>();
            foreach (BioTemplate model in list)
            {
                SqlStatement statement = new SqlStatement();

                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetInsertSQLFromModel(model, out strSql, out parameters);

                statement.CommandText = strSql.ToString();
                statement.Parameters = parameters;
                lstSql.Add(statement);
            }

            // Exceptions from the helper reach the caller unchanged, because the catch only
            // rethrows. The same pattern repeats in the other list methods and in Update and
            // Delete.
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lstSql);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// public utility method for ：update model
        /// </summary>
        private static void GetUpdateSqlFromModel(BioTemplate model, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            // Sets every column except ID from the model and matches the row by ID, so the model
            // must carry the ID of an existing row; with no match nothing changes. The SET order
            // differs from the insert order, and the parameter array below follows this SET order.
            strSql = new StringBuilder();
            strSql.Append("update BioTemplate set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("CreateOperator=@CreateOperator,");
            strSql.Append("CreateTime=@CreateTime,");
            strSql.Append("ValidFlag=@ValidFlag,");
            strSql.Append("IsDuress=@IsDuress,");
            strSql.Append("DataFormat=@DataFormat,");
            strSql.Append("nOldType=@nOldType,");
            strSql.Append("TemplateData=@TemplateData,");
            strSql.Append("BadgeNumber=@BadgeNumber,");
            strSql.Append("BioType=@BioType,");
            strSql.Append("Version=@Version,");
            strSql.Append("TemplateNO=@TemplateNO,");
            strSql.Append("TemplateNOIndex=@TemplateNOIndex");
            strSql.Append(" where ID=@ID");
            // @ID is last because it is the last placeholder in the text, in the where clause.
            // Reordering the SET clauses requires reordering this array and the index assignments
            // to match.
            parameters = new OleDbParameter[]{
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@CreateOperator", OleDbType.VarChar,30),
					new OleDbParameter("@CreateTime", OleDbType.Date),
					new OleDbParameter("@ValidFlag", OleDbType.VarChar,1),
					new OleDbParameter("@IsDuress", OleDbType.VarChar,1),
					new OleDbParameter("@DataFormat", OleDbType.Integer,4),
					new OleDbParameter("@nOldType", OleDbType.Integer,4),
					new OleDbParameter("@TemplateData", OleDbType.VarChar,3000),
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.CreateOperator;
            parameters[2].Value = model.CreateTime;
            parameters[3].Value = model.ValidFlag;
            parameters[4].Value = model.IsDuress;
            parameters[5].Value = model.DataFormat;
            parameters[6].Value = model.nOldType;
            parameters[7].Value = model.TemplateData;
            parameters[8].Value = model.BadgeNumber;
            parameters[9].Value = model.BioType;
            parameters[10].Value = model.Version;
            parameters[11].Value = model.TemplateNO;
            parameters[12].Value = model.TemplateNOIndex;
            parameters[13].Value = model.ID;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(BioTemplate model)
        {
            StringBuilder strSql;
            OleDbParameter[] parameters;
            GetUpdateSqlFromModel(model, out strSql, out parameters);

            try
            {
                // Returns true when at least one row was updated and false when no row had the
                // model's ID.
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
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// 批量更新数据
        /// </summary>
        public int Update(List<BioTemplate> list)
        {
            // Builds one update per model exactly as Update(BioTemplate) does. The return value is
            // what ExecuteMultiSql reports for the whole list, not a per-model result.
            List<SqlStatement> lstSql = new List<SqlStatement>();
            foreach (BioTemplate model in list)
            {
                SqlStatement statement = new SqlStatement();

                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetUpdateSqlFromModel(model, out strSql, out parameters);

                statement.CommandText = strSql.ToString();
                statement.Parameters = parameters;
                lstSql.Add(statement);
            }

            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lstSql);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            StringBuilder strSql;
            OleDbParameter[] parameters;
            GetDeleteSqlByID(ID, out strSql, out parameters);

            try
            {
                // Matches on the primary key ID only, so false means no row had that ID.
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
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Builds a delete for one ID and is shared by Delete and DeleteList, so both use the same
        /// where clause.
        /// </summary>
        private static void GetDeleteSqlByID(int ID, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where ID=@ID");
            parameters = new OleDbParameter[]{
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(List<int> list)
        {
            // Each ID becomes its own delete statement. A duplicate ID produces a second statement
            // that finds no row left to remove.
            List<SqlStatement> lstSql = new List<SqlStatement>();
            foreach (int ID in list)
            {
                SqlStatement statement = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByID(ID, out strSql, out parameters);
                statement.CommandText = strSql.ToString();
                statement.Parameters = parameters;
                lstSql.Add(statement);
            }

            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lstSql);
            }
            catch (Exception)
            {
                throw;
            }
        }


        private static void GetDeleteSqlByUserID(int ID, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where UserID=@UserID");
            parameters = new OleDbParameter[]{
					new OleDbParameter("@UserID", OleDbType.Integer,4)};
            parameters[0].Value = ID;
        }

        /// <summary>
        /// 按用户编号删除生物模板数据
        /// </summary>
        public int DeleteUserIDList(List<int> list)
        {
            // One statement per user ID in list; each statement may delete zero or more rows.
            List<SqlStatement> lstSql = new List<SqlStatement>();
            foreach (int ID in list)
            {
                SqlStatement statement = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByUserID(ID, out strSql, out parameters);
                statement.CommandText = strSql.ToString();
                statement.Parameters = parameters;
                lstSql.Add(statement);
            }

            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lstSql);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes all rows whose BadgeNumber equals each string in list, one statement per entry.
        /// </summary>
        public int DeletePinList(List<string> list)
        {
            List<SqlStatement> lstSql = new List<SqlStatement>();
            foreach (string pin in list)
            {
                SqlStatement statement = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByPin(pin, out strSql, out parameters);
                statement.CommandText = strSql.ToString();
                statement.Parameters = parameters;
                lstSql.Add(statement);
            }

            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lstSql);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// BadgeNumber is declared as VarChar of size 24, the same as in the insert and update
        /// builders.
        /// </summary>
        private static void GetDeleteSqlByPin(string pinStr, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where BadgeNumber=@BadgeNumber");
            parameters = new OleDbParameter[]{
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar, 24)};
            parameters[0].Value = pinStr;
        }

        /// <summary>
        /// 清空表数据  
        /// </summary> 
        public int InitTable()
        {
            // Has no where clause, so every row is removed; the method returns whatever ExecuteSql
            // reports.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            return rows;
        }
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Delegates to the helper, passing the ID column name and the BioTemplate table name.
            return DbHelperOleDb.GetMaxID("ID", "BioTemplate");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Checks by primary key using a count query and returns the helper's answer unchanged.
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where  ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// All five conditions are joined with and, so a row that differs in any one of the five
        /// values does not count as a match.
        /// </summary>
        public bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where BadgeNumber=@BadgeNumber and BioType=@BioType and Version=@Version and TemplateNO=@TemplateNO and TemplateNOIndex=@TemplateNOIndex");
            OleDbParameter[] parameters = {
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4)			};
            parameters[0].Value = BadgeNumber;
            parameters[1].Value = BioType;
            parameters[2].Value = Version;
            parameters[3].Value = TemplateNO;
            parameters[4].Value = TemplateNOIndex;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        #region  BasicMethod

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public BioTemplate GetModel(int ID)
        {

            StringBuilder strSql = new StringBuilder();
            // top 1 together with a primary-key match yields at most one row. The column list must
            // include every column DataRowToModel reads, including ID; otherwise the DataRow
            // indexer throws for the missing column.
            strSql.Append("select  top 1 UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID from BioTemplate ");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
            // Returns null when no row has this ID, so callers must check for null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public BioTemplate DataRowToModel(DataRow row)
        {
            // A null row yields a new BioTemplate with the values its constructor gives, never
            // null.
            BioTemplate model = new BioTemplate();
            if (row != null)
            {
                // A database null comes back as DBNull, whose ToString is empty. The empty-string
                // checks therefore leave numeric fields as constructed instead of letting
                // int.Parse throw; for example, a null BioType leaves model.BioType untouched.
                // Non-numeric text would still make int.Parse throw.
                if (row["UserID"] != null && row["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(row["UserID"].ToString());
                }
                // String columns have no empty check, so a database null becomes an empty string
                // rather than null.
                if (row["BadgeNumber"] != null)
                {
                    model.BadgeNumber = row["BadgeNumber"].ToString();
                }
                if (row["CreateOperator"] != null)
                {
                    model.CreateOperator = row["CreateOperator"].ToString();
                }
                if (row["CreateTime"] != null && row["CreateTime"].ToString() != "")
                {
                    // The date round-trips through ToString and DateTime.Parse, and both use the
                    // current culture.
                    model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
                }
                if (row["ValidFlag"] != null)
                {
                    model.ValidFlag = row["ValidFlag"].ToString();
                }
                if (row["IsDuress"] != null)
                {
                    model.IsDuress = row["IsDuress"].ToString();
                }
                if (row["BioType"] != null && row["BioType"].ToString() != "")
                {
                    model.BioType = int.Parse(row["BioType"].ToString());
                }
                if (row["Version"] != null)
                {
                    model.Version = row["Version"].ToString();
                }
                if (row["DataFormat"] != null && row["DataFormat"].ToString() != "")
                {
                    model.DataFormat = int.Parse(row["DataFormat"].ToString());
                }
                if (row["TemplateNO"] != null && row["TemplateNO"].ToString() != "")
                {
                    model.TemplateNO = int.Parse(row["TemplateNO"].ToString());
                }
                if (row["TemplateNOIndex"] != null && row["TemplateNOIndex"].ToString() != "")
                {
                    model.TemplateNOIndex = int.Parse(row["TemplateNOIndex"].ToString());
                }
                if (row["nOldType"] != null && row["nOldType"].ToString() != "")
                {
                    model.nOldType = int.Parse(row["nOldType"].ToString());
                }
                if (row["TemplateData"] != null)
                {
                    model.TemplateData = row["TemplateData"].ToString();
                }
                if (row["ID"] != null && row["ID"].ToString() != "")
                {
                    model.ID = int.Parse(row["ID"].ToString());
                }
            }
            return model;
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // strWhere is appended as raw condition text, without the word where. It must not be
            // null, since Trim is called on it; an empty or blank string returns every row.
            strSql.Append("select UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID ");
            strSql.Append(" FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 一次性获取数据集记录总数
        /// </summary>
        /// <returns>记录总数</returns>
        int IBioTemplate.GetRecordCount(string strWhere)
        {
            // An explicit interface implementation, so it is callable only through an IBioTemplate
            // reference. It returns 0 when GetSingle returns null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// 获得表的指定字段列表
        /// </summary>
        /// <returns>符合条件的该表字段列表</returns>
        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields is placed verbatim into the select list. For example, Fields
            // "UserID,BadgeNumber" with strWhere "BioType=1" gives "Select UserID,BadgeNumber From
            // BioTemplate Where BioType=1". Unlike GetList, this method accepts a null strWhere
            // and treats it as no filter.
            string strSql = string.Format("Select {0} From BioTemplate ", Fields);
            if (strWhere != null && strWhere.Trim() != "")
            {
                strSql += "Where " + strWhere;
            }
            return DbHelperOleDb.Query(strSql).Tables[0];
        }

        /// <summary>
        /// 获取生物认证信息UserId计数记录字段
        /// </summary>
        public Dictionary<int, int> GetUserId_BioTemplateCountDic(BioTemplateType BioType, string Version)
        {
            Dictionary<int, int> d = new Dictionary<int, int>();

            StringBuilder strSql = new StringBuilder();
            // Count([TemplateData]) counts only rows whose TemplateData is not null, so a user
            // whose rows all have null data gets a count of 0. Where 1=1 lets every following
            // condition start with AND.
            strSql.Append("Select Count([TemplateData]) as TemplateCount,USERID From [BioTemplate] ");
            strSql.Append("Where 1=1");
            // The enum is cast to its integer value and written into the text; for example, a
            // member with value 1 produces " AND BioType=1". Version stays a bound parameter.
            strSql.Append(string.Format(" AND BioType={0}", (int)BioType));
            strSql.Append(" AND Version=@Version");
            strSql.Append(" Group by UserId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Version", OleDbType.VarChar,20)			};
            parameters[0].Value = Version;

            int UserId, TemplateCount;
            foreach (DataRow item in DbHelperOleDb.Query(strSql.ToString(), parameters).Tables[0].Rows)
            {
                // Grouping by UserId gives one row per user, so d.Add never sees a duplicate key.
                // A group for a null UserId has an empty USERID text, fails TryParse and is
                // skipped.
                if (int.TryParse(item["TemplateCount"].ToString(), out TemplateCount) && int.TryParse(item["USERID"].ToString(), out UserId))
                {
                    d.Add(UserId, TemplateCount);
                }
            }

            return d;
        }
        /// <summary>
        /// 获取生物认证信息UserPin计数记录字段
        /// </summary>
        public Dictionary<string, int> GetUserPin_BioTemplateCountDic(BioTemplateType BioType, string Version)
        {
            Dictionary<string, int> d = new Dictionary<string, int>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select Count([TemplateData]) as TemplateCount,BadgeNumber From [BioTemplate] ");
            strSql.Append("Where 1=1");
            strSql.Append(string.Format(" AND BioType={0}", (int)BioType));
            strSql.Append(" AND Version=@Version");
            strSql.Append(" Group by BadgeNumber ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Version", OleDbType.VarChar,20)			};
            parameters[0].Value = Version;

            int TemplateCount;
            foreach (DataRow item in DbHelperOleDb.Query(strSql.ToString(), parameters).Tables[0].Rows)
            {
                // ContainsKey is checked before Add, which would otherwise throw on a repeated
                // key. A group with a null BadgeNumber is stored under the empty-string key.
                if (int.TryParse(item["TemplateCount"].ToString(), out TemplateCount)
                    && !d.ContainsKey(item["BadgeNumber"].ToString()))
                {
                    d.Add(item["BadgeNumber"].ToString(), TemplateCount);
                }
            }

            return d;
        }
        /// <summary>
        /// Runs the given text as a complete query and returns its first table; nothing about
        /// BioTemplate is added to the query.
        /// </summary>
        public DataTable GetFields(string SqlStatements)
        {
            return DbHelperOleDb.Query(SqlStatements).Tables[0];
        }

        #endregion  BasicMethod

        #endregion IBioTemplate 成员
    }
}
