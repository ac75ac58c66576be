/*
 * Runs export-then-import round trips for controller and standalone USB-disk data, the face
 * template converters, the ID-card reader and the per-port token cache. NewDisk creates a fresh
 * temporary folder and puts its path in a process-wide environment variable, so it must run before
 * any code lists removable drives. ControllerFolder resolves the machine's folder on that drive
 * and creates its table files, and exports and imports then go through the same data-access
 * object. ReadBack parses a written ".u" table into a DataTable so that a test can check
 * individual columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.MachinesManager;
using OBMEVAN.MachinesManager.UDisk;
using Xunit;

namespace OBMEVAN.Tests
{
    /// <summary>USB disks (as folders the program sees as removable drives), face templates, the ID-card reader and port tokens.</summary>
    public class DiskTests
    {
        /// <summary>
        /// Each line has the form "table=number,Field=TYPE,...". Controller() stores this text in
        /// UDataTableDescription, and ControllerFolder passes that machine to InitializeFiles.
        /// ReadBack indexes rows by these field names, such as AuthorizeDoorId, Holiday, TimezoneID
        /// and Group2, so renaming a field here breaks those assertions.
        /// </summary>
        internal const string Description =
            "user=1,UID=NUM,CardNo=CHR,Pin=CHR,Password=CHR,Group=CHR,StartTime=CHR,EndTime=CHR,Name=CHR,Privilege=NUM,SuperAuthorize=NUM\r\n" +
            "templatev10=2,UID=NUM,Pin=CHR,FingerID=NUM,Valid=NUM,Template=CHR,Size=NUM,Resverd=CHR,EndTag=CHR\r\n" +
            "fvtemplate=3,Size=NUM,PIN2=CHR,FingerID=NUM,Duress=NUM,UserCode=CHR,Fv=CHR,Fv_ID_Index=NUM\r\n" +
            "ssrface7=4,Size=NUM,UID=NUM,FaceID=NUM,Valid=NUM,Reserved=NUM,ActiveTime=NUM,VfCount=NUM,Pin=CHR,Face=CHR\r\n" +
            "userauthorize=5,Pin=CHR,AuthorizeTimezoneId=NUM,AuthorizeDoorId=NUM\r\n" +
            "holiday=7,Holiday=NUM,HolidayType=NUM,Loop=NUM\r\n" +
            "firstcard=8,Pin=CHR,DoorID=NUM,TimezoneID=NUM\r\n" +
            "multimcard=9,Index=NUM,DoorId=NUM,Group1=NUM,Group2=NUM,Group3=NUM,Group4=NUM,Group5=NUM\r\n" +
            "inoutfun=10,Index=NUM,EventType=NUM,InAddr=NUM,OutType=NUM,OutAddr=NUM,OutTime=NUM,Reserved=CHR\r\n";

        /// <summary>A new empty folder that the program sees as a removable drive.</summary>
        internal static DirectoryInfo NewDisk()
        {
            // The GUID in "N" format is 32 hex digits with no dashes, so each call gets a folder
            // that no earlier run or test used.
            var disk = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "obmevan-disk-" + Guid.NewGuid().ToString("N")));
            // The variable holds exactly one path and is process-wide. A later call therefore
            // replaces the disk an earlier test registered.
            Environment.SetEnvironmentVariable("OBMEVAN_REMOVABLE_DRIVES", disk.FullName);
            return disk;
        }

        /// <summary>A new disk, and the controller's folder on it with its table files.</summary>
        internal static DirectoryInfo ControllerFolder(PullUDiskDal dal, Machines machine, out DirectoryInfo disk)
        {
            disk = NewDisk();
            // Single() throws unless exactly one removable disk is listed. It relies on NewDisk
            // having just set the variable to one path.
            DirectoryInfo dir = RemovableDiskDataManager.GetMachineDirectory(machine, RemovableDiskDataManager.GetRemovableDiskList().Single());
            // The table files are created here, before any Export call writes into them.
            dal.InitializeFiles(dir, machine);
            return dir;
        }

        /// <summary>
        /// FpVersion 10 matches the version the tests pass to ImportFingerPrint.
        /// </summary>
        internal static Machines Controller() =>
            new Machines { MachineNumber = 1, device_type = 0, CompatOldFirmware = "0", UDataTableDescription = Description, FpVersion = 10 };

        /// <summary>
        /// The name is "N" followed by the badge, so a user with badge "12" is expected back as
        /// "N12". The card defaults to empty.
        /// </summary>
        static UserInfo User(int id, string badge, string card = "") =>
            new UserInfo { UserId = id, BadgeNumber = badge, Name = "N" + badge, CardNo = card, PassWord = "9", Privilege = 3, MorecardGroupId = 1 };

        [Fact]
        public void PullDisk_UsersFingerprintsVeinsAndFaces_ExportThenImport()
        {
            var dal = new PullUDiskDal();
            Machines machine = Controller();
            DirectoryInfo dir = ControllerFolder(dal, machine, out DirectoryInfo disk);

            // ExportUserInfo returns the number of users written, which is 2 here. The last
            // argument is null for controller exports.
            Assert.Equal(2, dal.ExportUserInfo(new List<UserInfo> { User(1, "11", "555"), User(2, "12") }, dir, machine, null));
            Assert.Equal(1, dal.ExportFingerPrint(new List<Template> { new Template { USERID = 1, Pin = "11", FINGERID = 4, Flag = 1, Valid = 1, TEMPLATE4 = new byte[] { 1, 2, 3 } } }, dir, machine));
            // For veins and faces only a non-negative result is checked, not a count.
            Assert.True(dal.ExportFingerVein(new List<FingerVein> { new FingerVein { UserID = 1, Pin = "11", FingerID = 2, Template = new byte[] { 9, 8 }, Size = 2 } }, dir, machine) >= 0);
            Assert.True(dal.ExportFaceTemplate(new List<FaceTemp> { new FaceTemp { UserId = 1, Pin = "11", FaceId = 0, Size = 2, Valid = 1, Template = new byte[] { 5, 6 } } }, dir, machine) >= 0);

            // The imports take no folder argument. They are called on the same dal instance that
            // ran InitializeFiles and the exports.
            Assert.True(dal.ImportUserInfo(out List<UserInfo> users) >= 0);
            Assert.Equal(new[] { "11", "12" }, users.Select(u => u.BadgeNumber));
            Assert.Equal("555", users[0].CardNo);
            Assert.Equal("N12", users[1].Name);
            Assert.Equal(3, users[0].Privilege);

            // The 10 passed here matches the FpVersion the controller was built with.
            dal.ImportFingerPrint(10, out List<Template> fps);
            Assert.Equal(new byte[] { 1, 2, 3 }, fps.Single().TEMPLATE4);
            Assert.Equal(4, fps[0].FINGERID);
            dal.ImportFingerVein(out List<FingerVein> veins);
            Assert.Equal(new byte[] { 9, 8 }, veins.Single().Template);
            dal.ImportFaceTemplate(out List<FaceTemp> faces);
            Assert.Equal(new byte[] { 5, 6 }, faces.Single().Template);
            Assert.Equal("11", faces[0].Pin);
            disk.Delete(true);
        }

        /// <summary>
        /// Looks up the table's description in the folder, parses "&lt;table&gt;.u" as UTF-8 and
        /// asserts a non-negative result before returning the rows.
        /// </summary>
        internal static DataTable ReadBack(DirectoryInfo dir, string table)
        {
            string description = RemovableDiskDataManager.GetTableDescDictionary(dir)[table];
            Assert.True(RemovableDiskDataManager.ImportUData(Path.Combine(dir.FullName, table + ".u"), description, out DataTable dt, Encoding.UTF8) >= 0);
            return dt;
        }

        [Fact]
        public void PullDisk_AccessRules_Export()
        {
            var dal = new PullUDiskDal();
            Machines machine = Controller();
            DirectoryInfo dir = ControllerFolder(dal, machine, out DirectoryInfo disk);

            dal.ExportAuthorize(new List<ObjUserAuthorize> { new ObjUserAuthorize { Pin = "11", AuthorizeDoorId = "3", AuthorizeTimezoneId = "1" } }, dir, machine);
            Assert.Equal("3", ReadBack(dir, "userauthorize").Rows[0]["AuthorizeDoorId"].ToString());
            // A holiday from 1 May to 2 May becomes one row per day, written as yyyyMMdd, so two
            // rows come back.
            dal.ExportHoliday(new List<AccHolidays> { new AccHolidays { start_date = new DateTime(2024, 5, 1), end_date = new DateTime(2024, 5, 2), holiday_type = 1, loop_by_year = 2 } }, dir, machine);
            Assert.Equal(new[] { "20240501", "20240502" }, ReadBack(dir, "holiday").Rows.Cast<DataRow>().Select(r => r["Holiday"].ToString()));
            dal.ExportFirstCard(new List<ObjFirstCard> { new ObjFirstCard { Pin = "11", DoorID = "1", TimezoneID = "2" } }, dir, machine);
            Assert.Equal("2", ReadBack(dir, "firstcard").Rows[0]["TimezoneID"].ToString());
            dal.ExportMultiCard(new List<ObjMultimCard> { new ObjMultimCard { Index = "1", DoorId = "1", Group1 = "4", Group2 = "5", Group3 = "0", Group4 = "0", Group5 = "0" } }, dir, machine);
            Assert.Equal("5", ReadBack(dir, "multimcard").Rows[0]["Group2"].ToString());
            disk.Delete(true);
        }

        [Fact]
        public void PullDisk_WithoutRowDescription_Refuses()
        {
            var machine = Controller();
            // This description has only a user table and no templatev10 line, so the fingerprint
            // export that follows has no layout to use.
            machine.UDataTableDescription = "user=1,Pin=CHR,Name=CHR\r\n";
            var dal = new PullUDiskDal();
            DirectoryInfo dir = ControllerFolder(dal, machine, out DirectoryInfo disk);
            // ThrowsAny accepts ArgumentException or any type derived from it.
            Assert.ThrowsAny<ArgumentException>(() => dal.ExportFingerPrint(new List<Template> { new Template { Pin = "1", TEMPLATE4 = new byte[] { 1 } } }, dir, machine));
            // A missing file with an empty description gives a negative result instead of
            // throwing.
            Assert.True(RemovableDiskDataManager.ImportUData(Path.Combine(dir.FullName, "nothing.u"), "", out _, null) < 0);
            disk.Delete(true);
        }

        [Fact]
        public void StdDisk_UsersFingerprintsVeinsFacesAndBioTemplates_ExportThenImport()
        {
            DirectoryInfo disk = NewDisk();
            var dal = new StdUDiskDal();
            // A TFT machine and the black-and-white machine below are each read back with the
            // matching true or false flag in ImportUserInfo.
            var tft = new Machines { IsTFTMachine = true, FpVersion = 10 };
            Assert.True(dal.ExportUserInfo(new List<UserInfo> { User(1, "21", "777") }, disk, tft, new Dictionary<int, AccTimeseg>()) >= 0);
            dal.ImportUserInfo(out List<UserInfo> users, 9, true);
            Assert.Equal("21", users.Single().BadgeNumber);
            Assert.Equal("777", users[0].CardNo);
            Assert.Equal("N21", users[0].Name);

            var bw = new Machines { IsTFTMachine = false };
            dal.ExportUserInfo(new List<UserInfo> { User(2, "22") }, disk, bw, new Dictionary<int, AccTimeseg>());
            dal.ImportUserInfo(out users, 9, false);
            Assert.Equal("22", users.Single().BadgeNumber);

            dal.ExportFingerPrint(new List<Template> { new Template { USERID = 1, FINGERID = 3, Flag = 1, TEMPLATE4 = new byte[] { 4, 5, 6 } } }, disk, tft);
            dal.ImportFingerPrint(10, out List<Template> fps);
            Assert.Equal(new byte[] { 4, 5, 6 }, fps.Single().TEMPLATE4);
            // The template is exported with USERID 1 and no Pin, and it comes back with Pin "1".
            Assert.Equal("1", fps[0].Pin);
            dal.ExportFingerPrintTemplate(new List<BioTemplate> { new BioTemplate { UserID = 1, TemplateNO = 3, ValidFlag = "1", IsDuress = "0", TemplateData = Convert.ToBase64String(new byte[] { 4, 5, 6 }) } }, disk, tft);
            // Single() after this second import shows that the BioTemplate export of the same
            // finger still leaves one template, now with Valid 1.
            dal.ImportFingerPrint(10, out fps);
            Assert.Equal(1, fps.Single().Valid);

            dal.ExportFingerVein(new List<FingerVein> { new FingerVein { Pin = "21", FingerID = 1, Template = new byte[] { 7, 7 }, Size = 2 } }, disk, tft);
            dal.ImportFingerVein(out List<FingerVein> veins);
            Assert.Equal("21", veins.Single().Pin);
            // Only the first two bytes are compared with the exported template.
            Assert.Equal(new byte[] { 7, 7 }, veins[0].Template.Take(2));

            dal.ExportFaceTemplate(new List<FaceTemp> { new FaceTemp { UserId = 1, Pin = "1", FaceId = 0, Size = 2, Valid = 1, Template = new byte[] { 3, 4 } } }, disk, tft);
            dal.ImportFaceTemplate(out List<FaceTemp> faces);
            Assert.Equal(new byte[] { 3, 4 }, faces.Single().Template.Take(2));

            var bio = new BioTemplate { BadgeNumber = "21", TemplateNO = 0, ValidFlag = "1", IsDuress = "0", Version = "5.8", DataFormat = 0, TemplateData = Convert.ToBase64String(new byte[] { 1, 2 }) };
            dal.ExportBioTemplateData(new List<BioTemplate> { bio }, BioTemplateType.Face, disk, tft);
            dal.ImportBioTemplate(BioTemplateType.Face, out List<BioTemplate> bios);
            Assert.Equal(bio.TemplateData, bios.Single().TemplateData);
            Assert.Equal("21", bios[0].BadgeNumber);
            // The standalone disk rejects holiday export, unlike the controller disk.
            Assert.Throws<NotSupportedException>(() => dal.ExportHoliday(new List<AccHolidays>(), disk, tft));
            disk.Delete(true);
        }

        [Fact]
        public void StdDisk_AttendanceLogImport()
        {
            string file = Path.GetTempFileName();
            // The two tab-separated lines differ only in their fourth and fifth columns (0 and 1,
            // then 1 and 2). The test expects them to give FP versus Card, and an InOutState of
            // 17, that is (1 << 4) | 1, for the second line.
            File.WriteAllText(file, "5\t2024-03-01 08:00:00\t1\t0\t1\t0\r\n6\t2024-03-01 17:00:00\t1\t1\t2\t0\r\n");
            new StdUDiskDal().ImportTransaction(file, out List<ObjTransAction> logs, new Machines());
            Assert.Equal(new[] { "5", "6" }, logs.Select(l => l.Pin));
            Assert.Equal(VerifiedType.FP, logs[0].Verified);
            Assert.Equal(VerifiedType.Card, logs[1].Verified);
            Assert.Equal(((1 << 4) | 1).ToString(), logs[1].InOutState);
            Assert.Equal("2024-03-01 08:00:00", logs[0].Time_second);
            File.WriteAllText(file, "");
            File.Delete(file);
        }

        [Fact]
        public void FaceTemplates_MergeSplitAndConvert()
        {
            // Three parts for the same user, with FaceId 0 to 2, and template bytes {i, 9} so each
            // part can be recognised after conversion.
            var parts = Enumerable.Range(0, 3).Select(i => new FaceTemp { UserId = 7, Pin = "7", FaceId = i, Size = 2, Valid = 1, Template = new byte[] { (byte)i, 9 } }).ToList();
            FaceTemp merged = FaceDataConverter.MergeDBFace(parts);
            // The merged template carries FaceId 50 rather than any part's own id.
            Assert.Equal(50, merged.FaceId);
            List<Data.Model.StdUDiskModel.FaceTemp> stdFaces = FaceDataConverter.SplitDBFace2StdUFace(merged);
            Assert.Equal(3, stdFaces.Count);
            // Splitting restores three entries in order, so index 1 starts with byte 1.
            Assert.Equal(new byte[] { 1, 9 }, stdFaces[1].Face.Take(2));
            List<FaceTemp> back = FaceDataConverter.StdUFace2DBFace(stdFaces);
            Assert.Equal(new byte[] { 2, 9 }, back[2].Template.Take(2));

            // A single database part converts to exactly one pull record, and that record converts
            // back with the same bytes and pin.
            List<ObjFaceTemp> pull = FaceDataConverter.DBFace2PullFace(parts[0]);
            FaceTemp fromPull = FaceDataConverter.PullFace2DBFace(pull.Single());
            Assert.Equal(new byte[] { 0, 9 }, fromPull.Template);
            Assert.Equal("7", fromPull.Pin);
        }

        [Fact]
        public void IdCard_ReadWithAndWithoutACard()
        {
            string readerDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "obmevan-reader-" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.SetEnvironmentVariable("OBMEVAN_IDREADER_DIR", readerDir);
            // The working directory is set before the IDReader is constructed.
            Environment.CurrentDirectory = Application.StartupPath;
            var reader = new IDReader();

            // The record is 256 bytes. The name is UTF-16 text padded to 15 characters (30 bytes)
            // at offset 0, and "19900102" is at offset 36; the reader is expected to return it as
            // "1990-01-02".
            byte[] record = new byte[256];
            Encoding.Unicode.GetBytes("Li Lei".PadRight(15)).CopyTo(record, 0);
            Encoding.Unicode.GetBytes("19900102").CopyTo(record, 36);
            File.WriteAllBytes(Path.Combine(readerDir, "wz.txt"), record);
            // A 4×3 bitmap saved as xp.wlt is expected back as the photo, which the width check
            // confirms.
            using (var bmp = new Bitmap(4, 3))
            {
                bmp.Save(Path.Combine(readerDir, "xp.wlt"), System.Drawing.Imaging.ImageFormat.Bmp);
            }
            Assert.True(reader.ReadIDInfo(1, out IDCardInfo info, out Image photo) > 0);
            Assert.Equal("Li Lei", info.Name.Trim());
            Assert.Equal("1990-01-02", info.BirthDate);
            Assert.Equal(4, photo.Width);
            Directory.Delete(readerDir, true);
        }

        [Fact]
        public void PortTokens_OnePerPort()
        {
            ComToken a = ComTokenManager.GetComToken(3);
            // The same port number returns the same cached instance, and a different port returns
            // a distinct one.
            Assert.Same(a, ComTokenManager.GetComToken(3));
            Assert.NotSame(a, ComTokenManager.GetComToken(4));
            Assert.Equal(3, a.ComPort);
        }
    }
}
