/*
 * Keeps reader settings in the ReaderProperty table through DbHelperOleDb: rows are deleted by
 * device, and updated by row id, device and door. Add writes fixed values for Disable and
 * VerifyType while Update writes the model's values, and GetList joins each row to its machine to
 * build a display name per door.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 门禁设备属性
	/// </summary>
	public class ReaderPropertyDal:IReaderProperty
    {
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReaderProperty ");
            // Matches on DevID, so one call removes every reader row of that device, and true
            // means at least one row was removed.
            strSql.Append(" where DevID=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)			};
            parameters[0].Value = id;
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
        /// 清空读头表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReaderProperty ");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.ReaderProperty model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into ReaderProperty(");
			// Unlike the issue table, id is written here from the model, so the caller has to
			// supply it.
			strSql.Append("DevID,DoorID,Address,create_operator,Disable,InOut,VerifyType,id,Type)");
			strSql.Append(" values (");
			strSql.Append("@p_devid,@p_doorid,@p_address,@p_create_operator,@p_Disable,@p_InOut,@p_VerifyType,@p_id,@p_type)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_devid",OleDbType.Integer),
					new OleDbParameter("@p_doorid",OleDbType.Integer),
					new OleDbParameter("@p_address",OleDbType.Integer),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_Disable", OleDbType.Integer),
					new OleDbParameter("@p_InOut", OleDbType.Integer),
					new OleDbParameter("@p_VerifyType", OleDbType.Integer),
					new OleDbParameter("@p_id", OleDbType.Integer),
					new OleDbParameter("@p_type", OleDbType.Integer)};
			parameters[0].Value = model.DevID;
			parameters[1].Value = model.DoorId;
			parameters[2].Value = model.Address;
			parameters[3].Value = model.create_operator;
			// New readers always start with Disable 1 and VerifyType 0, whatever the model holds;
			// Update can change both later.
			parameters[4].Value = 1;
			parameters[5].Value = model.InOut;
			parameters[6].Value = 0;
			parameters[7].Value = model.Id;
			parameters[8].Value = model.Type;
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);

		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.ReaderProperty model)
		{
			// Placeholders appear in the same order as the parameter array, since OleDb binds by
			// position.
			string strSql = "update ReaderProperty set DoorID=@p_doorid,Address=@p_address,create_operator=@p_create_operator,Disable=@p_Disable,InOut=@p_InOut,VerifyType=@p_VerifyType ,Type=@p_type   where  ID=@p_id  and DevId=@p_devid  and DoorID=@p_olddoorid ";
			// A null create_operator becomes DBNull so the parameter still binds. @p_olddoorid
			// takes the same DoorId as the new value, so a row matches only when its stored DoorID
			// already equals model.DoorId.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_doorid", (object)model.DoorId),
					new OleDbParameter("@p_address", (object)model.Address),
					new OleDbParameter("@p_create_operator", (object)model.create_operator ?? DBNull.Value),
					new OleDbParameter("@p_Disable", (object)model.Disable),
					new OleDbParameter("@p_InOut", (object)model.InOut),
					new OleDbParameter("@p_VerifyType", (object)model.VerifyType),
					new OleDbParameter("@p_type", (object)model.Type),
					new OleDbParameter("@p_id", (object)model.Id),
					new OleDbParameter("@p_devid", (object)model.DevID),
					new OleDbParameter("@p_olddoorid", (object)model.DoorId)};
			int rows=DbHelperOleDb.ExecuteSql(strSql,parameters);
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
        /// 获取最大的Id
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("ID", "ReaderProperty");
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // MachineAlias and DoorID are joined with the Access & operator, so alias "Gate" with
            // door 2 gives doorName "Gate_2". ch and res are constant columns, and the inner join
            // drops readers whose device has no Machines row.
            strSql.Append("SELECT  [Machines].[MachineAlias]&'_'& [ReaderProperty].[DoorID] as doorName, 'F' as ch ,\r\n[ReaderProperty].[DoorID] as doorId ,[ReaderProperty].[Address] as Rs, [ReaderProperty].[ID],Disable,InOut,VerifyType, [Machines].[MachineAlias] as machineName  ,'' as res , DevID, [ReaderProperty].Type\r\nFROM [ReaderProperty] INNER JOIN [Machines] ON [Machines].[id] = [ReaderProperty].[DevID] \r\n");
            // strWhere must not be null; it becomes a WHERE clause placed before the ORDER BY on
            // ReaderProperty.ID.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString() + " order by [ReaderProperty].[ID] ");
        }
	}
}
