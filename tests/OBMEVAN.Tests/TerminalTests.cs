/*
 * Drives STDDevServer against standalone terminals found by IP address, covering door control,
 * device options, users and templates, access rules, logs and real-time events, error codes and
 * the communication key. Connected starts the standalone program, takes its IDeviceServer, creates
 * a terminal at a new 127.0.1.N address and connects to it, so each check works on its own
 * terminal. Results are read back through the server or straight from the terminal's Rows and
 * Options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdSDK;
using OBMEVAN.MachinesManager;
using OBMEVAN.Stubs.Terminal;
using Xunit;

namespace OBMEVAN.Tests
{
    /// <summary>Standalone terminals, through the program started for them and the terminal stand-in.</summary>
    public class TerminalTests
    {
        static int terminalNo;

        /// <summary>Starts the program for standalone terminals and connects to a new terminal on this machine.</summary>
        static STDDevServer Connected(out StandaloneTerminal terminal)
        {
            var app = DataTests.Start(standalone: true);
            var server = (STDDevServer)DeviceTests.Service<IDeviceServer>(app);
            string ip = "127.0.1." + ++terminalNo;
            terminal = StandaloneTerminal.At(ip);
            // InitDevice must accept the Machines before Connect can return 0. FpVersion 10 is set
            // for every terminal made here.
            Assert.True(server.InitDevice(new Machines { ID = terminalNo, IP = ip, FpVersion = 10 }));
            Assert.Equal(0, server.Connect());
            Assert.True(server.IsConnected);
            return server;
        }

        [Fact]
        public void ConnectAndControlTheDoor()
        {
            STDDevServer server = Connected(out StandaloneTerminal terminal);
            var events = new List<ObjRTLogInfo>();
            // The handler is attached before monitoring starts, so that both door events are
            // caught.
            server.RTEvent += (m, log) => events.Add(log);
            Assert.Equal(0, server.STD_StartMonitor());
            Assert.Equal(0, server.OpenDoor(DoorType.LockDoor1, 5));
            Assert.Equal(0, server.STD_GetDoorState(out int state));
            // After OpenDoor, the state read back must be 1.
            Assert.Equal(1, state);
            Assert.Equal(0, server.CloseDoor(DoorType.LockDoor1));
            // STD_RaiseEvent returns how many events it delivered, 2 here, and they must arrive as
            // DoorOpen and then DoorClose.
            Assert.Equal(2, server.STD_RaiseEvent());
            Assert.Equal(new[] { EventType.DoorOpen, EventType.DoorClose }, events.Select(e => e.EType).ToArray());
            Assert.Equal(0, server.Disconnect());
            Assert.False(server.IsConnected);
        }

        [Fact]
        public void Settings_WriteAndReadBack()
        {
            STDDevServer server = Connected(out StandaloneTerminal terminal);
            // FreeTime is written but is not checked afterwards.
            var written = new Machines { FpVersion = 10, FreeTime = 30, VOLUME = 60, NetOn = 1, DateFormat = 2, Only1_1Mode = 1 };
            Assert.True(server.STD_SetDeviceParam(written) >= 0);
            // The ~DeviceName option comes back as device_name.
            Assert.Equal(0, server.STD_SetSysOption("~DeviceName", "Lobby"));
            var read = new Machines();
            server.STD_GetDeviceParam(read);
            Assert.Equal(10, read.FpVersion);
            Assert.Equal(60, read.VOLUME);
            Assert.Equal(1, read.NetOn);
            Assert.Equal(2, read.DateFormat);
            Assert.Equal(1, read.Only1_1Mode);
            Assert.Equal("Lobby", read.device_name);
            // Nothing writes device_type; the value 1000 comes from the terminal itself.
            Assert.Equal(1000, read.device_type);
        }

        [Fact]
        public void UsersAndTemplates()
        {
            STDDevServer server = Connected(out StandaloneTerminal terminal);
            var users = new List<UserInfo>
            {
                new UserInfo { UserId = 1, BadgeNumber = "5", Name = "Ann", CardNo = "900", PassWord = "12", MorecardGroupId = 3 },
                new UserInfo { UserId = 2, BadgeNumber = "6", Name = "" }
            };
            // The result is the number of users written, 2. The dictionary maps key 3, which
            // matches Ann's MorecardGroupId, to 2.
            Assert.Equal(2, server.STD_SetUserInfo(users, new Dictionary<int, int> { { 3, 2 } }));
            Assert.True(server.STD_GetAllUserInfo(out List<UserInfo> back) >= 0);
            Assert.Equal(new[] { "5", "6" }, back.Select(u => u.BadgeNumber));
            Assert.Equal("900", back[0].CardNo);
            // The user saved with an empty Name must come back named after its badge number, "6".
            Assert.Equal("6", back[1].Name);

            var fp = new Template { Pin = "5", FINGERID = 2, Flag = 3, TEMPLATE4 = new byte[] { 1, 2, 3 } };
            Assert.True(server.STD_SetUserFPTemplate(new List<Template> { fp }) >= 0);
            // The template is fetched by pin 5 and finger 2, the pair it was written under, and
            // Flag 3 must come back along with the bytes.
            Assert.Equal(0, server.STD_GetUserFpTemplate(5, 2, out Template t));
            Assert.Equal(new byte[] { 1, 2, 3 }, t.TEMPLATE4);
            Assert.Equal(3, t.Flag);

            var face = new FaceTemp { Pin = "5", FaceId = 0, Template = new byte[] { 7, 8 }, Size = 2, Valid = 1 };
            Assert.True(server.STD_SetUserFaceTemplate(new List<FaceTemp> { face }) >= 0);
            // The face is checked directly in the terminal's face table, which must hold exactly
            // one row.
            Assert.Single(terminal.Rows("face"));

            // Deleting the first user must also remove its fingerprint, so the same lookup
            // afterwards returns a negative code.
            Assert.Equal(0, server.STD_DeleteUserInfo(users.Take(1).ToList()));
            server.STD_GetAllUserInfo(out back);
            Assert.Equal("6", back.Single().BadgeNumber);
            Assert.True(server.STD_GetUserFpTemplate(5, 2, out t) < 0);
        }

        [Fact]
        public void AccessRules_TimeZonesGroupsHolidaysAndInitialise()
        {
            STDDevServer server = Connected(out StandaloneTerminal terminal);
            var zone = new AccTimeseg { TimeZone1Id = 4, monday_start1 = new DateTime(2000, 1, 1, 8, 0, 0), monday_end1 = new DateTime(2000, 1, 1, 17, 30, 0) };
            Assert.True(server.STD_SetTimeZone(new List<AccTimeseg> { zone }) >= 0);
            // The value holds seven 8-character day groups, each an HHmm start followed by an HHmm
            // end. Only Monday's first period is set: 8:00 to 17:30 gives "08001730" in the second
            // group, and every other group is zeros.
            Assert.Equal("00000000" + "08001730" + string.Concat(Enumerable.Repeat("00000000", 5)), terminal.Rows("timezone").Single()["Value"]);

            Assert.True(server.STD_SetGroup(new List<Group> { new Group { GroupNo = 2, TimeZoneId1 = 4 } }) >= 0);
            Assert.Equal("4", terminal.Rows("group").Single()["TimeZoneId1"]);
            Assert.True(server.STD_SetHoliday(new List<AccHolidays> { new AccHolidays { HolidayNo = 1, start_date = new DateTime(2024, 1, 1), end_date = new DateTime(2024, 1, 2), HolidayTZ = 4 } }) >= 0);
            // The holiday end date is stored as yyyy-MM-dd text.
            Assert.Equal("2024-01-02", terminal.Rows("holiday").Single()["EndDate"]);

            // After initialising, the terminal must hold one timezone open 00:00 to 23:59 on all
            // seven days, an unlockgroup row with Group1 "1", and no holidays.
            Assert.True(server.STD_InitializeDeviceData() >= 0);
            Assert.Equal("00002359000023590000235900002359000023590000235900002359", terminal.Rows("timezone").Single()["Value"]);
            Assert.Equal("1", terminal.Rows("unlockgroup").Single()["Group1"]);
            Assert.Empty(terminal.Rows("holiday"));
        }

        [Fact]
        public void LogsAndRealTimeEvents()
        {
            STDDevServer server = Connected(out StandaloneTerminal terminal);
            var events = new List<ObjRTLogInfo>();
            var cards = new List<ObjRTLogInfo>();
            server.RTEvent += (m, log) => events.Add(log);
            server.SwippingCard += (m, log) => cards.Add(log);
            Assert.Equal(0, server.STD_StartMonitor());
            // A punch by pin 5 and a card swipe are queued on the terminal. GetRTLogs then
            // delivers them: the punch as an Event_log through RTEvent, and the card number
            // through SwippingCard.
            terminal.Punch("5", 2, 0);
            terminal.SwipeCard(4242);
            server.GetRTLogs(ref Unused);
            ObjRTLogInfo punch = events.Single();
            Assert.Equal(EventType.Event_log, punch.EType);
            Assert.Equal("5", punch.Pin);
            Assert.Equal("4242", cards.Single().CardNo);

            // Only the punch is stored as a transaction, and it is read with Verified Card.
            // ClearGLog must then leave the log empty.
            Assert.True(server.STD_GetAllTransaction(out List<ObjTransAction> logs) >= 0);
            Assert.Equal("5", logs.Single().Pin);
            Assert.Equal(VerifiedType.Card, logs[0].Verified);
            Assert.Equal(0, server.STD_ClearGLog());
            server.STD_GetAllTransaction(out logs);
            Assert.Empty(logs);
            server.STD_StopMonitor();
        }

        /// <summary>
        /// Passed by ref to GetRTLogs only because the signature needs a variable; its value is
        /// never checked.
        /// </summary>
        static int Unused;

        [Fact]
        public void ErrorPaths_NotInitialisedNotConnectedAndControllerTables()
        {
            // A server that never had InitDevice returns -999 from Connect and from other calls,
            // and it has no DevInfo.
            var fresh = new STDDevServer();
            Assert.Equal(-999, fresh.Connect());
            Assert.Equal(-999, fresh.STD_ClearGLog());
            Assert.Null(fresh.DevInfo);

            STDDevServer server = Connected(out StandaloneTerminal terminal);
            // Writing the "user" table through the controller-style SetDeviceData call must return
            // -13.
            Assert.Equal(-13, server.SetDeviceData("user", "Pin=1", ""));
            server.Disconnect();
            // Once disconnected, an option write must fail with a negative code.
            Assert.True(server.STD_SetSysOption("VOLUME", "1") < 0);

            var noHost = new STDDevServer();
            noHost.InitDevice(new Machines { IP = "no-such-host" });
            // A host name that cannot be reached makes Connect return -1, not -999, because the
            // device was initialised.
            Assert.Equal(-1, noHost.Connect());
        }

        [Fact]
        public void CommunicationKey_OnlyTheProgramThatSetItConnects()
        {
            STDDevServer server = Connected(out StandaloneTerminal terminal);
            // After key 1234 is set, the same server reconnects, since it keeps the key it set.
            Assert.Equal(0, server.STD_SetDeviceCommPwd(1234));
            server.Disconnect();
            Assert.Equal(0, server.Connect());
            var other = new STDDevServer();
            // A second server with the same DevInfo but no key is refused with -1 until it also
            // sets 1234.
            other.InitDevice(server.DevInfo);
            Assert.Equal(-1, other.Connect());
            other.STD_SetDeviceCommPwd(1234);
            Assert.Equal(0, other.Connect());
            // Changing COMKey to "99" on the terminal makes the next connect with 1234 fail.
            terminal.Options["COMKey"] = "99";
            other.Disconnect();
            Assert.Equal(-1, other.Connect());
        }
    }
}
