/*
 * Reads access-level assignment rows with their level name, time-segment name and user details
 * attached, through a single nested left-join query sent to DbHelperOleDb.
 */
using System;
using System.Data;
using System.Text;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
  public  class LevelDataClassDal:ILevelDataClass
    {
      public LevelDataClassDal()
		{}
   
      /// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
            StringBuilder strSql = new StringBuilder();
            // The outer query takes every FF column plus user fields, and renames DEFAULTDEPTID to
            // deptId.
            strSql.Append("select FF.*,USERINFO.Badgenumber, USERINFO.Name,USERINFO.lastname,USERINFO.Gender,USERINFO.CardNo,USERINFO.DEFAULTDEPTID as deptId from (");
            strSql.Append("select acc_levelset_emp.id,acc_levelset_emp.acclevelset_id,acc_levelset_emp.employee_id, EE.level_name,EE.timeseg_name FROM acc_levelset_emp ");
            strSql.Append("left join ( ");
            strSql.Append("select acc_levelset.id,acc_levelset.level_name,acc_timeseg.timeseg_name FROM acc_levelset ");
            strSql.Append("left join  acc_timeseg on acc_timeseg.id= acc_levelset.level_timeseg_id ");
            // EE gives each level its name and the name of its time segment; FF attaches those to
            // every assignment row.
            strSql.Append(" ) as EE on acc_levelset_emp.acclevelset_id=EE.id ");
            strSql.Append(" ) as FF ");
            // Left joins keep an assignment row even when its level, time segment or user is
            // missing; those columns then come back null.
            strSql.Append("left join  USERINFO on FF.employee_id=USERINFO.USERID ");
            // A null, empty or whitespace filter adds no WHERE clause. Otherwise the filter
            // applies to the outer query, so it can name FF or USERINFO columns.
            if (!String.IsNullOrWhiteSpace(strWhere))
            {
                strSql.Append(" where " + strWhere);
            }
			return DbHelperOleDb.Query(strSql.ToString());
		}
    }
}
