/*
 * Reads and writes employee rows in the USERINFO table through OLE DB and maps each row to and
 * from the UserInfo model. Single-row writes build parameterised SQL and send it to DbHelperOleDb.
 * The list overloads of Add and Update instead walk an ADODB recordset one row at a time. Two
 * rules run through every write and read: the global AccCommon.IsECardTong flag decides whether
 * the password lives in MVerifyPass or PASSWORD, and a privilege of 14 is stored as 3 and read
 * back as 14. Deletes also clear the user's rows in the linked card, access-level, fingerprint and
 * finger-vein tables, and the listing queries join departments and count each user's templates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Utils;
using System.IO;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:UserInfoDal
    /// </summary>
    public class UserInfoDal : IUserInfo
    {
        /// <summary>
        /// The class holds no fields. Every method builds its own statement and runs it through the
        /// static helpers, so one instance can be shared and calls need no set-up order.
        /// </summary>
        public UserInfoDal()
        { }
        #region BasicMethod

        public int GetMaxId()
        {
            // Asks the helper for the largest USERID in USERINFO. What an empty table yields is
            // decided by DbHelperOleDb.GetMaxID, not here.
            return DbHelperOleDb.GetMaxID("USERID", "USERINFO");
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int USERID)
        {
            StringBuilder strSql = new StringBuilder();
            // The count query goes to DbHelperOleDb.Exists, which turns it into the bool. The
            // 4-byte Integer parameter matches the int key.
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where USERID=@p_USERID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
            parameters[0].Value = USERID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该人员编号
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool ExistsBadgenumber(string number)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // The parameter is named @p_USERID although it carries a badge number. OLE DB binds
            // parameters by position, not by name, so the one value lands in the only placeholder
            // either way.
            strSql.Append(" where Badgenumber=@p_USERID");
            OleDbParameter[] parameters = {			
                                             new OleDbParameter("@p_USERID", OleDbType.VarChar,20)		};
            // The badge number is passed exactly as given, with no trimming, and is bound as
            // VarChar with a size of 20, the same size Add uses for Badgenumber.
            parameters[0].Value = number;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 是否存在该身份证号
        /// </summary>
        /// <param name="IDnumber"></param>
        /// <returns></returns>
        public bool ExistsIdentitycard(string IDnumber)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // The identity card number is compared as given, with no trimming or case change here,
            // using a VarChar parameter sized 50 like the one in Add.
            strSql.Append(" where identitycard=@p_identitycard");
            OleDbParameter[] parameters = {			
                                             new OleDbParameter("@p_identitycard", OleDbType.VarChar,50)		};
            parameters[0].Value = IDnumber;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 是否存在该卡号
		/// </summary>
        /// <returns></returns>
        public bool ExistsCardNo(string cardno)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where CardNo=@p_CardNo");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_CardNo", OleDbType.VarChar)			};
            parameters[0].Value = cardno;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        public int GetUserID(string number)
        {
            // Looks up USERID by badge number using an inline literal instead of a parameter.
            // Single quotes are doubled and null becomes an empty string, so O'Neil is sent as
            // 'O''Neil'.
            StringBuilder strSql = new StringBuilder();

            strSql.Append("select USERID");
            strSql.Append(" FROM USERINFO ");
            strSql.Append(" where Badgenumber='" + (number ?? "").Replace("'", "''") + "'");


            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // A missing row (null) and a NULL column (DBNull) both give -1, so callers test for
            // -1. Any other value is converted through its text form by int.Parse.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return -1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 照片字段是否为图片
        /// </summary>
        /// <returns></returns>
        private bool IsPicture(OBMEVAN.Data.Model.UserInfo model)
        {
            // Only the first two bytes of Photo are read, and the photo counts as absent when both
            // are zero. Byte 0 prints as "0", so only the pair 0,0 gives "00"; a first byte of 255
            // gives "255…" and passes. An array shorter than two bytes makes ReadByte throw, and a
            // null Photo makes the MemoryStream constructor throw. Both land in the catch and
            // return false.
            try
            {
                MemoryStream ms = new MemoryStream(model.Photo);
                BinaryReader bt = new BinaryReader(ms);
                byte[] by = new byte[2];
                byte b;
                b = bt.ReadByte();
                by[0] = b;
                string sbit = b.ToString();

                b = bt.ReadByte();
                by[1] = b;
                sbit += b.ToString();
                bt.Close();
                if (sbit == "00")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        public bool ExistsDept(int deptID)
        {
            // Tells whether any user row still has DEFAULTDEPTID equal to deptID. The Integer
            // parameter has no size, which the provider infers.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where DEFAULTDEPTID=@p_DEFAULTDEPTID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_DEFAULTDEPTID", OleDbType.Integer)			};
            parameters[0].Value = deptID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.UserInfo model)
        {

            // Builds one INSERT. Its column list, its placeholder list and the parameters array
            // below must stay in the same order, because OLE DB fills placeholders by position.
            // Adding a column means changing all three at the same index.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into USERINFO(");
            strSql.Append("Badgenumber,SSN,Name,Gender,TITLE,PAGER,BIRTHDAY,HIREDDAY,street,CITY,STATE,ZIP,");
            strSql.Append("OPHONE,FPHONE,DEFAULTDEPTID,HOLIDAY,MINZU,PHOTO,CardNo,status,lastname,");
            strSql.Append("AccGroup,TimeZones,identitycard,Education,morecard_group_id,acc_startdate,acc_enddate,");
            strSql.Append("birthplace,Political,contry,hiretype,email,homeaddress,emptype,privilege");
            // The last column depends on AccCommon.IsECardTong. When it equals 1 the password goes
            // to MVerifyPass; otherwise it goes to PASSWORD, which is bracketed because PASSWORD
            // is a reserved word in Jet SQL.
            strSql.Append(Model.AccCommon.IsECardTong == 1 ? ",MVerifyPass" : ",[PASSWORD]");
            strSql.Append(") values (");
            strSql.Append("@p_Badgenumber,@p_SSN,@p_Name,@p_Gender,@p_TITLE,@p_PAGER,@p_BIRTHDAY,@p_HIREDDAY,@p_street,@p_CITY,@p_STATE,@p_ZIP,");
            strSql.Append("@p_OPHONE,@p_FPHONE,@p_DEFAULTDEPTID,@p_HOLIDAY,@p_MINZU,@p_PHOTO,@p_CardNo,@p_status,@p_lastname,");
            strSql.Append("@p_AccGroup,@p_TimeZones,@p_identitycard,@p_Education,@p_morecard_group_id,@p_acc_startdate,@p_acc_enddate,");
            strSql.Append("@p_birthplace,@p_Political,@p_contry,@p_hiretype,@p_email,@p_homeaddress,@p_emptype,@p_privilege");
            strSql.Append(Model.AccCommon.IsECardTong == 1 ? ",@p_MVerifyPass" : ",@p_PASSWORD");
            strSql.Append(")");

            // The flag is tested three times: for the column, for the placeholder and for the last
            // parameter below. The statement only lines up when all three tests take the same
            // branch.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Badgenumber", OleDbType.VarChar,20),
					new OleDbParameter("@p_SSN", OleDbType.VarChar,20),
					new OleDbParameter("@p_Name", OleDbType.VarChar,50),
					new OleDbParameter("@p_Gender", OleDbType.VarChar,8),
					new OleDbParameter("@p_TITLE", OleDbType.VarChar,20),
					new OleDbParameter("@p_PAGER", OleDbType.VarChar,20),
					new OleDbParameter("@p_BIRTHDAY", OleDbType.Date),
					new OleDbParameter("@p_HIREDDAY", OleDbType.Date),
					new OleDbParameter("@p_street", OleDbType.VarChar,80),
					new OleDbParameter("@p_CITY", OleDbType.VarChar,50),
					new OleDbParameter("@p_STATE", OleDbType.VarChar,50),
					new OleDbParameter("@p_ZIP", OleDbType.VarChar,50),
					new OleDbParameter("@p_OPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_FPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_DEFAULTDEPTID", OleDbType.Integer),
					new OleDbParameter("@p_HOLIDAY", OleDbType.SmallInt),
					new OleDbParameter("@p_MINZU", OleDbType.VarChar,8),
					new OleDbParameter("@p_PHOTO", OleDbType.Binary),
					new OleDbParameter("@p_CardNo", OleDbType.VarChar,20),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_lastname", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccGroup", OleDbType.Integer,4),
					new OleDbParameter("@p_TimeZones", OleDbType.VarChar,50),
					new OleDbParameter("@p_identitycard", OleDbType.VarChar,50),
					new OleDbParameter("@p_Education", OleDbType.VarChar,50),
					new OleDbParameter("@p_morecard_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acc_startdate", OleDbType.Date),
					new OleDbParameter("@p_acc_enddate", OleDbType.Date),
					new OleDbParameter("@p_birthplace", OleDbType.VarChar,50),
					new OleDbParameter("@p_Political", OleDbType.VarChar,50),
					new OleDbParameter("@p_contry", OleDbType.VarChar,50),
					new OleDbParameter("@p_hiretype", OleDbType.Integer,4),
					new OleDbParameter("@p_email", OleDbType.VarChar,50),
					new OleDbParameter("@p_homeaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_emptype", OleDbType.Integer,4),
					new OleDbParameter("@p_privilege", OleDbType.Integer,4),
					Model.AccCommon.IsECardTong == 1? new OleDbParameter("@p_MVerifyPass", OleDbType.VarChar,20): new OleDbParameter("@p_PASSWORD", OleDbType.VarChar,20)};
            parameters[0].Value = model.BadgeNumber;
            // Blank strings are normalised before binding. An empty or null SSN is stored as "0",
            // and most text fields below are stored as "" instead of NULL.
            if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
            {
                parameters[1].Value = "0";
            }
            else
            {
                parameters[1].Value = model.SSN;
            }
            if (model.Name == null || string.IsNullOrEmpty(model.Name))
            {
                parameters[2].Value = "";
            }
            else
            {
                parameters[2].Value = model.Name;
            }
            if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
            {
                parameters[3].Value = "";
            }
            else
            {
                parameters[3].Value = model.Gender;
            }
            if (model.Title == null || string.IsNullOrEmpty(model.Title))
            {
                parameters[4].Value = "";
            }
            else
            {
                parameters[4].Value = model.Title;
            }
            if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
            {
                parameters[5].Value = "";
            }
            else
            {
                parameters[5].Value = model.Pager;
            }
            // Dates are bound with OleDbType.Date exactly as they are on the model, with none of
            // the substitution applied to text fields.
            parameters[6].Value = model.Birthday;
            parameters[7].Value = model.HiredDay;
            if (model.Street == null || string.IsNullOrEmpty(model.Street))
            {
                parameters[8].Value = "";
            }
            else
            {
                parameters[8].Value = model.Street;
            }
            if (model.City == null || string.IsNullOrEmpty(model.City))
            {
                parameters[9].Value = "";
            }
            else
            {
                parameters[9].Value = model.City;
            }
            if (model.State == null || string.IsNullOrEmpty(model.State))
            {
                parameters[10].Value = "";
            }
            else
            {
                parameters[10].Value = model.State;
            }
            if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
            {
                parameters[11].Value = "";
            }
            else
            {
                parameters[11].Value = model.Zip;
            }
            if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
            {
                parameters[12].Value = "";
            }
            else
            {
                parameters[12].Value = model.OPhone;
            }
            if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
            {
                parameters[13].Value = "";
            }
            else
            {
                parameters[13].Value = model.FPhone;
            }
            // The department id and holiday values go in unchanged; HOLIDAY is bound as SmallInt,
            // matching the short that DataConvert parses when reading it back.
            parameters[14].Value = model.DefaultDeptId;
            parameters[15].Value = model.HoliDay;
            if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
            {
                parameters[16].Value = "";
            }
            else
            {
                parameters[16].Value = model.MinZu;
            }
            // The photo is stored only when it passes IsPicture. A null array, or one starting
            // with two zero bytes, is written as DBNull, so reading the row back leaves Photo
            // unset.
            if (model.Photo == null)
            {
                parameters[17].Value = DBNull.Value;
            }
            else
            {
                if (!this.IsPicture(model))
                {
                    parameters[17].Value = DBNull.Value;
                }
                else
                {
                    parameters[17].Value = model.Photo;
                }
            }
            // From here on, values are bound as they stand on the model, with no blank-to-default
            // substitution. A null string here reaches the provider as it is.
            parameters[18].Value = model.CardNo;
            parameters[19].Value = model.Status;
            parameters[20].Value = model.LastName;
            parameters[21].Value = model.AccGroup;
            parameters[22].Value = model.TimeZones;
            parameters[23].Value = model.IdentityCard;
            parameters[24].Value = model.Education;
            parameters[25].Value = model.MorecardGroupId;
            parameters[26].Value = model.AccStartDate;
            parameters[27].Value = model.AccEndDate;
            parameters[28].Value = model.BirthPlace;
            parameters[29].Value = model.Political;
            parameters[30].Value = model.Contry;
            parameters[31].Value = model.HireType;
            parameters[32].Value = model.Email;
            parameters[33].Value = model.HomeAddress;
            parameters[34].Value = model.EmpType;
            //新增加usb考勤机
            if (model.Privilege == 14)
            {
                // A privilege of 14 is written as 3. DataConvert turns a stored 3 back into 14, so
                // a user saved with 14 reads back as 14, and one saved with 3 also reads back as
                // 14.
                parameters[35].Value = 3;
            }
            else
            {
                parameters[35].Value = model.Privilege;
            }
            // A null password is stored as an empty string in whichever column the flag selected
            // above.
            if (Model.AccCommon.IsECardTong == 1)
            {
                parameters[36].Value = model.MVerifyPass ?? "";
            }
            else
            {
                parameters[36].Value = model.PassWord ?? "";
            }
            // Returns what DbHelperOleDb.ExecuteSql reports for the INSERT. The new USERID is not
            // returned; GetUserID can find it later by badge number.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        public int Add(List<OBMEVAN.Data.Model.UserInfo> list)
        {
            // A null or empty list returns 0 before any connection is opened.
            if (list == null || list.Count <= 0)
            {
                return 0;
            }
            // Uses an ADODB connection built from DbHelperADODB.ConnectionString instead of OleDb
            // commands. Every model is appended through one keyset recordset opened on the whole
            // UserInfo table.
            string strConn = DbHelperADODB.ConnectionString;
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Recordset rst = new ADODB.Recordset();
            int result = 0;
            try
            { 
                cnn.Open(strConn, "", "", 0);
                // Option 2 is adCmdTable, so "UserInfo" is read as a table name. The keyset cursor
                // with optimistic locking lets AddNew and Update write rows through the recordset.
                rst.Open("UserInfo", cnn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);

                // Type.Missing fills the optional COM arguments of AddNew and Update. Each record
                // therefore takes its values from the field assignments made between those two
                // calls.
                object result2 = Type.Missing;
                foreach (OBMEVAN.Data.Model.UserInfo model in list)
                {
                    // AddNew starts a blank record, and every field assignment up to rst.Update
                    // belongs to it. Update must therefore stay the last step of each pass.
                    rst.AddNew(result2, result2);
                    rst.Fields["Badgenumber"].Value = model.BadgeNumber;
                    // Field defaults follow the single-row Add: an empty SSN becomes "0" and most
                    // empty text fields become "". Name is written as it is on both branches.
                    if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                    {
                        rst.Fields["SSN"].Value = "0";
                    }
                    else
                    {
                        rst.Fields["SSN"].Value = model.SSN;
                    }
                    if (model.Name == null || string.IsNullOrEmpty(model.Name))
                    {
                        rst.Fields["Name"].Value = model.Name;
                    }
                    else
                    {
                        rst.Fields["Name"].Value = model.Name;
                    }
                    if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                    {
                        rst.Fields["Gender"].Value = "";
                    }
                    else
                    {
                        rst.Fields["Gender"].Value = model.Gender;
                    }
                    if (model.Title == null || string.IsNullOrEmpty(model.Title))
                    {
                        rst.Fields["TITLE"].Value = "";
                    }
                    else
                    {
                        rst.Fields["TITLE"].Value = model.Title;
                    }
                    if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                    {
                        rst.Fields["PAGER"].Value = "";
                    }
                    else
                    {
                        rst.Fields["PAGER"].Value = model.Pager;
                    }
                    rst.Fields["BIRTHDAY"].Value = model.Birthday;
                    rst.Fields["HIREDDAY"].Value = model.HiredDay;
                    if (model.Street == null || string.IsNullOrEmpty(model.Street))
                    {
                        rst.Fields["street"].Value = "";
                    }
                    else
                    {
                        rst.Fields["street"].Value = model.Street;
                    }
                    if (model.City == null || string.IsNullOrEmpty(model.City))
                    {
                        rst.Fields["CITY"].Value = "";
                    }
                    else
                    {
                        rst.Fields["CITY"].Value = model.City;
                    }
                    if (model.State == null || string.IsNullOrEmpty(model.State))
                    {
                        rst.Fields["STATE"].Value = "";
                    }
                    else
                    {
                        rst.Fields["STATE"].Value = model.State;
                    }
                    if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                    {
                        rst.Fields["ZIP"].Value = "";
                    }
                    else
                    {
                        rst.Fields["ZIP"].Value = model.Zip;
                    }
                    if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                    {
                        rst.Fields["OPHONE"].Value = "";
                    }
                    else
                    {
                        rst.Fields["OPHONE"].Value = model.OPhone;
                    }
                    if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                    {
                        rst.Fields["FPHONE"].Value = "";
                    }
                    else
                    {
                        rst.Fields["FPHONE"].Value = model.FPhone;
                    }
                    rst.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                    rst.Fields["HOLIDAY"].Value = model.HoliDay;
                    if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                    {
                        rst.Fields["MINZU"].Value = "";
                    }
                    else
                    {
                        rst.Fields["MINZU"].Value = model.MinZu;
                    }
                    // Only one password column is written, chosen by IsECardTong as in the
                    // single-row Add. A null password is stored as "".
                    if (Model.AccCommon.IsECardTong == 1)
                    {
                        rst.Fields["MVerifyPass"].Value = model.MVerifyPass ?? "";
                    }
                    else
                    {
                        rst.Fields["PASSWORD"].Value = model.PassWord ?? "";
                    }
                    // The photo follows the same IsPicture rule as the single-row Add, so a null
                    // array or one starting with two zero bytes becomes DBNull.
                    if (model.Photo == null)
                    {
                        rst.Fields["PHOTO"].Value = DBNull.Value;
                    }
                    else
                    {
                        if (!this.IsPicture(model))
                        {
                            rst.Fields["PHOTO"].Value = DBNull.Value;
                        }
                        else
                        {
                            rst.Fields["PHOTO"].Value = model.Photo;
                        }
                    }
                    rst.Fields["CardNo"].Value = model.CardNo;
                    rst.Fields["status"].Value = model.Status;
                    rst.Fields["lastname"].Value = model.LastName;
                    rst.Fields["AccGroup"].Value = model.AccGroup;
                    rst.Fields["TimeZones"].Value = model.TimeZones;
                    rst.Fields["identitycard"].Value = model.IdentityCard;
                    rst.Fields["Education"].Value = model.Education;
                    rst.Fields["morecard_group_id"].Value = model.MorecardGroupId;
                    rst.Fields["acc_startdate"].Value = model.AccStartDate;
                    rst.Fields["acc_enddate"].Value = model.AccEndDate;
                    rst.Fields["birthplace"].Value = model.BirthPlace;
                    rst.Fields["Political"].Value = model.Political;
                    rst.Fields["contry"].Value = model.Contry;
                    rst.Fields["hiretype"].Value = model.HireType;
                    rst.Fields["email"].Value = model.Email;
                    rst.Fields["homeaddress"].Value = model.HomeAddress;
                    rst.Fields["emptype"].Value = model.EmpType;
                    //新增加usb考勤机
                    if (model.Privilege == 14)
                    {
                        // The same privilege mapping as the single-row Add: 14 is stored as 3.
                        rst.Fields["privilege"].Value = 3;
                    }
                    else
                    {
                        rst.Fields["privilege"].Value = model.Privilege;
                    }

                    // Update writes the record, and result counts the records written. That count
                    // is what the method returns on success.
                    rst.Update(result2, result2);

                    result++;
                }
                rst.Close();
                cnn.Close();
                return result;
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and the method returns 0. Rows before the
                // failing one were already written by their own Update calls, so a result of 0
                // does not prove that nothing was saved.
                LogServer.WriteLog("Add UserList Failed:" + ex.Message, true);
            }
            return 0;
        }
        private static string ToIdList(string idList)
        {
            // Normalises a comma-separated id list by parsing each part as an int, so " 3, 07,,12"
            // becomes "3,7,12". Empty parts are dropped, and null or blank input gives "". A part
            // that is not an integer makes int.Parse throw a FormatException before any SQL runs.
            // The result holds only digits, minus signs and commas when it is spliced into IN
            // (...) clauses.
            List<string> ids = new List<string>();
            foreach (string part in (idList ?? "").Split(','))
            {
                string s = part.Trim();
                if (s.Length == 0)
                {
                    continue;
                }
                ids.Add(int.Parse(s).ToString());
            }
            return string.Join(",", ids.ToArray());
        }

        public void AddMutilGroup(int groupid, string userIDlist)
        {
            // ToIdList runs first, so a bad id throws before the update is sent. groupid is an
            // int, so both values are concatenated straight into the statement.
            userIDlist = ToIdList(userIDlist);
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=" + groupid.ToString() + "");
            strSql.Append(" where USERID in(" + userIDlist + ") ");

            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        
        public void DelMutilGroup(int groupid)
        {
            // Detaches every user from one group by resetting morecard_group_id to 0 where it
            // equals groupid. DeleteGroupID(int) sends the same statement.
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=0 ");
            strSql.Append(" where morecard_group_id =" + groupid.ToString() + " ");

            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        public void DelMutilGroup(string userIDlist)
        {
            // Resets morecard_group_id to 0 only for the listed users, whatever group each of them
            // was in.
            userIDlist = ToIdList(userIDlist);
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=0 ");
            strSql.Append(" where USERID in(" + userIDlist + ") ");

            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.UserInfo model)
        {
            // Unlike Add, this SET list puts the password column before PHOTO, and the parameters
            // array below follows that order. OLE DB binds by position, so each value's array
            // index must match its place in the SQL, with @p_USERID last for the WHERE clause.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update USERINFO set ");
            strSql.Append("Badgenumber=@p_Badgenumber,");
            strSql.Append("SSN=@p_SSN,");
            strSql.Append("Name=@p_Name,");
            strSql.Append("Gender=@p_Gender,");
            strSql.Append("TITLE=@p_TITLE,");
            strSql.Append("PAGER=@p_PAGER,");
            strSql.Append("BIRTHDAY=@p_BIRTHDAY,");
            strSql.Append("HIREDDAY=@p_HIREDDAY,");
            strSql.Append("street=@p_street,");
            strSql.Append("CITY=@p_CITY,");
            strSql.Append("STATE=@p_STATE,");
            strSql.Append("ZIP=@p_ZIP,");
            strSql.Append("OPHONE=@p_OPHONE,");
            strSql.Append("FPHONE=@p_FPHONE,");
            strSql.Append("DEFAULTDEPTID=@p_DEFAULTDEPTID,");
            strSql.Append("HOLIDAY=@p_HOLIDAY,");
            strSql.Append("MINZU=@p_MINZU,");
            strSql.Append(Model.AccCommon.IsECardTong == 1 ? "[MVerifyPass]=@p_MVerifyPass," : "[PASSWORD]=@p_PASSWORD,");
            strSql.Append("PHOTO=@p_PHOTO,");
            strSql.Append("CardNo=@p_CardNo,");
            strSql.Append("status=@p_status,");
            strSql.Append("lastname=@p_lastname,");
            strSql.Append("AccGroup=@p_AccGroup,");
            strSql.Append("TimeZones=@p_TimeZones,");
            strSql.Append("identitycard=@p_identitycard,");
            strSql.Append("Education=@p_Education,");
            strSql.Append("morecard_group_id=@p_morecard_group_id,");
            strSql.Append("acc_startdate=@p_acc_startdate,");
            strSql.Append("acc_enddate=@p_acc_enddate,");
            strSql.Append("birthplace=@p_birthplace,");
            strSql.Append("Political=@p_Political,");
            strSql.Append("contry=@p_contry,");
            strSql.Append("hiretype=@p_hiretype,");
            strSql.Append("email=@p_email,");
            strSql.Append("homeaddress=@p_homeaddress,");
            strSql.Append("emptype=@p_emptype,");
            strSql.Append("privilege=@p_privilege");
            strSql.Append(" where USERID=@p_USERID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Badgenumber", OleDbType.VarChar,20),
					new OleDbParameter("@p_SSN", OleDbType.VarChar,20),
					new OleDbParameter("@p_Name", OleDbType.VarChar,50),
					new OleDbParameter("@p_Gender", OleDbType.VarChar,8),
					new OleDbParameter("@p_TITLE", OleDbType.VarChar,20),
					new OleDbParameter("@p_PAGER", OleDbType.VarChar,20),
					new OleDbParameter("@p_BIRTHDAY", OleDbType.Date),
					new OleDbParameter("@p_HIREDDAY", OleDbType.Date),
					new OleDbParameter("@p_street", OleDbType.VarChar,80),
					new OleDbParameter("@p_CITY", OleDbType.VarChar,50),
					new OleDbParameter("@p_STATE", OleDbType.VarChar,50),
					new OleDbParameter("@p_ZIP", OleDbType.VarChar,50),
					new OleDbParameter("@p_OPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_FPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_DEFAULTDEPTID", OleDbType.Integer),
					new OleDbParameter("@p_HOLIDAY", OleDbType.SmallInt),
					new OleDbParameter("@p_MINZU", OleDbType.VarChar,8),
					new OleDbParameter(Model.AccCommon.IsECardTong == 1 ? "@p_MVerifyPass" : "@p_PASSWORD", OleDbType.VarChar,20),
					new OleDbParameter("@p_PHOTO", OleDbType.Binary),
					new OleDbParameter("@p_CardNo", OleDbType.VarChar,20),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_lastname", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccGroup", OleDbType.Integer,4),
					new OleDbParameter("@p_TimeZones", OleDbType.VarChar,50),
					new OleDbParameter("@p_identitycard", OleDbType.VarChar,50),
					new OleDbParameter("@p_Education", OleDbType.VarChar,50),
					new OleDbParameter("@p_morecard_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acc_startdate", OleDbType.Date),
					new OleDbParameter("@p_acc_enddate", OleDbType.Date),
					new OleDbParameter("@p_birthplace", OleDbType.VarChar,50),
					new OleDbParameter("@p_Political", OleDbType.VarChar,50),
					new OleDbParameter("@p_contry", OleDbType.VarChar,50),
					new OleDbParameter("@p_hiretype", OleDbType.Integer,4),
					new OleDbParameter("@p_email", OleDbType.VarChar,50),
					new OleDbParameter("@p_homeaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_emptype", OleDbType.Integer,4),
					new OleDbParameter("@p_privilege", OleDbType.Integer,4),
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)};
            // Text values are bound exactly as they are on the model, without the blank-to-"0" or
            // blank-to-"" substitution that Add performs.
            parameters[0].Value = model.BadgeNumber;
            parameters[1].Value = model.SSN;
            parameters[2].Value = model.Name;
            parameters[3].Value = model.Gender;
            parameters[4].Value = model.Title;
            parameters[5].Value = model.Pager;
            parameters[6].Value = model.Birthday;
            parameters[7].Value = model.HiredDay;
            parameters[8].Value = model.Street;
            parameters[9].Value = model.City;
            parameters[10].Value = model.State;
            parameters[11].Value = model.Zip;
            parameters[12].Value = model.OPhone;
            parameters[13].Value = model.FPhone;
            parameters[14].Value = model.DefaultDeptId;
            parameters[15].Value = model.HoliDay;
            parameters[16].Value = model.MinZu;
            // The password sits at index 17, matching its place in the SET list, and a null
            // password becomes "".
            if (Model.AccCommon.IsECardTong == 1)
            {
                parameters[17].Value = model.MVerifyPass ?? "";
            }
            else
            {
                parameters[17].Value = model.PassWord ?? "";
            }
            // The photo is at index 18 and follows the IsPicture rule. A photo that fails the
            // check overwrites the stored one with NULL.
            if (model.Photo == null)
            {
                parameters[18].Value = DBNull.Value;
            }
            else
            {
                if (!this.IsPicture(model))
                {
                    parameters[18].Value = DBNull.Value;
                }
                else
                {
                    parameters[18].Value = model.Photo;
                }
            }
            parameters[19].Value = model.CardNo;
            parameters[20].Value = model.Status;
            parameters[21].Value = model.LastName;
            parameters[22].Value = model.AccGroup;
            parameters[23].Value = model.TimeZones;
            parameters[24].Value = model.IdentityCard;
            parameters[25].Value = model.Education;
            parameters[26].Value = model.MorecardGroupId;
            parameters[27].Value = model.AccStartDate;
            parameters[28].Value = model.AccEndDate;
            parameters[29].Value = model.BirthPlace;
            parameters[30].Value = model.Political;
            parameters[31].Value = model.Contry;
            parameters[32].Value = model.HireType;
            parameters[33].Value = model.Email;
            parameters[34].Value = model.HomeAddress;
            parameters[35].Value = model.EmpType;
            //新增加usb考勤机
            if (model.Privilege == 14)
            {
                // The same mapping as Add: 14 is stored as 3, and DataConvert reads it back as 14.
                parameters[36].Value = 3;
            }
            else
            {
                parameters[36].Value = model.Privilege;
            }

            // USERID only selects the row; this method never changes it.
            parameters[37].Value = model.UserId;

            int result = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // True means at least one row matched USERID. An unknown id updates nothing and
            // returns false.
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool Update(List<OBMEVAN.Data.Model.UserInfo> list)
        {
            int result = 0;
            // Returns false for a null or empty list, on any exception, and when none of the
            // listed USERIDs exists. It returns true when at least one row was rewritten.
            if (list == null || list.Count <= 0)
            {
                return false;
            }
            string strConn = DbHelperADODB.ConnectionString;
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Recordset rst = new ADODB.Recordset();
            try
            {
                cnn.Open(strConn, "", "", 0);

                object result2 = Type.Missing;
                // Each model gets its own query with its int UserId formatted in. For example,
                // UserId 42 gives "Select * from UserInfo where userid=42".
                string sqlWhere = "Select * from UserInfo where userid={0}";
                foreach (OBMEVAN.Data.Model.UserInfo model in list)
                {
                    // The one recordset object is reused across models, so a recordset left open
                    // by the previous pass is closed before Open is called again.
                    if (rst != null && rst.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    {
                        rst.Close();
                    }

                    // Option 1 is adCmdText, so the string runs as SQL. The keyset cursor with
                    // optimistic locking makes the selected row editable.
                    rst.Open(string.Format(sqlWhere, model.UserId), cnn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 1);
                    // A row exists unless BOF and EOF are both true. Users that are not found are
                    // skipped without error and do not count toward result.
                    if (!rst.BOF || !rst.EOF)
                    {
                        rst.MoveFirst();
                        rst.Fields["Badgenumber"].Value = model.BadgeNumber;
                        // The field defaults match the bulk Add: an empty SSN becomes "0" and most
                        // blank text fields become "". The user's other columns are all
                        // overwritten with the model's values.
                        if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                        {
                            rst.Fields["SSN"].Value = "0";
                        }
                        else
                        {
                            rst.Fields["SSN"].Value = model.SSN;
                        }
                        if (model.Name == null || string.IsNullOrEmpty(model.Name))
                        {
                            rst.Fields["Name"].Value = model.Name;
                        }
                        else
                        {
                            rst.Fields["Name"].Value = model.Name;
                        }
                        if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                        {
                            rst.Fields["Gender"].Value = "";
                        }
                        else
                        {
                            rst.Fields["Gender"].Value = model.Gender;
                        }
                        if (model.Title == null || string.IsNullOrEmpty(model.Title))
                        {
                            rst.Fields["TITLE"].Value = "";
                        }
                        else
                        {
                            rst.Fields["TITLE"].Value = model.Title;
                        }
                        if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                        {
                            rst.Fields["PAGER"].Value = "";
                        }
                        else
                        {
                            rst.Fields["PAGER"].Value = model.Pager;
                        }
                        rst.Fields["BIRTHDAY"].Value = model.Birthday;
                        rst.Fields["HIREDDAY"].Value = model.HiredDay;
                        if (model.Street == null || string.IsNullOrEmpty(model.Street))
                        {
                            rst.Fields["street"].Value = "";
                        }
                        else
                        {
                            rst.Fields["street"].Value = model.Street;
                        }
                        if (model.City == null || string.IsNullOrEmpty(model.City))
                        {
                            rst.Fields["CITY"].Value = "";
                        }
                        else
                        {
                            rst.Fields["CITY"].Value = model.City;
                        }
                        if (model.State == null || string.IsNullOrEmpty(model.State))
                        {
                            rst.Fields["STATE"].Value = "";
                        }
                        else
                        {
                            rst.Fields["STATE"].Value = model.State;
                        }
                        if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                        {
                            rst.Fields["ZIP"].Value = "";
                        }
                        else
                        {
                            rst.Fields["ZIP"].Value = model.Zip;
                        }
                        if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                        {
                            rst.Fields["OPHONE"].Value = "";
                        }
                        else
                        {
                            rst.Fields["OPHONE"].Value = model.OPhone;
                        }
                        if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                        {
                            rst.Fields["FPHONE"].Value = "";
                        }
                        else
                        {
                            rst.Fields["FPHONE"].Value = model.FPhone;
                        }
                        rst.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                        rst.Fields["HOLIDAY"].Value = model.HoliDay;
                        if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                        {
                            rst.Fields["MINZU"].Value = "";
                        }
                        else
                        {
                            rst.Fields["MINZU"].Value = model.MinZu;
                        }
                        if (Model.AccCommon.IsECardTong == 1)
                        {
                            rst.Fields["MVerifyPass"].Value = model.MVerifyPass ?? "";
                        }
                        else
                        {
                            rst.Fields["PASSWORD"].Value = model.PassWord ?? "";
                        }
                        if (model.Photo == null)
                        {
                            rst.Fields["PHOTO"].Value = DBNull.Value;
                        }
                        else
                        {
                            if (!this.IsPicture(model))
                            {
                                rst.Fields["PHOTO"].Value = DBNull.Value;
                            }
                            else
                            {
                                rst.Fields["PHOTO"].Value = model.Photo;
                            }
                        }
                        rst.Fields["CardNo"].Value = model.CardNo;
                        rst.Fields["status"].Value = model.Status;
                        rst.Fields["lastname"].Value = model.LastName;
                        rst.Fields["AccGroup"].Value = model.AccGroup;
                        rst.Fields["TimeZones"].Value = model.TimeZones;
                        rst.Fields["identitycard"].Value = model.IdentityCard;
                        rst.Fields["Education"].Value = model.Education;
                        rst.Fields["morecard_group_id"].Value = model.MorecardGroupId;
                        rst.Fields["acc_startdate"].Value = model.AccStartDate;
                        rst.Fields["acc_enddate"].Value = model.AccEndDate;
                        rst.Fields["birthplace"].Value = model.BirthPlace;
                        rst.Fields["Political"].Value = model.Political;
                        rst.Fields["contry"].Value = model.Contry;
                        rst.Fields["hiretype"].Value = model.HireType;
                        rst.Fields["email"].Value = model.Email;
                        rst.Fields["homeaddress"].Value = model.HomeAddress;
                        rst.Fields["emptype"].Value = model.EmpType;
                        //新增加usb考勤机
                        if (model.Privilege == 14)
                        {
                            rst.Fields["privilege"].Value = 3;
                        }
                        else
                        {
                            rst.Fields["privilege"].Value = model.Privilege;
                        }

                        // Update writes the edited row. The recordset is then closed at once, so
                        // the next pass opens it fresh for another user.
                        rst.Update(result2, result2);

                        result++;

                        rst.Close();
                    }

                }
                // Closes whatever is still open after the loop, such as the recordset left over
                // when the last user was not found.
                if (rst != null && rst.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    rst.Close();
                }
                if (cnn != null && cnn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    cnn.Close();
                }
            }
            catch (Exception)
            {
                // On failure both objects are closed if they are open, and false is returned. Rows
                // written before the failure stay written.
                if (rst != null && rst.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    rst.Close();
                }
                if (cnn != null && cnn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    cnn.Close();
                }
                return false;
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //批量修改用户信息
        public int UpdateFields(string FieldValues, string filter)
        {
            // Both arguments are spliced in as raw SQL. FieldValues "status=1" with filter
            // "DEFAULTDEPTID=2" gives "update userinfo set status=1  where DEFAULTDEPTID=2". An
            // empty or null filter drops the WHERE clause, so every row changes. The return value
            // is the helper's affected-row count.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update userinfo set {0} {1}",
                FieldValues,
                string.IsNullOrEmpty(filter) ? "" : " where " + filter);

            int result = DbHelperOleDb.ExecuteSql(strSql.ToString());
            return result;
        }

        public void DeleteGroupID(int groupId)
        {
            StringBuilder strSql = new StringBuilder();
            // Sends the same statement as DelMutilGroup(int): users in the given group go back to
            // group 0.
            strSql.Append("update USERINFO set morecard_group_id=0 where  morecard_group_id=" + groupId.ToString() + "");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        public void DeleteGroupID()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no WHERE clause, so every user's morecard_group_id becomes 0.
            strSql.Append("update USERINFO set morecard_group_id=0 ");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int USERID)
        {

            // Deletes the USERINFO row first and clears the linked rows only when that row was
            // removed. An unknown USERID leaves the other tables alone and returns false.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            strSql.Append(" where USERID=@p_USERID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
            parameters[0].Value = USERID;

            int result = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (result > 0)
            {
                //人员与卡
                DbHelperOleDb.ExecuteSql("delete from personnel_issuecard where UserID_id=" + USERID.ToString() + " ");
                // The linked deletes run one after another as separate statements with the int id
                // concatenated in. Nothing here groups them, so a failure part way leaves the
                // earlier deletes in place.
                DbHelperOleDb.ExecuteSql("delete from acc_firstopen_emp where employee_id =" + USERID.ToString());
                //人员权限
                DbHelperOleDb.ExecuteSql("delete from acc_levelset_emp where employee_id=" + USERID.ToString());
                //指纹
                DbHelperOleDb.ExecuteSql("delete from TEMPLATE where USERID=" + USERID.ToString());

                DbHelperOleDb.ExecuteSql("delete from FingerVein where USERID=" + USERID.ToString());

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool DeleteList(string USERIDlist)
        {
            // ToIdList turns "5, 9" into "5,9" and throws on a non-numeric part before anything is
            // deleted.
            USERIDlist = ToIdList(USERIDlist);
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            strSql.Append(" where USERID in (" + USERIDlist + ")  ");
            // Unlike Delete, the linked tables below are cleared for every listed id whether or
            // not any USERINFO row was removed.
            int result = DbHelperOleDb.ExecuteSql(strSql.ToString());


            //人员权限
            DbHelperOleDb.ExecuteSql("delete from acc_levelset_emp where employee_id in (" + USERIDlist + ") ");
            //指纹
            DbHelperOleDb.ExecuteSql("delete from TEMPLATE where USERID in (" + USERIDlist + ") ");
            //人员与卡
            DbHelperOleDb.ExecuteSql("delete from personnel_issuecard where UserID_id in (" + USERIDlist + ") ");
            DbHelperOleDb.ExecuteSql("delete from acc_firstopen_emp where employee_id in (" + USERIDlist + ") ");
            DbHelperOleDb.ExecuteSql("delete from FingerVein where UserID in (" + USERIDlist + ") ");

            // The return value reflects only the USERINFO delete, not the linked-table deletes
            // that follow it.
            if (result > 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.UserInfo DataConvert(DataRow dr)
        {
            // Builds a model from one row and sets a property only when the column's text is not
            // empty. DBNull becomes "" through ToString, so NULL columns keep the model's
            // defaults. Every column read here, PASSWORD included, must exist in the row's table
            // or the indexer throws; only DEPTNAME is optional.
            OBMEVAN.Data.Model.UserInfo model = new OBMEVAN.Data.Model.UserInfo();
            if (dr["USERID"] != null && dr["USERID"].ToString() != "")
            {
                model.UserId = int.Parse(dr["USERID"].ToString());
            }
            if (dr["Badgenumber"] != null && dr["Badgenumber"].ToString() != "")
            {
                // Badge number, name, password and card number have CR and LF removed, so
                // "1001\r\n" becomes "1001".
                model.BadgeNumber = dr["Badgenumber"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (dr["SSN"] != null && dr["SSN"].ToString() != "")
            {
                model.SSN = dr["SSN"].ToString();
            }
            if (dr["Name"] != null && dr["Name"].ToString() != "")
            {
                model.Name = dr["Name"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (dr["Gender"] != null && dr["Gender"].ToString() != "")
            {
                // Gender is upper-cased and trimmed, so " m" becomes "M".
                model.Gender = dr["Gender"].ToString().ToUpper().Trim();
            }
            if (dr["TITLE"] != null && dr["TITLE"].ToString() != "")
            {
                model.Title = dr["TITLE"].ToString();
            }
            if (dr["PAGER"] != null && dr["PAGER"].ToString() != "")
            {
                model.Pager = dr["PAGER"].ToString();
            }
            if (dr["BIRTHDAY"] != null && dr["BIRTHDAY"].ToString() != "")
            {
                // Dates make a round trip through text with DateTime.Parse, so both the ToString
                // and the Parse step use the current culture's date format.
                model.Birthday = DateTime.Parse(dr["BIRTHDAY"].ToString());
            }
            if (dr["HIREDDAY"] != null && dr["HIREDDAY"].ToString() != "")
            {
                model.HiredDay = DateTime.Parse(dr["HIREDDAY"].ToString());
            }
            if (dr["street"] != null && dr["street"].ToString() != "")
            {
                model.Street = dr["street"].ToString();
            }
            if (dr["CITY"] != null && dr["CITY"].ToString() != "")
            {
                model.City = dr["CITY"].ToString();
            }
            if (dr["STATE"] != null && dr["STATE"].ToString() != "")
            {
                model.State = dr["STATE"].ToString();
            }
            if (dr["ZIP"] != null && dr["ZIP"].ToString() != "")
            {
                model.Zip = dr["ZIP"].ToString();
            }
            if (dr["OPHONE"] != null && dr["OPHONE"].ToString() != "")
            {
                model.OPhone = dr["OPHONE"].ToString();
            }
            if (dr["FPHONE"] != null && dr["FPHONE"].ToString() != "")
            {
                model.FPhone = dr["FPHONE"].ToString();
            }
            if (dr["DEFAULTDEPTID"] != null && dr["DEFAULTDEPTID"].ToString() != "")
            {
                model.DefaultDeptId = int.Parse(dr["DEFAULTDEPTID"].ToString());
            }
            if (dr["HOLIDAY"] != null && dr["HOLIDAY"].ToString() != "")
            {
                // HOLIDAY is parsed as a short, so a stored value outside -32768 to 32767 makes
                // this throw.
                model.HoliDay = short.Parse(dr["HOLIDAY"].ToString());
            }
            if (dr["MINZU"] != null && dr["MINZU"].ToString() != "")
            {
                model.MinZu = dr["MINZU"].ToString();
            }

            // PASSWORD is read whatever the flag is. MVerifyPass is read only when IsECardTong is
            // 1, so that column may be absent from the row otherwise.
            if (dr["PASSWORD"] != null && dr["PASSWORD"].ToString() != "")
            {
                model.PassWord = dr["PASSWORD"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (Model.AccCommon.IsECardTong == 1)
            {
                if (dr["MVerifyPass"] != null && dr["MVerifyPass"].ToString() != "")
                {
                    model.MVerifyPass = dr["MVerifyPass"].ToString();
                }
            }

            if (dr["PHOTO"] != null && dr["PHOTO"].ToString() != "")
            {

                // A non-empty PHOTO is cast straight to byte[]. When GetList skips photos it adds
                // an empty PHOTO column, and its DBNull values skip this branch.
                model.Photo = (byte[])dr["PHOTO"];
            }
            if (dr["CardNo"] != null && dr["CardNo"].ToString() != "")
            {
                model.CardNo = dr["CardNo"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.Status = int.Parse(dr["status"].ToString());
            }
            if (dr["lastname"] != null && dr["lastname"].ToString() != "")
            {
                model.LastName = dr["lastname"].ToString();
            }
            if (dr["AccGroup"] != null && dr["AccGroup"].ToString() != "")
            {
                model.AccGroup = int.Parse(dr["AccGroup"].ToString());
            }
            if (dr["TimeZones"] != null && dr["TimeZones"].ToString() != "")
            {
                model.TimeZones = dr["TimeZones"].ToString();
            }
            if (dr["identitycard"] != null && dr["identitycard"].ToString() != "")
            {
                model.IdentityCard = dr["identitycard"].ToString();
            }
            if (dr["Education"] != null && dr["Education"].ToString() != "")
            {
                model.Education = dr["Education"].ToString();
            }
            if (dr["morecard_group_id"] != null && dr["morecard_group_id"].ToString() != "")
            {
                model.MorecardGroupId = int.Parse(dr["morecard_group_id"].ToString());
            }
            if (dr["acc_startdate"] != null && dr["acc_startdate"].ToString() != "")
            {
                model.AccStartDate = DateTime.Parse(dr["acc_startdate"].ToString());
            }
            if (dr["acc_enddate"] != null && dr["acc_enddate"].ToString() != "")
            {
                model.AccEndDate = DateTime.Parse(dr["acc_enddate"].ToString());
            }
            if (dr["birthplace"] != null && dr["birthplace"].ToString() != "")
            {
                model.BirthPlace = dr["birthplace"].ToString();
            }
            if (dr["Political"] != null && dr["Political"].ToString() != "")
            {
                model.Political = dr["Political"].ToString();
            }
            if (dr["contry"] != null && dr["contry"].ToString() != "")
            {
                model.Contry = dr["contry"].ToString();
            }
            if (dr["hiretype"] != null && dr["hiretype"].ToString() != "")
            {
                model.HireType = int.Parse(dr["hiretype"].ToString());
            }
            if (dr["email"] != null && dr["email"].ToString() != "")
            {
                model.Email = dr["email"].ToString();
            }
            if (dr["homeaddress"] != null && dr["homeaddress"].ToString() != "")
            {
                model.HomeAddress = dr["homeaddress"].ToString();
            }
            if (dr["emptype"] != null && dr["emptype"].ToString() != "")
            {
                model.EmpType = int.Parse(dr["emptype"].ToString());
            }
            if (dr["privilege"] != null && dr["privilege"].ToString() != "")
            {
                //新增加usb考勤机
                if (int.Parse(dr["privilege"].ToString()) == 3)
                {
                    // The reverse of the write mapping: a stored 3 becomes 14, and any other value
                    // is kept.
                    model.Privilege = 14;
                }
                else
                {
                    model.Privilege = int.Parse(dr["privilege"].ToString());
                }
            }
            try
            {
                // DEPTNAME exists only when the row comes from a departments join, as in GetList.
                // A missing column throws inside the try and is ignored, leaving DeptName unset.
                if (dr["DEPTNAME"] != null && dr["DEPTNAME"].ToString() != "")
                {
                    model.DeptName = dr["DEPTNAME"].ToString();
                }
            }
            catch { }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.UserInfo GetModel(int USERID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" * ");
            strSql.Append(" from USERINFO ");
            // USERID is an int, so it is concatenated directly. Selecting * brings in PASSWORD and
            // MVerifyPass, which DataConvert reads.
            strSql.Append(" where USERID=" + USERID.ToString());
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is converted. When no row matches, null is returned
                // rather than an empty model.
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
        public DataSet GetList(string strWhere, bool WithPhoto = false)
        {
            // Starts with every USERINFO column. When photos are not wanted, the list is rebuilt
            // without PHOTO so the blobs are never fetched.
            string userinfoFields = "USERINFO.*";
            if (!WithPhoto)
            {
                // The "where 1=0" query returns no rows, only the table's columns, which are used
                // as the list of names.
                DataSet ds = DbHelperOleDb.Query("select * from userinfo where 1=0");
                if (ds != null && ds.Tables.Count > 0)
                {
                    userinfoFields = "";
                    DataTable dt = ds.Tables[0];
                    dt.Columns.Remove("PHOTO");
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // Each name is qualified and bracketed. Columns USERID and Badgenumber
                        // give "USERINFO.[USERID],USERINFO.[Badgenumber],", and the Substring
                        // below drops the final comma.
                        userinfoFields += "USERINFO.[" + dt.Columns[i].ColumnName + "],";
                    }
                    userinfoFields = userinfoFields.Substring(0, userinfoFields.Length - 1);
                }
            }

            StringBuilder strSql = new StringBuilder();
            // AA is the filtered users with department name and code. B counts template rows per
            // USERID as ACOUNT, and C counts distinct FingerID values per USERID in FingerVein as
            // ACOUNTFV. Both are LEFT joins, so users with no templates still appear, with NULL
            // counts.
            strSql.AppendFormat(" SELECT B.ACOUNT,C.ACOUNTFV, AA.* FROM ((select {0},departments.DEPTNAME,departments.code ", userinfoFields);
            strSql.Append(" FROM USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ");
            // strWhere must not be null here because Trim is called on it. It is inserted as raw
            // SQL and may refer to departments columns.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The first join is wrapped in parentheses so that a second LEFT JOIN can follow it,
            // as Jet SQL requires when more than two tables are joined.
            strSql.Append(" ) AS  AA  LEFT join (SELECT USERID,COUNT(*) AS ACOUNT FROM template GROUP BY USERID ) AS b on b.USERID = AA.USERID) ");
            // The inner GROUP BY USERID,FingerID collapses repeated rows for one finger. A user
            // with three rows for finger 1 and one for finger 2 gets ACOUNTFV 2.
            strSql.Append("LEFT join (Select UserID,COUNT(FingerID) AS ACOUNTFV from (SELECT USERID,FingerID FROM FingerVein GROUP BY USERID,FingerID) group by USERID) AS c on c.USERID = AA.USERID");
            // val() sorts badge numbers by their numeric value, so "9" comes before "10".
            strSql.Append(" order by val(Badgenumber) ");

            DataSet ds2 = DbHelperOleDb.Query(strSql.ToString());

            // An empty PHOTO column is added back, so callers and DataConvert see the same columns
            // whether or not photos were fetched.
            if (!WithPhoto && ds2 != null && ds2.Tables.Count > 0)
            {
                DataTable dt = ds2.Tables[0];
                if (!dt.Columns.Contains("PHOTO"))
                {
                    dt.Columns.Add("PHOTO", typeof(byte[]));
                }
            }

            return ds2;
        }

        /// <summary>
        /// 分页获得数据列表
        /// </summary>
        public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere, bool WithPhoto = false)
        {
            // Builds the same column list as GetList, then works out which page actually exists
            // before building a nested TOP query.
            string userinfoFields = "USERINFO.*";
            if (!WithPhoto)
            {
                DataSet ds = DbHelperOleDb.Query("select * from userinfo where 1=0");
                if (ds != null && ds.Tables.Count > 0)
                {
                    userinfoFields = "";
                    DataTable dt = ds.Tables[0];
                    dt.Columns.Remove("PHOTO");
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        userinfoFields += "USERINFO.[" + dt.Columns[i].ColumnName + "],";
                    }
                    userinfoFields = userinfoFields.Substring(0, userinfoFields.Length - 1);
                }
            }

            // Counts the matching rows within the first currentPage * pageSize, so the count is at
            // most that many. pageSize must be positive, because zero makes the division and
            // modulo below throw.
            int Count = GetRecordsCount(strWhere, currentPage * pageSize);
            // result is the integer quotient stored as a double, and currentPage becomes the
            // number of pages those rows fill, so a page past the end falls back to the last one.
            // With pageSize 20, currentPage 3 and 45 matching rows, the count is 45, result is 2
            // and 45 % 20 = 5, so currentPage stays 3. Asking for page 10 also gives 3.
            double result = Count / pageSize;
            currentPage = Count % pageSize == 0 ? (int)result : (int)result + 1;
            // No matching rows gives 0 pages, which is raised to page 1.
            if (currentPage <= 0)
            {
                currentPage = 1;
            }

            int lastPageCount;
            // lastPageCount is how many rows the chosen page holds: a full pageSize unless the
            // page is the final, partial one. In the example above it is 45 % 20 = 5.
            if (currentPage > 1)
            {
                if (Count % pageSize == 0)
                {
                    lastPageCount = pageSize;
                }
                else
                {
                    lastPageCount = Count % pageSize;
                }
            }
            else
            {
                // On page 1 a partial page happens only when fewer than pageSize rows match: 7
                // rows with pageSize 20 gives lastPageCount 7. Zero rows gives pageSize.
                if (Count % pageSize != 0 && result == 0)
                {
                    lastPageCount = Count % pageSize;
                }
                else
                {
                    lastPageCount = pageSize;
                }
            }

            StringBuilder strSql2 = new StringBuilder();

            strSql2.AppendFormat(" SELECT * FROM (");
            // The query nests three levels. The innermost takes the first pageSize * currentPage
            // rows in badge order, the middle takes the last lastPageCount of them by sorting
            // descending, and the outer sorts that page ascending again.
            strSql2.AppendFormat(" SELECT TOP {0} * FROM (", lastPageCount);

            if (currentPage <= 1)
                currentPage = 1;

            strSql2.AppendFormat(" SELECT TOP {0} {1},departments.DEPTNAME,departments.code ", pageSize * currentPage, userinfoFields);
            strSql2.AppendFormat(" FROM USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ");
            if (!string.IsNullOrWhiteSpace(strWhere))
            {
                strSql2.Append(" where " + strWhere);
            }
            strSql2.AppendFormat(" ORDER BY val(Badgenumber) ");
            // For a partial page the innermost sort is also descending. With 45 rows and TOP 60 it
            // still returns all 45, and the middle TOP 5 by descending badge gives rows 41 to 45.
            if (lastPageCount != pageSize)
                strSql2.AppendFormat(" DESC ");
            strSql2.AppendFormat(" ) AS TT ORDER BY val(TT.Badgenumber) DESC) ");
            strSql2.AppendFormat(" ORDER BY val(Badgenumber)");

            DataSet ds2 = DbHelperOleDb.Query(strSql2.ToString());

            // As in GetList, an empty PHOTO column is added back when photos were left out.
            if (!WithPhoto && ds2 != null && ds2.Tables.Count > 0)
            {
                DataTable dt = ds2.Tables[0];
                if (!dt.Columns.Contains("PHOTO"))
                    dt.Columns.Add("PHOTO", typeof(byte[]));
            }
            return ds2;
        }

        /// <summary>
        /// 获取以员工工号为key的userid集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetBadgenumber_UserIdDic(string sqlWhere)
        {
            DataTable dtUReturn;
            Dictionary<string, int> driUReturn = new Dictionary<string, int>();
            // sqlWhere is inserted after "Where" as raw SQL, and an empty value selects every
            // user.
            dtUReturn = DbHelperOleDb.Query("Select BADGENUMBER,USERID From UserInfo " +
            (string.IsNullOrEmpty(sqlWhere) ? "" : "Where " + sqlWhere)).Tables[0];

            for (int i = 0; i < dtUReturn.Rows.Count; i++)
            {
                // When two rows share a badge number, the first row returned keeps its USERID and
                // later ones are skipped.
                if (!driUReturn.ContainsKey(dtUReturn.Rows[i]["BADGENUMBER"].ToString()))
                    driUReturn.Add(dtUReturn.Rows[i]["BADGENUMBER"].ToString(), int.Parse(dtUReturn.Rows[i]["USERID"].ToString()));
            }
            return driUReturn;
        }

        /// <summary>
        /// 获取以userid为key的工号集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> GetUserId_BadgenumberDic(string sqlWhere)
        {
            DataTable dtUReturn;
            Dictionary<int, string> driUReturn = new Dictionary<int, string>();
            dtUReturn = DbHelperOleDb.Query("Select BADGENUMBER,USERID,PASSWORD From UserInfo " +
            (string.IsNullOrEmpty(sqlWhere) ? "" : "Where " + sqlWhere)).Tables[0];

            for (int i = 0; i < dtUReturn.Rows.Count; i++)
            {
                // Keyed by USERID instead. A repeated USERID keeps the first badge number it
                // meets.
                if (!driUReturn.ContainsKey(int.Parse(dtUReturn.Rows[i]["USERID"].ToString())))
                    driUReturn.Add(int.Parse(dtUReturn.Rows[i]["USERID"].ToString()), dtUReturn.Rows[i]["BADGENUMBER"].ToString());
            }
            return driUReturn;
        }

        /// <summary>
        /// 清空表数据
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no WHERE clause, so every user row is removed. Linked tables such as
            // TEMPLATE and personnel_issuecard are not touched here.
            strSql.Append("delete from USERINFO");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #region record count
        public int GetRecordsCount(string filter)
        {
            StringBuilder strSql = new StringBuilder();

            // A one-argument call binds to this overload, because C# prefers a method that needs
            // no default argument filled in. The departments join lets filter use departments
            // columns.
            strSql.Append("select count(USERID) as CountNum from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid");

            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(" where " + filter);
            }

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    int count;
                    // A count that cannot be read or parsed gives 0 rather than an exception.
                    if (int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out count))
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

        public int GetRecordsCount(string filter, int topNum = 0)
        {
            StringBuilder strSql = new StringBuilder();

            // With topNum 0 this counts the same way as the overload above.
            if (topNum == 0)
            {
                strSql.Append("select count(USERID) as CountNum from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid");
                if (!string.IsNullOrEmpty(filter))
                {
                    strSql.Append(" where " + filter);
                }
            }
            else
            {
                // Otherwise it counts the rows of a TOP topNum subquery, giving at most topNum: 45
                // matching rows with topNum 60 give 45, and with topNum 20 give 20. GetList_ByPage
                // relies on this.
                strSql.Append(string.Format("select count(USERID) as CountNum from (select top {0} * from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ", topNum));

                if (!string.IsNullOrEmpty(filter))
                {
                    strSql.Append(" where " + filter);
                }

                strSql.Append(" ) ");
            }

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    int count;
                    // As in the other overload, an unreadable or non-numeric count returns 0.
                    if (int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out count))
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

        #endregion
        /// <summary>
        /// 通过userid列表查出工号列表
        /// </summary>
        /// <param name="userids">逗号分隔的userid列表</param>
        /// <returns>工号列表</returns>
        public List<string> GetBadgenumberByUserids(string userids)
        {
            // Null or empty input returns null, not an empty list, and so does a query that finds
            // no rows, so callers must check for null.
            if (string.IsNullOrEmpty(userids))
            {
                return null;
            }
            // ToIdList turns "4, 8" into "4,8" and throws on a part that is not an integer.
            userids = ToIdList(userids);

            DataSet ds = DbHelperOleDb.Query(string.Format(@"
select badgenumber from userinfo where userid in ({0})
", userids));
            if (ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            List<string> list = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Only the first column, badgenumber, is read from each row, in the order the
                // database returns them.
                list.Add(row[0].ToString());
            }

            return list;
        }
        #endregion  BasicMethod
    }
}
