/*
 * Each test starts the program on an empty Access database, takes data-access services from the
 * host and checks through their return values how they add, read, page, count, convert and delete
 * rows. The static helpers DbHelperOleDb and DbHelperADODB are also tested directly, including
 * their rollback and error paths. Connection string, data type and the program's state are static,
 * so Start must run first in every test to wipe them. Tests must not run at the same time.
 * DeviceTests reuses Start, and this class uses its Service<T>.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Host;
using Xunit;
using static OBMEVAN.Tests.DeviceTests;

namespace OBMEVAN.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Start deletes this file and the program recreates it, so every test begins on an empty
        /// database.
        /// </summary>
        static string AccessFile => Path.Combine(Application.StartupPath, "access.mdb");

        /// <summary>Starts the program on a new database, as its start does.</summary>
        internal static HostApplication Start(DataType data = DataType.Access, bool standalone = false)
        {
            // This is set before the file is deleted and before Program.Start, so the start builds
            // its tables in this file.
            DbHelperOleDb.connectionString = DbHelperOleDb.GenerateConnectionString(AccessFile, "pwd");
            File.Delete(AccessFile);
            // DbConnectionStringBuilder parses the SQL connection string only so that its Database
            // key can name the .db file removed next. File.Delete raises no error when that file
            // is absent.
            var sqlServer = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = DbHelperSQL.connectionString };
            File.Delete(Path.Combine(Application.StartupPath, sqlServer["Database"] + ".db"));
            // This must be set before Program.Start. With the default Access the start registers
            // OleDbDAL types; with SqlServer the test at 255 expects SqlDbDAL types.
            AppSite.Instance.DataType = data;
            return Program.Start(standalone);
        }

        /// <summary>
        /// The name is "N" plus the badge, and the card is empty unless one is given. The start
        /// date is read back at 186 to check that dates round-trip.
        /// </summary>
        static UserInfo User(string badge, string card = "") =>
            new UserInfo { BadgeNumber = badge, Name = "N" + badge, CardNo = card, PassWord = "1", Privilege = 0, AccStartDate = new DateTime(2024, 1, 1) };

        [Fact]
        public void Start_CreatesTheDatabaseAndRegistersTheDataServices()
        {
            HostApplication app = Start();
            Assert.True(File.Exists(AccessFile));
            Assert.IsType<OBMEVAN.Data.OleDbDAL.UserInfoDal>(app.GetService(typeof(IUserInfo)));
            Assert.IsType<OBMEVAN.Data.OleDbDAL.AlarmLogDal>(app.GetService(typeof(IAlarmLog)));
            // Namespace equality is exact, so interfaces in OBMEVAN.Data.IDAL.PullSDK are not
            // among the 47.
            Assert.Equal(47, app.Services.Count(s => s.Namespace == "OBMEVAN.Data.IDAL"));
            Assert.True(DbHelperOleDb.ExistsTable("USERINFO"));
        }

        [Fact]
        public void Personnel_AddFindUpdatePageAndDeleteWithCascade()
        {
            var app = Start();
            var users = Service<IUserInfo>(app);
            // Add returns 1 for a single model and the number of models for a list.
            Assert.Equal(1, users.Add(User("7", "100")));
            Assert.Equal(2, users.Add(new List<UserInfo> { User("10"), User("9") }));
            Assert.True(users.ExistsBadgenumber("7"));
            Assert.True(users.ExistsCardNo("100"));
            Assert.False(users.ExistsBadgenumber("8"));
            int id = users.GetUserID("7");
            UserInfo u = users.GetModel(id);
            Assert.Equal("N7", u.Name);
            Assert.Equal(new DateTime(2024, 1, 1), u.AccStartDate);

            u.Name = "Seven";
            Assert.True(users.Update(u));
            Assert.Equal("Seven", users.GetModel(id).Name);

            // Users are added with badges 7, 10 and 9. Page 2 with two rows per page holds only
            // "10", which fits sorting by badge as a number (7, 9 | 10). Sorting as text (10, 7 |
            // 9) or by insertion order gives a different row.
            DataTable page = users.GetList_ByPage(2, 2, "").Tables[0];
            Assert.Equal(new[] { "10" }, page.Rows.Cast<DataRow>().Select(r => r["Badgenumber"].ToString()));
            Assert.Equal(3, users.GetRecordsCount(""));

            // An issued card for user 7 must exist before the delete. The count of 0 at 199 shows
            // that deleting the user also deletes its card rows.
            Assert.Equal(1, Service<IPersonnelIssuecard>(app).Add(new List<PersonnelIssuecard> { new PersonnelIssuecard { UserID_id = id, cardno = "100" } }));
            Assert.True(users.Delete(id));
            Assert.False(users.Exists(id));
            Assert.Equal(0, int.Parse(DbHelperOleDb.GetSingle("select count(*) from personnel_issuecard").ToString()));
        }

        [Fact]
        public void IssuedCards_ReplacePerUserAppendAndSearch()
        {
            var app = Start();
            var users = Service<IUserInfo>(app);
            var cards = Service<IPersonnelIssuecard>(app);
            users.Add(User("1", "555"));
            int id = users.GetUserID("1");
            // The second Add for the same user still leaves one row at 214, so Add replaces a
            // user's cards; AddEx at 216 appends instead, taking the count to 2.
            Assert.Equal(1, cards.Add(new List<PersonnelIssuecard> { new PersonnelIssuecard { UserID_id = id, cardno = "111", isvalid = true, issuedate = new DateTime(2024, 2, 3) } }));
            Assert.Equal(1, cards.Add(new List<PersonnelIssuecard> { new PersonnelIssuecard { UserID_id = id, cardno = "222", isvalid = true } }));
            // ExistsCard is true for 555, which is only on the user record, and false for 222,
            // which is only issued. The check therefore follows the user's CardNo.
            Assert.True(cards.ExistsCard("555"));
            Assert.False(cards.ExistsCard("222"));
            Assert.Equal(1, cards.GetList("").Tables[0].Rows.Count);
            Assert.NotEqual(-1, cards.Search(id));
            Assert.Equal(1, cards.AddEx(new List<PersonnelIssuecard> { new PersonnelIssuecard { UserID_id = id, cardno = "333" } }));
            Assert.Equal(2, cards.GetList("").Tables[0].Rows.Count);
            // The filter names the table because the list also brings in badgenumber from the
            // user, read at 220.
            PersonnelIssuecard card = cards.DataConvert(cards.GetList("personnel_issuecard.cardno='222'").Tables[0].Rows[0]);
            Assert.True(card.isvalid);
            Assert.Equal("1", cards.GetList("personnel_issuecard.cardno='222'").Tables[0].Rows[0]["badgenumber"].ToString());
        }
    
        /// <summary>
        /// Only the minute and pin differ, so every event falls on 1 May 2024 between 8:00 and
        /// 8:59. Equal minutes give equal times.
        /// </summary>
        static AccMonitorLog Event(int minute, string pin) =>
            new AccMonitorLog { time = new DateTime(2024, 5, 1, 8, minute, 0), pin = pin, card_no = "", device_id = 1, device_sn = "SN1", device_name = "Dev", event_type = 0, description = "", event_point_name = "D1", Temperature = "36.5" };

        /// <summary>
        /// Both backends run this job. After it, three rows remain: pins 2, 3 and 4.
        /// </summary>
        static void MonitorLogJob(IAccMonitorLog log)
        {
            Assert.Equal(1, log.Add(Event(0, "1")));
            Assert.Equal(3, log.Add(new List<AccMonitorLog> { Event(1, "2"), Event(2, "3"), Event(3, "4") }));
            Assert.Equal(4, log.GetRecordCount(""));
            Assert.Equal(1, log.GetRecordCount("pin='3'"));
            // Pins 1 to 4 are added at minutes 0 to 3. Page 1 of size 2 gives 4, 3 and page 2
            // gives 2, 1, so pages run newest first.
            Assert.Equal(new[] { "4", "3" }, log.GetList_ByPage(2, 1, "").Tables[0].Rows.Cast<DataRow>().Select(r => r["pin"].ToString()));
            Assert.Equal(new[] { "2", "1" }, log.GetList_ByPage(2, 2, "").Tables[0].Rows.Cast<DataRow>().Select(r => r["pin"].ToString()));
            AccMonitorLog first = log.DataConvert(log.GetList("pin='1'").Tables[0].Rows[0]);
            Assert.Equal(new DateTime(2024, 5, 1, 8, 0, 0), first.time);
            Assert.Equal("36.5", first.Temperature);
            Assert.True(log.Delete(first.id));
            Assert.Equal(3, log.GetRecordCount(""));
        }

        [Fact]
        public void MonitorLog_OnAccess_AddBatchPageAndCount()
        {
            var log = Service<IAccMonitorLog>(Start());
            Assert.IsType<OBMEVAN.Data.OleDbDAL.AccMonitorLogDal>(log);
            MonitorLogJob(log);
            // Pin 5 has the same time as pin 3, leaving four rows. The distinct count of 4 over
            // both pages shows the tie neither repeats nor drops a row across pages.
            Assert.Equal(1, log.Add(Event(2, "5")));
            Assert.Equal(4, new[] { 1, 2 }.SelectMany(p => log.GetList_ByPage(2, p, "").Tables[0].Rows.Cast<DataRow>()).Select(r => r["pin"]).Distinct().Count());
        }

        [Fact]
        public void MonitorLog_OnSqlServer_AddBatchPageCountAndDeduplicate()
        {
            var log = Service<IAccMonitorLog>(Start(DataType.SqlServer));
            Assert.IsType<OBMEVAN.Data.SqlDbDAL.AccMonitorLogDal>(log);
            MonitorLogJob(log);
            // One of the two events repeats the pin 3 row. The call returns 2, but the count only
            // rises from 3 to 4, so the copy is not stored and the return value counts the input.
            Assert.Equal(2, log.AddMulti(new List<AccMonitorLog> { Event(2, "3"), Event(9, "9") }));
            Assert.Equal(4, log.GetRecordCount(""));
            // InitTable empties the log table, as the count of 0 shows.
            log.InitTable();
            Assert.Equal(0, log.GetRecordCount(""));
        }

        [Fact]
        public void Templates_FingerVeinFaceAndBio()
        {
            var app = Start();
            var veins = Service<IFingerVein>(app);
            veins.Add(new List<FingerVein> { new FingerVein { UserID = 5, FingerID = 1, Template = new byte[] { 1, 2 }, Size = 2 }, new FingerVein { UserID = 5, FingerID = 2, Template = new byte[] { 3 }, Size = 1 } });
            // The dictionary is keyed by UserID and counts that user's vein templates: two for
            // user 5.
            Assert.Equal(2, veins.GetUserId_FingerVeinCountDic()[5]);
            Assert.Equal(new byte[] { 3 }, veins.DataConvert(veins.GetList("FingerID=2").Tables[0].Rows[0]).Template);

            var faces = Service<IFaceTemp>(app);
            faces.Add(new List<FaceTemp> { new FaceTemp { UserId = 5, Pin = "42", FaceId = 3, Template = new byte[] { 9 } } });
            FaceTemp face = faces.DataConvert(faces.GetList("").Tables[0].Rows[0]);
            Assert.Equal("42", face.Pin);
            face.Valid = 1;
            faces.Update(new List<FaceTemp> { face });
            // TemplateId is assigned by the database on Add and read back through DataConvert, so
            // Update and GetModel reach the same row.
            Assert.Equal(1, faces.GetModel((int)face.TemplateId).Valid);
            // This dictionary is keyed by the pin as a number. Its inner values hold the FaceId.
            Assert.Equal(3, faces.GetPIN_FaceIdDic()[42].Values.Single());

            var bio = Service<IBioTemplate>(app);
            var t = new BioTemplate { UserID = 5, BadgeNumber = "42", BioType = (int)BioTemplateType.Face, Version = "5.8", TemplateNO = 0, TemplateData = "QUJD", ValidFlag = "1", IsDuress = "0" };
            Assert.Equal(2, bio.Add(new List<BioTemplate> { t, new BioTemplate { UserID = 6, BadgeNumber = "43", BioType = 1, Version = "10.0", TemplateData = "RA==" } }));
            // The arguments are pin, bio type, version and template number, plus a last 0 that
            // this test does not vary.
            Assert.True(bio.Exists("42", (int)BioTemplateType.Face, "5.8", 0, 0));
            Assert.Equal(1, bio.GetUserPin_BioTemplateCountDic(BioTemplateType.Face, "5.8")["42"]);
            // DeletePinList deletes by badge number and returns the rows removed. Only the pin 42
            // template is left.
            Assert.Equal(1, bio.DeletePinList(new List<string> { "43" }));
            Assert.Equal(1, bio.GetRecordCount(""));
        }

        [Fact]
        public void DeviceCommands_QueueUpdatePageAndClearDone()
        {
            var cmds = Service<IDevCmds>(Start());
            // This is the only command committed two months ago. Being the first row on a new
            // database, it gets id 1, read at 301.
            cmds.Add(new DevCmds { SN_id = 1, CmdContent = "DATA USER", CmdCommitTime = DateTime.Now.AddMonths(-2), CmdImmediately = true, status = 1 });
            Assert.Equal(2, cmds.Add(new List<DevCmds> { new DevCmds { SN_id = 1, CmdContent = "a", CmdCommitTime = DateTime.Now }, new DevCmds { SN_id = 2, CmdContent = "b", CmdCommitTime = DateTime.Now } }));
            Assert.Equal(3, cmds.GetCount(""));
            DevCmds b = cmds.DataConvert(cmds.GetList("CmdContent='b'").Tables[0].Rows[0]);
            b.CmdReturn = 7;
            // UpdateEx writes CmdReturn, which GetModel reads back.
            Assert.True(cmds.UpdateEx(b));
            Assert.Equal(7, cmds.GetModel(b.id).CmdReturn);
            Assert.True(cmds.GetModel(1).CmdImmediately);
            // The second argument is a where clause. Two commands carry SN_id 1, so it returns 2.
            Assert.Equal(2, cmds.UpdateStatus(2, "SN_id=1"));
            // Three rows with two per page leave one row on page 2.
            Assert.Single(cmds.GetList_ByPage(2, 2, "").Tables[0].Rows.Cast<DataRow>());
            // Once every command has status 1, Clear leaves 2 of 3. The one removed is the only
            // one committed two months ago.
            cmds.UpdateStatus(1, "");
            cmds.Clear();
            Assert.Equal(2, cmds.GetCount(""));
        }

        [Fact]
        public void ReadersWiegandFormatsAndDaylightSaving()
        {
            var app = Start();
            // The first machine on a new database gets id 1, which the reader's DevID points to.
            DbHelperOleDb.ExecuteSql("insert into Machines(MachineAlias) values('M1')");
            var readers = Service<IReaderProperty>(app);
            Assert.Equal(1, readers.Add(new ReaderProperty { Id = 1, DevID = 1, DoorId = 2, Address = 3, InOut = 1 }));
            // doorName combines the machine alias with the reader's DoorId: M1 and 2 give "M1_2".
            Assert.Equal("M1_2", readers.GetList("").Tables[0].Rows[0]["doorName"].ToString());
            DbHelperOleDb.ExecuteSql("insert into acc_door(id) values(1)");
            // InitTable empties the reader table but leaves acc_door alone. Exists is true here
            // because the count is not 0.
            readers.InitTable();
            Assert.Empty(readers.GetList("").Tables[0].Rows);
            Assert.True(DbHelperOleDb.Exists("select count(*) from acc_door"));

            var wiegand = Service<IAccWiegandfmt>(app);
            wiegand.Add(new AccWiegandfmt { wiegand_name = "W26", wiegand_count = 26 });
            Assert.True(wiegand.Exists("W26"));
            Assert.Equal(26, wiegand.GetModel(1).wiegand_count);

            var dst = Service<IIClockDsTime>(app);
            dst.Add(new IClockDsTime { dst_name = "Summer", mode = 1, start_time = "03-30 02:00", end_time = "10-26 03:00" });
            Assert.Equal("Summer", dst.GetModel(1).dst_name);
        }

        [Fact]
        public void OperatorAndAlarmLogs()
        {
            var app = Start();
            var actions = Service<IActionLog>(app);
            actions.Add(new ActionLog { action_time = new DateTime(2024, 1, 1), user_id = 1, object_repr = "door", change_message = "open" });
            actions.Add(new ActionLog { action_time = new DateTime(2024, 3, 1), user_id = 1, object_repr = "door", change_message = "close" });
            // The argument is a where clause with Access date literals between # signs. Only the
            // January entry is older, so 1 row goes and entry 2 stays.
            Assert.Equal(1, actions.DeleteDateTime("action_time < #2024-2-1#"));
            Assert.Equal("close", actions.GetModel(2).change_message);

            var alarms = Service<IAlarmLog>(app);
            alarms.Add(new AlarmLog { Operator = "admin", EnrollNumber = "7", LogTime = new DateTime(2024, 1, 2), MachineAlias = "M1", AlarmType = 3 });
            Assert.Equal(3, alarms.GetModel(1).AlarmType);
        }

        [Fact]
        public void CustomReports_AddInOneTransaction()
        {
            var reports = Service<ICustomReport>(Start());
            // The two reports are added in one transaction, and the second gets id 2.
            Assert.Equal(2, reports.Add(new List<CustomReport> { new CustomReport { ReportName = "Daily", Memo = "m" }, new CustomReport { ReportName = "Weekly" } }));
            Assert.Equal("Weekly", reports.GetModel(2).ReportName);
        }

        [Fact]
        public void AccessLevels_ListEachUsersLevelAndTimeZone()
        {
            var app = Start();
            Service<IUserInfo>(app).Add(User("3"));
            // Each table starts empty, so the time segment, level set and user all get id 1. This
            // lets the inserts link them by plain numbers.
            DbHelperOleDb.ExecuteSql("insert into acc_timeseg(timeseg_name) values('24h')");
            DbHelperOleDb.ExecuteSql("insert into acc_levelset(level_name,level_timeseg_id) values('All doors',1)");
            DbHelperOleDb.ExecuteSql("insert into acc_levelset_emp(acclevelset_id,employee_id) values(1,1)");
            // One row joins the level name, its time segment name and the user's badge.
            DataRow row = Service<ILevelDataClass>(app).GetList("").Tables[0].Rows[0];
            Assert.Equal("All doors", row["level_name"].ToString());
            Assert.Equal("24h", row["timeseg_name"].ToString());
            Assert.Equal("3", row["Badgenumber"].ToString());
        }

        [Fact]
        public void Helpers_AdHocSqlSchemaMaxIdBatchAndBackup()
        {
            Start();
            Assert.Equal(1, DbHelperOleDb.ExecuteSql("insert into departments(DEPTNAME,code) values('HQ','1')"));
            Assert.Equal("HQ", DbHelperOleDb.Query("select DEPTNAME from departments").Tables[0].Rows[0][0]);
            Assert.True(DbHelperOleDb.ExistsTable("departments"));
            Assert.False(DbHelperOleDb.ExistsTable("nothing"));
            Assert.Contains("DEPTNAME", DbHelperOleDb.GetColumnsInTable("departments"));
            Assert.True(DbHelperOleDb.SelectFieldName("departments", "code"));
            // GetMaxID returns the highest id plus 1: 2 after one row. On an empty table it gives
            // 1, as shown at 407.
            Assert.Equal(2, DbHelperOleDb.GetMaxID("DEPTID", "departments"));
            DbHelperOleDb.ExecuteSql("create index ix_code on departments(code)");
            Assert.True(DbHelperOleDb.ExistIndex("departments", "ix_code"));
            Assert.False(DbHelperOleDb.ExistIndex("departments", "ix_none"));

            var batch = new List<SqlStatement>
            {
                new SqlStatement { CommandText = "insert into departments(DEPTNAME) values('Lab')" },
                new SqlStatement { CommandText = "select count(*) from departments where DEPTNAME='Lab'", EffentNextType = EffentNextType.WhenHaveContine }
            };
            // The count check after the insert finds one Lab row, and WhenHaveContine lets the
            // batch commit.
            Assert.Equal(1, DbHelperOleDb.ExecuteMultiSql(batch));
            // The same batch run again finds Lab rows, which WhenNoHaveContine rejects. It returns
            // 0, and the total of 2 at 392 (HQ and the first Lab) shows the second insert was
            // undone.
            batch[1].EffentNextType = EffentNextType.WhenNoHaveContine;
            Assert.Equal(0, DbHelperOleDb.ExecuteMultiSql(batch));
            Assert.Equal(2, int.Parse(DbHelperOleDb.GetSingle("select count(*) from departments").ToString()));

            string copy = Path.Combine(Application.StartupPath, "backup.mdb");
            Assert.True(DbHelperOleDb.BackupDataBase(copy));
            Assert.True(File.Exists(copy));
            File.Delete(copy);
        }

        [Fact]
        public void Helpers_ErrorPaths_ThrowReturnMinusOneOrRollBack()
        {
            Start();
            // On a missing table, ExecuteSql and Query throw, while GetSingle returns null.
            Assert.ThrowsAny<Exception>(() => DbHelperOleDb.ExecuteSql("insert into nothing values(1)"));
            Assert.ThrowsAny<Exception>(() => DbHelperOleDb.Query("select * from nothing"));
            Assert.Null(DbHelperOleDb.GetSingle("select x from nothing"));
            Assert.Equal(1, DbHelperOleDb.GetMaxID("DEPTID", "departments"));

            var noCount = new List<SqlStatement>
            {
                new SqlStatement { CommandText = "insert into departments(DEPTNAME) values('A')" },
                new SqlStatement { CommandText = "select DEPTNAME from departments", EffentNextType = EffentNextType.WhenHaveContine }
            };
            // The check statement returns a name, not a count. The batch returns 0, and Exists is
            // false at 415 because the insert was rolled back.
            Assert.Equal(0, DbHelperOleDb.ExecuteMultiSql(noCount));
            Assert.False(DbHelperOleDb.Exists("select count(*) from departments"));
            noCount[1] = new SqlStatement { CommandText = "insert into nothing values(1)" };
            // A failing later statement makes the batch throw, and the earlier insert is rolled
            // back too.
            Assert.ThrowsAny<Exception>(() => DbHelperOleDb.ExecuteMultiSql(noCount));
            Assert.False(DbHelperOleDb.Exists("select count(*) from departments"));
            Assert.ThrowsAny<Exception>(() => DbHelperADODB.Execute("insert into nothing values(1)"));

            var sql = new List<string> { "insert into departments(DEPTNAME) values('B')", "insert into nothing values(1)" };
            // With the last argument true, the failed second statement throws and the first insert
            // is rolled back. With false, the call returns 1 and the first insert stays.
            Assert.ThrowsAny<Exception>(() => DbHelperADODB.Execute(sql, true, true));
            Assert.False(DbHelperOleDb.Exists("select count(*) from departments"));
            Assert.Equal(1, DbHelperADODB.Execute(sql, true, false));
            Assert.True(DbHelperOleDb.Exists("select count(*) from departments"));
        }

        [Fact]
        public void ConnectionStringChange_ReachesBothHelpers()
        {
            // The services are fetched before the connection change, to show that objects already
            // held follow the new database.
            HostApplication app = Start();
            var users = Service<IUserInfo>(app);
            var veins = Service<IFingerVein>(app);
            users.Add(User("1"));
            veins.Add(new List<FingerVein> { new FingerVein { UserID = 1, FingerID = 1, Template = new byte[] { 1 } } });
            string other = Path.Combine(Application.StartupPath, "other.mdb");
            File.Delete(other);
            // Setting ConnectionString on the host moves both services to an empty file.
            // CreateDatabase then runs its SQL there to build the tables.
            app.ConnectionString = DbHelperOleDb.GenerateConnectionString(other, "pwd");
            Program.CreateDatabase(sql => DbHelperOleDb.ExecuteSql(sql));
            // User 1 stays in the old file, so only user 2 is counted and only its vein row is
            // listed.
            Assert.False(users.ExistsBadgenumber("1"));
            users.Add(User("2"));
            Assert.Equal(1, users.GetRecordsCount(""));
            veins.Add(new List<FingerVein> { new FingerVein { UserID = 2, FingerID = 1, Template = new byte[] { 2 } } });
            Assert.Single(veins.GetList("").Tables[0].Rows);
            File.Delete(other);
        }
    }
}
