using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using UserBW = OBMEVAN.Data.Model.StdUDiskModel.UserBW;
using OBMEVAN.MachinesManager;
using OBMEVAN.MachinesManager.UDisk;
using OBMEVAN.Stubs.Terminal;
using UserControls;
using Utils;
using Xunit;

namespace OBMEVAN.Tests
{
    /// <summary>Values set under one name and read under another, and plain slips, each through the job that showed it.</summary>
    public class SlipTests
    {
        [Fact]
        public void IslamicDate_ConvertsBackToTheRightYear()
        {
            Assert.True(CalendarTrans.IslamicToChristian("1445-06-19", out DateTime date));
            Assert.Equal(new DateTime(2024, 1, 1), date);
        }

        [Fact]
        public void PersianPicker_KeepsTheTime()
        {
            using (var dtp = new DateTimePickerX2 { CalendarMode = CalendarType.Type_IR })
            {
                dtp.Value = new DateTime(2024, 3, 20, 10, 30, 0);
                Assert.Equal(new DateTime(2024, 3, 20, 10, 30, 0), dtp.Value);
                dtp.Text = "1403-07-14 10:30:00";
                Assert.Equal(new DateTime(2024, 10, 5, 10, 30, 0), dtp.Value);
            }
        }

        [Fact]
        public void LinkageDelay_RoundTrips()
        {
            var link = new AccLinkAgeIo { id = 1, delay_time = 30 };
            Assert.True(AccLinkAgeIo.PullCmd2Model(link.ToPullCmdString(new Machines()), out AccLinkAgeIo back));
            Assert.Equal(30, back.delay_time);
        }

        [Fact]
        public void UnknownDeviceError_UsesTheDefinedMessage()
        {
            ((Dictionary<string, string>)typeof(ShowMsgInfos).GetField("m_dic", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
            File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Languages", "emnetman_" + initLang.Lang + ".xml"));
            initLang.Lang = initLang.Lang;
            Assert.True(string.IsNullOrEmpty(initLang.GetAddNodeValueByName("UnknownError", initLang.GetRootNode("ShowMsgInfos"))));
        }

        [Fact]
        public void VerifyPassword_FromTheBatchPathsIsReadBack()
        {
            var users = DeviceTests.Service<IUserInfo>(DataTests.Start());
            AccCommon.IsECardTong = 1;
            try
            {
                users.Add(new List<UserInfo> { new UserInfo { BadgeNumber = "1", Name = "A", MVerifyPass = "4321" } });
                UserInfo u = users.GetModel(users.GetUserID("1"));
                Assert.Equal("4321", u.MVerifyPass);
                u.MVerifyPass = "8765";
                users.Update(new List<UserInfo> { u });
                Assert.Equal("8765", users.GetModel(u.UserId).MVerifyPass);
            }
            finally
            {
                AccCommon.IsECardTong = 0;
            }
        }

        [Fact]
        public void StdDisk_TftUserKeepsItsTimeZones()
        {
            DirectoryInfo disk = DiskTests.NewDisk();
            var dal = new StdUDiskDal();
            var zones = new Dictionary<int, AccTimeseg> { { 1, new AccTimeseg { TimeZone1Id = 2, TimeZone2Id = 3, TimeZone3Id = 4 } } };
            dal.ExportUserInfo(new List<UserInfo> { new UserInfo { UserId = 1, BadgeNumber = "1", Name = "A" } }, disk, new Machines { IsTFTMachine = true }, zones, false);
            dal.ImportUserInfo(out List<UserInfo> users, 9, true);
            Assert.Equal("2,3,4,1", users.Single().TimeZones);
            disk.Delete(true);
        }

        [Fact]
        public void StdDisk_BlackAndWhiteUserKeepsSmallTimeZoneIds()
        {
            DirectoryInfo disk = DiskTests.NewDisk();
            var zones = new Dictionary<int, AccTimeseg> { { 1, new AccTimeseg { TimeZone1Id = 1, TimeZone2Id = 2, TimeZone3Id = 4 } } };
            new StdUDiskDal().ExportUserInfo(new List<UserInfo> { new UserInfo { UserId = 1, BadgeNumber = "1", Name = "A" } }, disk, new Machines(), zones, false);
            UserBW user = StructureHelper.Bytes2StructList<UserBW>(File.ReadAllBytes(Path.Combine(disk.FullName, "user.dat"))).Single();
            Assert.Equal((4 << 12) | (2 << 6) | 1, user.TimeZones);
            Assert.Equal(1, user.Group);
            disk.Delete(true);
        }

        [Fact]
        public void StdDisk_FingerprintV9AndFacesFromBioTemplates_ImportBack()
        {
            DirectoryInfo disk = DiskTests.NewDisk();
            var dal = new StdUDiskDal();
            var v9 = new Machines { FpVersion = 9 };
            dal.ExportFingerPrint(new List<Template> { new Template { USERID = 8, FINGERID = 1, Flag = 1, TEMPLATE3 = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 } } }, disk, v9);
            dal.ImportFingerPrint(9, out List<Template> fps);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, fps.Single().TEMPLATE3);

            var face = new BioTemplate { UserID = 8, BadgeNumber = "8", ValidFlag = "1", TemplateData = Convert.ToBase64String(new byte[] { 4, 5, 6 }) };
            dal.ExportFaceTemplate(new List<BioTemplate> { face }, disk, v9);
            dal.ImportFaceTemplate(out List<FaceTemp> faces);
            Assert.Equal(8, faces.Single().UserId);
            Assert.Equal(new byte[] { 4, 5, 6 }, faces[0].Template.Take(3));
            Assert.Equal(3, faces[0].Size);
            disk.Delete(true);
        }

        [Fact]
        public void StdDisk_TemplateRecordsEndInZeros()
        {
            DirectoryInfo disk = DiskTests.NewDisk();
            var dal = new StdUDiskDal();
            var v9 = new Machines { FpVersion = 9 };
            dal.ExportFingerPrint(new List<Template> { new Template { USERID = 8, FINGERID = 1, Flag = 1, TEMPLATE3 = new byte[] { 1, 2, 3 } } }, disk, v9);
            dal.ExportFingerVein(new List<FingerVein> { new FingerVein { Pin = "8", FingerID = 1, Template = new byte[] { 7, 7 }, Size = 2 } }, disk, v9);
            dal.ExportFaceTemplate(new List<FaceTemp> { new FaceTemp { UserId = 8, Pin = "8", Size = 2, Valid = 1, Template = new byte[] { 3, 4 } } }, disk, v9);
            Assert.All(File.ReadAllBytes(Path.Combine(disk.FullName, "template.dat")).Skip(6 + 3), b => Assert.Equal(0, b));
            Assert.All(File.ReadAllBytes(Path.Combine(disk.FullName, "veintemplate")).Skip(36 + 2), b => Assert.Equal(0, b));
            Assert.All(File.ReadAllBytes(Path.Combine(disk.FullName, "ssrface.dat")).Skip(16 + 2), b => Assert.Equal(0, b));
            disk.Delete(true);
        }

        [Fact]
        public void NumbersNotNames_InLinkageExportAndDeviceDeletes()
        {
            var dal = new PullUDiskDal();
            Machines machine = DiskTests.Controller();
            DirectoryInfo dir = DiskTests.ControllerFolder(dal, machine, out DirectoryInfo disk);
            Assert.True(dal.ExportInOutFun(new List<ObjInOutFun> { new ObjInOutFun { Index = "1", EventType = EventType.DoorOpen, InAddr = InAddrType.In1, OutType = OutType.Auxiliary, OutAddr = OutAddrType.Out2, OutTime = "5" } }, dir, machine) >= 0);
            Assert.Equal("200", DiskTests.ReadBack(dir, "inoutfun").Rows[0]["EventType"].ToString());
            disk.Delete(true);

            var app = DeviceTests.StartWithController();
            var fp = DeviceTests.Service<ITemplateV10>(app);
            var t = new ObjTemplateV10 { Pin = "1", FingerID = FingerType.Finger2, Valid = ValidType.Available, Template = "QQ==" };
            fp.Add(t);
            fp.Delete(t);
            Assert.Equal(0, fp.GetAllCount());
            var log = DeviceTests.Service<ITransAction>(app);
            var e = new ObjTransAction { Pin = "1", Cardno = "0", DoorID = "1", EventType = EventType.DoorOpen, InOutState = "0", Time_second = "1", Verified = VerifiedType.Card };
            log.Add(e);
            log.Delete(e);
            Assert.Equal(0, log.GetAllCount());
        }

        [Fact]
        public void DoorSettingsOfDeviceType15_AreReadBack()
        {
            var app = DeviceTests.StartWithController(15);
            var param = DeviceTests.Service<IDeviceParam>(app);
            var door = new ObjDoorInfo(DoorType.LockDoor1) { DoorForcePassWord = "55", DoorDrivertime = 7, DoorValidTZ = 2 };
            Assert.True(param.SetDoorParam(door, DeviceTests.Service<IDeviceServer>(app).DevInfo) >= 0);
            var back = new ObjDoorInfo(DoorType.LockDoor1);
            Assert.True(param.GetDoorInfoC2(back) >= 0);
            Assert.Equal("55", back.DoorForcePassWord);
            Assert.Equal(7, back.DoorDrivertime);
            Assert.Equal(2, back.DoorValidTZ);
        }

        [Fact]
        public void TerminalCounts_ComeFromTheirOwnCodes()
        {
            var server = (STDDevServer)DeviceTests.Service<IDeviceServer>(DataTests.Start(standalone: true));
            server.InitDevice(new Machines { IP = "127.0.2.1" });
            server.Connect();
            StandaloneTerminal terminal = StandaloneTerminal.At("127.0.2.1");
            terminal.Options["MaxUserCount"] = "3000";
            terminal.Options["MaxFingerCount"] = "5000";
            server.STD_SetUserInfo(new List<UserInfo> { new UserInfo { BadgeNumber = "1" }, new UserInfo { BadgeNumber = "2" } }, null);
            var m = new Machines();
            server.STD_GetDeviceParam(m);
            Assert.Equal(2, m.usercount);
            Assert.Equal(3000, m.max_user_count);
            Assert.Equal(5000, m.max_finger_count);
        }

        [Fact]
        public void IdCard_WithoutACard_SaysNoCard()
        {
            Environment.SetEnvironmentVariable("OBMEVAN_IDREADER_DIR", Path.GetTempPath() + "obmevan-no-reader");
            Assert.Equal((int)IDReader.IDReaderError.NoCardDetected, new IDReader().ReadIDInfo(1, out _, out _));
        }

        [Fact]
        public void MultiSqlCondition_WithNullScalar_RollsBack()
        {
            DataTests.Start();
            var batch = new List<SqlStatement>
            {
                new SqlStatement { CommandText = "insert into departments(DEPTNAME) values('A')" },
                new SqlStatement { CommandText = "select null from (select count(*) from departments)", EffentNextType = EffentNextType.WhenHaveContine }
            };
            Assert.Equal(0, DbHelperOleDb.ExecuteMultiSql(batch));
            Assert.False(DbHelperOleDb.Exists("select count(*) from departments"));
        }

        [Fact]
        public void ChineseAntiPassbackText_NamesDoorsThreeAndFour()
        {
            File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Languages", "emnetman_zh-CHS.xml"));
            AppSite.Instance.SetNodeValue("Language", "zh-CHS");
            initLang.Lang = "zh-CHS";
            Assert.Equal("3号门读头间反潜,4号门读头间反潜", initLang.GetAntiComboxInfoEx()["5"]["192"]);
        }
    }
}
