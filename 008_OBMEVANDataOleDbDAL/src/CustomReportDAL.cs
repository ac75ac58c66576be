/*
 * Maps the CustomReport table (Id, ReportName, Memo) to and from the CustomReport model.
 * Single-row work runs parameterised or literal SQL through the static DbHelperOleDb helper. The
 * list version of Add instead writes through an ADODB recordset that a DbHelperADODB instance
 * opens inside one transaction. Rows read back are turned into models by DataConvert.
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

    public class CustomReportDAL : ICustomReport
    {
        #region ICustomReport 成员

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("Id", "CustomReport");
        }
        public bool Exists(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from CustomReport");
            // Placeholders carry a p_ prefix here. OleDb binds them by position, so what matters
            // is that the array order matches the placeholder order.
            strSql.Append(" where Id=@p_Id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Id", OleDbType.Integer,4)			};
            parameters[0].Value = Id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        public int Add(OBMEVAN.Data.Model.CustomReport model)
        {
            StringBuilder strSql = new StringBuilder();
            // Id is not in the column list, so the model's Id is ignored on insert.
            strSql.Append("insert into CustomReport([ReportName],[Memo])");
            strSql.Append(" values (@p_ReportName,@p_Memo)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ReportName", OleDbType.VarChar,50),
					new OleDbParameter("@p_Memo", OleDbType.VarChar,50)};
            parameters[0].Value = model.ReportName;
            parameters[1].Value = model.Memo;
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);

        }

        /// <summary>
        /// 增加多条数据
        /// </summary>
        public int Add(List<CustomReport> lstModel)
        {
            int rows = 0;
            // The calls run in a fixed order: open, begin a transaction, open the table as a
            // recordset, add the rows, commit, then dispose.
            DbHelperADODB conn = new DbHelperADODB();
            conn.Open();
            conn.BeginTransaction();
            ADODB.Recordset ados;
            ados = conn.GetRecordSet("CustomReport", ADODB.CommandTypeEnum.adCmdTable);
            for (int i = 0; i < lstModel.Count; i++)
            {
                // Each pass appends a new record, fills both columns and saves it with Update,
                // without setting Id. rows ends equal to lstModel.Count, so 3 models give 3, and
                // an empty list commits with nothing added and returns 0.
                ados.AddNew(Type.Missing, Type.Missing);
                ados.Fields["ReportName"].Value = lstModel[i].ReportName;
                ados.Fields["Memo"].Value = lstModel[i].Memo;
                ados.Update(Type.Missing, Type.Missing);
                rows++;
            }
            conn.CommitTransaction();
            conn.Dispose();

            return rows;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.CustomReport model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [CustomReport] set ");
            strSql.Append("[ReportName]=@p_ReportName,");
            strSql.Append("[Memo]=@p_Memo");
            strSql.Append(" where Id=@p_Id");
            // The array order follows the placeholders: the two SET values first, then @p_Id from
            // the where clause.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ReportName", OleDbType.VarChar,50),
					new OleDbParameter("@p_Memo", OleDbType.VarChar,50),
					new OleDbParameter("@p_Id", OleDbType.Integer,4)};
            parameters[0].Value = model.ReportName;
            parameters[1].Value = model.Memo;
            parameters[2].Value = model.Id;
            if (DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 按条件删除一条数据
        /// </summary>
        public bool Delete(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CustomReport ");
            strSql.Append(" where Id=@p_Id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Id", OleDbType.Integer,4)
					};
            parameters[0].Value = Id;
            if (DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters) > 0)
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
        public bool DeleteList(string Idlist)
        {
            List<string> ids = new List<string>();
            // Parses a comma-separated Id list, trimming spaces and single quotes from each entry
            // and dropping entries that are not integers. For example, "1, '2',x" yields 1 and 2,
            // and the statement ends with "where Id in (1,2)". A null, empty or all-invalid list
            // returns false without running any SQL.
            foreach (string idText in (Idlist ?? "").Split(','))
            {
                int id;
                if (int.TryParse(idText.Trim().Trim('\''), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            if (ids.Count == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CustomReport ");
            strSql.Append(" where Id in (" + string.Join(",", ids) + ")  ");
            if (DbHelperOleDb.ExecuteSql(strSql.ToString()) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public OBMEVAN.Data.Model.CustomReport DataConvert(DataRow dr)
        {
            // Empty values, including database nulls, are skipped and the model keeps its
            // constructed values. Unlike the BioTemplate mapping, empty string columns are skipped
            // too.
            CustomReport model = new CustomReport();

            if (dr["Id"] != null && dr["Id"].ToString() != "")
            {
                model.Id = int.Parse(dr["Id"].ToString());
            }
            if (dr["ReportName"] != null && dr["ReportName"].ToString() != "")
            {
                model.ReportName = dr["ReportName"].ToString();
            }
            if (dr["Memo"] != null && dr["Memo"].ToString() != "")
            {
                model.Memo = dr["Memo"].ToString();
            }
            return model;
        }
        /// <summary>
        /// 按条件查询一条数据
        /// </summary>
        public OBMEVAN.Data.Model.CustomReport GetModel(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
            // Id is an int, so the appended literal contains only its decimal digits and an
            // optional minus sign.
            strSql.Append(" where Id=" + Id.ToString());

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when the query gives no dataset, no table or no row.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
            // strWhere is raw condition text without the word where. It must not be null; an empty
            // or blank string returns all rows.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 清空表数据
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Delete From CustomReport");
            // Deletes every row and discards the helper's return value.
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #endregion ICustomReport 成员
    }
}
