using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Host;
using OBMEVAN.MachinesManager;
using Xunit;

namespace OBMEVAN.Tests
{
    /// <summary>Door controllers, through the services of the started program and the controller stand-in.</summary>
    public class DeviceTests
    {
        static int machineId;

        /// <summary>Starts the program and connects its device server to a new controller on this machine.</summary>
        internal static HostApplication StartWithController(int deviceType = 0)
        {
            HostApplication app = DataTests.Start();
            var server = Service<IDeviceServer>(app);
            Assert.True(server.InitDevice(new Machines { ID = ++machineId, IP = "127.0.0." + machineId, device_type = deviceType, door_count = 4 }));
            Assert.Equal(0, server.Connect());
            return app;
        }

        internal static T Service<T>(HostApplication app) => (T)app.GetService(typeof(T));

        [Fact]
        public void Users_AddListCountAndDelete()
        {
            var users = Service<IUser>(StartWithController());
            Assert.Equal(0, users.Add(new ObjUser { Pin = "2", Name = "Bo", CardNo = "77", Password = "1", Group = "1", StartTime = "0", EndTime = "0" }));
            Assert.Equal(0, users.Add(new List<ObjUser> { new ObjUser { Pin = "1", Name = "Al" }, new ObjUser { Pin = "3", Name = "Cy" } }));
            List<ObjUser> list = null;
            int ret = 0;
            list = users.GetList(ref ret);
            Assert.Equal(new[] { "1", "2", "3" }, list.Select(u => u.Pin));
            Assert.Equal("77", list[1].CardNo);
            Assert.Equal(1, users.GetAllCount("Pin=2", ""));
            Assert.Equal(0, users.Delete(list[1]));
            Assert.Equal(2, users.GetAllCount());
            Assert.Equal(0, users.Delete());
            Assert.Equal(0, users.GetAllCount());
        }

        [Fact]
        public void AuthorisationsAndTemplates()
        {
            var app = StartWithController();
            int ret = 0;
            var rights = Service<IUserAuthorize>(app);
            rights.Add(new ObjUserAuthorize { Pin = "1", AuthorizeDoorId = "15", AuthorizeTimezoneId = "1" });
            Assert.Equal("15", rights.GetList(ref ret).Single().AuthorizeDoorId);

            var fp = Service<ITemplateV10>(app);
            fp.Add(new ObjTemplateV10 { Pin = "1", FingerID = FingerType.Finger3, Valid = ValidType.Duress, Template = "QUJD", Size = "3" });
            fp.Add(new ObjTemplateV10 { Pin = "1", FingerID = (FingerType)19, Valid = ValidType.Available, Template = "REVG", Size = "3" });
            List<ObjTemplateV10> fps = fp.GetList(ref ret);
            ObjTemplateV10 duress = fps.Single(f => f.Template == "QUJD");
            Assert.Equal(ValidType.Duress, duress.Valid);
            ObjTemplateV10 post = fps.Single(f => f.Template == "REVG");
            Assert.Equal(FingerType.Finger3, post.FingerID);
            Assert.Equal(ValidType.POST, post.Valid);

            var veins = Service<IFVTemplate>(app);
            veins.Add(new ObjFVTemplate { Pin2 = "1", FingerID = "2", Fv_ID_Index = "0", Size = "2", Duress = "0", UserCode = "1", Fv = "AQI=" });
            Assert.Equal(1, veins.GetAllCount());
            Assert.Equal(0, veins.Delete(new List<ObjFVTemplate> { new ObjFVTemplate() }));
            Assert.Equal(1, veins.GetAllCount());

            var faces = Service<IFaceTemp>(app);
            faces.Add(new List<ObjFaceTemp> { new ObjFaceTemp { Pin = "1", FaceID = 0, Size = 3, Valid = 1, Face = "AAEC" } });
            Assert.Equal("AAEC", faces.GetList(ref ret).Single().Face);

            var bio = Service<IBioTemplate>(app);
            Assert.Equal(0, bio.Delete());
        }

        [Fact]
        public void AccessRules_TimeZonesHolidaysFirstCardMultiCardAndLinkage()
        {
            var app = StartWithController();
            int ret = 0;
            var zones = Service<ITimeZone>(app);
            zones.Add(new ObjTimeZone { TimezoneId = "2", MonTime1 = ((800 << 16) + 1700).ToString() });
            Assert.Equal(((800 << 16) + 1700).ToString(), zones.GetList(ref ret).Single().MonTime1);

            var holidays = Service<IHoliday>(app);
            holidays.Add(new ObjHoliday { Holiday = "20240101", HolidayType = HolidayType.Type2, Loop = LoopType.Loop });
            ObjHoliday h = holidays.GetList(ref ret).Single();
            Assert.Equal(HolidayType.Type2, h.HolidayType);
            Assert.Equal(LoopType.Loop, h.Loop);

            var first = Service<IFirstCard>(app);
            first.Add(new ObjFirstCard { Pin = "1", DoorID = "1", TimezoneID = "2" });
            first.Add(new ObjFirstCard { Pin = "1", DoorID = "2", TimezoneID = "2" });
            Assert.Equal(2, first.GetAllCount());
            Assert.Equal(0, first.Delete(new ObjFirstCard { Pin = "1", DoorID = "2", TimezoneID = "2" }));
            Assert.Equal("1", first.GetList(ref ret).Single().DoorID);
            Assert.Equal(0, first.Delete(new List<ObjFirstCard> { new ObjFirstCard { Pin = "1" } }));
            Assert.Equal(0, first.GetAllCount());

            var multi = Service<IMultimCard>(app);
            multi.Add(new ObjMultimCard { Index = "1", DoorId = "1", Group1 = "1", Group2 = "2", Group3 = "0", Group4 = "0", Group5 = "0" });
            Assert.Equal("2", multi.GetList(ref ret).Single().Group2);

            var links = Service<IInOutFun>(app);
            links.Add(new ObjInOutFun { Index = "1", EventType = EventType.DoorOpen, InAddr = InAddrType.In1, OutType = OutType.Auxiliary, OutAddr = OutAddrType.Out2, OutTime = "5" });
            ObjInOutFun link = links.GetList(ref ret).Single();
            Assert.Equal(EventType.DoorOpen, link.EventType);
            Assert.Equal(OutAddrType.Out2, link.OutAddr);
        }

        [Fact]
        public void EventLog_AddListCountDelete()
        {
            var log = Service<ITransAction>(StartWithController());
            log.Add(new ObjTransAction { Pin = "1", Cardno = "0", DoorID = "1", EventType = EventType.ValidPunch, InOutState = "0", Time_second = "1000", Verified = VerifiedType.Card });
            log.Add(new ObjTransAction { Pin = "2", Cardno = "0", DoorID = "2", EventType = EventType.DoorOpen, InOutState = "1", Time_second = "1001", Verified = VerifiedType.None });
            int ret = 0;
            List<ObjTransAction> all = log.GetList(ref ret);
            Assert.Equal(2, all.Count);
            Assert.Equal(VerifiedType.Card, all.First(t => t.Pin == "1").Verified);
            Assert.Equal(1, log.GetAllCount("DoorID=2", ""));
            Assert.Equal(0, log.Delete(new List<ObjTransAction> { new ObjTransAction() }));
            Assert.Equal(2, log.GetAllCount());
            Assert.Equal(0, log.Delete());
            Assert.Equal(0, log.GetAllCount());
        }

        [Fact]
        public void ControllerSettings_WriteAndReadBack()
        {
            var app = StartWithController();
            var param = Service<IDeviceParam>(app);
            Assert.Equal(0, param.SetCommunication("0", "192.0.2.10", "192.0.2.1", "255.255.255.0"));
            Assert.Equal(0, param.SetAntiPassback(2));
            Assert.Equal(0, param.GetParamsValues("IPAddress,AntiPassback", out string values));
            Assert.Equal("IPAddress=192.0.2.10,AntiPassback=2", values);

            var door = new ObjDoorInfo(DoorType.LockDoor2) { DoorForcePassWord = "123", DoorDrivertime = 6, DoorDetectortime = 20, DoorValidTZ = 1 };
            Assert.True(param.SetDoorParam(door, Service<IDeviceServer>(app).DevInfo) >= 0);
            var back = new ObjDoorInfo(DoorType.LockDoor2);
            Assert.Equal(1, param.getVife(back));
            Assert.True(param.GetDoorInfo(back) >= 0);
            Assert.Equal("123", back.DoorForcePassWord);
            Assert.Equal(6, back.DoorDrivertime);
            Assert.Equal(20, back.DoorDetectortime);

            Service<IDeviceServer>(app).SetDeviceParam("~SerialNumber=SN42,FirmVer=1.2,LockCount=4");
            var baseParam = new ObjDeviceParam();
            Assert.True(param.GetBaseParam(baseParam) >= 0);
            Assert.Equal("SN42", baseParam.SerialNumber);
            Assert.Equal(4, baseParam.LockCount);
        }

        [Fact]
        public void DeviceServer_ControlRealTimeLogSearchAddressAndFiles()
        {
            var app = StartWithController();
            var server = Service<IDeviceServer>(app);
            var events = new List<ObjRTLogInfo>();
            var cards = new List<ObjRTLogInfo>();
            server.RTEvent += (m, log) => events.Add(log);
            server.SwippingCard += (m, log) => cards.Add(log);

            Assert.Equal(0, server.ControlDevice(1, 2, 1, 5, 0, ""));
            Service<ITransAction>(app).Add(new ObjTransAction { Pin = "7", Cardno = "12345", DoorID = "1", EventType = EventType.ValidPunch, InOutState = "0", Time_second = "2024-01-02 03:04:05", Verified = VerifiedType.Card });
            int err = 0;
            Assert.Equal(2, server.GetRTLogs(ref err).Count);
            Assert.Equal(EventType.DoorOpen, events[0].EType);
            Assert.Equal("2", events[0].DoorID);
            Assert.Equal("12345", cards.Single().CardNo);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), cards[0].Date);
            Assert.Empty(server.GetRTLogs(ref err));
            Assert.True(server.ControlDevice(99, 0, 0, 0, 0, "") < 0);

            server.SetDeviceParam("MAC=00:17:61:01:02:03,IPAddress=192.0.2.5");
            Assert.Equal(0, server.ModifyIPAddress("UDP", "127.0.0.1", "MAC=00:17:61:01:02:03,IPAddress=192.0.2.6"));
            ObjMachine found = server.SearchDeviceEx("UDP", "127.0.0.1").Single(m => m.MAC == "00:17:61:01:02:03");
            Assert.Equal("192.0.2.6", found.IP);

            byte[] file = Encoding.ASCII.GetBytes("firmware");
            Assert.Equal(0, server.SetDeviceFileData("emfw.cfg", ref file[0], file.Length, ""));
            byte[] read = new byte[100];
            int size = read.Length;
            Assert.Equal(0, server.GetDeviceFileData(ref read[0], ref size, "emfw.cfg", ""));
            Assert.Equal("firmware", Encoding.ASCII.GetString(read, 0, size));
            Assert.True(server.GetDeviceFileData(ref read[0], ref size, "none", "") < 0);
            server.Disconnect();
        }

        [Fact]
        public void Controller_KeepsItsDataAcrossConnections()
        {
            var app = StartWithController();
            var server = Service<IDeviceServer>(app);
            Service<IUser>(app).Add(new ObjUser { Pin = "9", Name = "Di" });
            server.Disconnect();
            Assert.Equal(0, server.Connect());
            Assert.Equal(1, Service<IUser>(app).GetAllCount());
            var other = new DevServer();
            other.InitDevice(server.DevInfo);
            Assert.Equal(0, other.Connect());
            Assert.Equal(1, other.GetDeviceDataCount("user", "", ""));
        }

        [Fact]
        public void NewController_ReportsItsIdentityAndDoors()
        {
            var app = StartWithController();
            var baseParam = new ObjDeviceParam();
            Assert.True(Service<IDeviceParam>(app).GetBaseParam(baseParam) >= 0);
            Assert.StartsWith("SN127000000", baseParam.SerialNumber);
            Assert.NotEmpty(baseParam.FirmVer);
            Assert.Equal(4, baseParam.LockCount);
            Assert.Equal(4, baseParam.ReaderCount);
        }

        [Fact]
        public void Controller_ErrorPaths_NotConnectedAndNoSuchHost()
        {
            var app = StartWithController();
            var server = Service<IDeviceServer>(app);
            server.Disconnect();
            Assert.False(server.IsConnected);
            Assert.True(Service<IUser>(app).GetAllCount() < 0);
            int ret = 0;
            Assert.Null(Service<IUser>(app).GetList(ref ret));
            Assert.True(ret < 0);
            Assert.True(new DevServer().Connect() < 0);

            server.InitDevice(new Machines { IP = "no-such-host" });
            int result = server.Connect();
            Assert.Equal(-306, result);
            Assert.True(PullSDkErrorInfos.GetDic().ContainsKey(result));
        }
    }
}
