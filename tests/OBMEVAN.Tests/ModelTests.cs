/*
 * Checks how access-control models turn into command strings through ToPullCmdString and how
 * PullCmd2Model parses them back. Controller() builds machines that differ by device_type and
 * door_count, and Standalone() sets the standalone SDK type. The format changes with these:
 * controller output uses packed numbers and comma lists, while standalone output uses
 * tab-separated fields with extra group or face-type values. Failing parses return false, and some
 * tests also check what the out model holds after a failure.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using Xunit;

namespace OBMEVAN.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Defaults to device type 0 with four doors.
        /// </summary>
        static Machines Controller(int type = 0, int doors = 4) =>
            new Machines { device_type = type, door_count = doors };

        static Machines Standalone() =>
            new Machines { DevSDKType = SDKType.StandaloneSDK, device_type = 1000, door_count = 1 };

        /// <summary>
        /// The date is fixed at 1 January 2000, so only hour and minute affect the encoded values.
        /// </summary>
        static DateTime T(int h, int m) => new DateTime(2000, 1, 1, h, m, 0);

        [Fact]
        public void Timeseg_RoundTrip_ForControllerAndStandalone()
        {
            var ts = new AccTimeseg { id = 7, monday_start1 = T(8, 30), monday_end1 = T(17, 45), TimeZone2Id = 3 };
            string ctl = ts.ToPullCmdString(Controller(), 1);
            // A window packs the start HHMM into the high 16 bits and the end HHMM into the low
            // bits: (830 << 16) + 1745 = 54394880 + 1745 = 54396625.
            Assert.Contains("MonTime1=" + ((830 << 16) + 1745), ctl);
            Assert.EndsWith("TimezoneId=7", ctl);

            // The standalone form carries TimeZone2Id as a tab-delimited field. Unset days parse
            // back as null, as the Sunday check shows.
            string std = ts.ToPullCmdString(Standalone(), 1);
            Assert.Contains("\tTimeZone2Id=3\t", std);
            Assert.True(AccTimeseg.PullCmd2Model(std, out var back));
            Assert.Equal(7, back.id);
            Assert.Equal(T(8, 30), back.monday_start1);
            Assert.Equal(T(17, 45), back.monday_end1);
            Assert.Null(back.sunday_start1);
            Assert.Equal(3, back.TimeZone2Id);
        }

        [Fact]
        public void Timeseg_DefaultIdIsSentAsOne_AndEmptyOrReversedWindowsAsZero()
        {
            // Sunday window 1 is reversed (10:00 to 9:00) and window 2 is empty (9:00 to 9:00),
            // and both are expected to encode as 0.
            var ts = new AccTimeseg { id = 9, sunday_start1 = T(10, 0), sunday_end1 = T(9, 0), sunday_start2 = T(9, 0), sunday_end2 = T(9, 0) };
            // With 9 as both the id and the second argument, the command is expected to end with
            // TimezoneId=1.
            string cmd = ts.ToPullCmdString(Controller(), 9);
            Assert.StartsWith("SunTime1=0\tSunTime2=0\t", cmd);
            Assert.EndsWith("TimezoneId=1", cmd);
            Assert.DoesNotContain("TimeZone1Id", cmd);
            // A non-numeric time fails the parse, but the out model is still set, with id 0.
            Assert.False(AccTimeseg.PullCmd2Model("SunTime1=x\tTimezoneId=4", out var bad));
            Assert.Equal(0, bad.id);
        }

        [Fact]
        public void Door_RoundTrip_ForControllerAndStandalone()
        {
            // back_lock false is expected as Door1CloseAndLock=0. The controller form has no group
            // time zones and no trailing comma.
            var door = new AccDoor { door_no = 1, lock_delay = 8, sensor_delay = 20, force_pwd = "11", supper_pwd = "22", back_lock = false, lock_active_id = 5, opendoor_type = 4 };
            var zones = new Dictionary<int, AccTimeseg> { { 5, new AccTimeseg { TimeZone1Id = 6, TimeZone2Id = 7, TimeZone3Id = 8 } } };
            string ctl = door.ToPullCmdString(Controller(), 1, zones);
            Assert.StartsWith("Door1CloseAndLock=0,Door1ForcePassWord=11,", ctl);
            Assert.DoesNotContain("GroupTZ", ctl);
            Assert.False(ctl.EndsWith(","));
            Assert.True(AccDoor.PullCmd2Model(ctl, out var back));
            Assert.Equal(1, back.door_no);
            Assert.Equal(8, back.lock_delay);
            Assert.Equal(20, back.sensor_delay);
            Assert.Equal("22", back.supper_pwd);
            Assert.False(back.back_lock);
            Assert.Equal(5, back.lock_active_id);
            Assert.Equal(4, back.opendoor_type);

            // Standalone output looks up lock_active_id 5 in the zone dictionary and writes that
            // entry's zones 6, 7 and 8 as GroupTZ values.
            string std = door.ToPullCmdString(Standalone(), 1, zones);
            Assert.Contains("Door1GroupTZ1=6,Door1GroupTZ2=7,Door1GroupTZ3=8", std);
            Assert.True(AccDoor.PullCmd2Model(std, out back));
            Assert.Equal(20, back.sensor_delay);
        }

        [Fact]
        public void Door_FormatsByDeviceType()
        {
            var door = new AccDoor { door_no = 3, lock_delay = 6, lock_active_id = 2 };
            // Type 0 with two doors uses the Dm10LockOn prefix. Type 15 switches to a
            // tab-separated row keyed by ID and DevID.
            Assert.StartsWith("Dm10LockOn3=6,", door.ToPullCmdString(Controller(0, 2), 1, new Dictionary<int, AccTimeseg>()));
            Assert.StartsWith("ID=3\tDevID=1\tName=DoorForcePassWord", door.ToPullCmdString(Controller(15, 1), 1, new Dictionary<int, AccTimeseg>()));
            Assert.Contains("Reader1IOState=", door.ToPullCmdString(Controller(AccCommon.FPTFMachine), 1, new Dictionary<int, AccTimeseg>()));
            Assert.DoesNotContain("Reader1IOState=", door.ToPullCmdString(Controller(), 1, new Dictionary<int, AccTimeseg>()));
            // Passing 2 as the second argument puts Door3ValidTZ=1 into the output.
            Assert.Contains("Door3ValidTZ=1,", door.ToPullCmdString(Controller(), 2, new Dictionary<int, AccTimeseg>()));
        }

        [Fact]
        public void Door_Parse_RejectsTwoDoorsAndBadNumbers()
        {
            // Settings for two different doors in one string are rejected, as are non-numeric and
            // empty input.
            Assert.False(AccDoor.PullCmd2Model("Door1Drivertime=5,Door2Drivertime=6", out _));
            Assert.False(AccDoor.PullCmd2Model("Door1Drivertime=x", out _));
            Assert.False(AccDoor.PullCmd2Model("", out _));
        }

        [Fact]
        public void Holidays_RoundTrip_ForControllerAndStandalone()
        {
            // A range from 30 January to 1 February crosses a month boundary and is expected to
            // give three CRLF-joined lines with no trailing break. Parsing recovers the start and
            // end dates from them.
            var h = new AccHolidays { start_date = new DateTime(2024, 1, 30), end_date = new DateTime(2024, 2, 1), holiday_type = 2, loop_by_year = 1 };
            string ctl = h.ToPullCmdString(Controller());
            Assert.Equal("Holiday=20240130\tHolidayType=2\tLoop=1\r\nHoliday=20240131\tHolidayType=2\tLoop=1\r\nHoliday=20240201\tHolidayType=2\tLoop=1", ctl);
            Assert.True(AccHolidays.PullCmd2Model(ctl, out var back));
            Assert.Equal(h.start_date, back.start_date);
            Assert.Equal(h.end_date, back.end_date);
            Assert.Equal(2, back.holiday_type);

            string std = h.ToPullCmdString(Standalone());
            Assert.StartsWith("StartDate=2024-01-30\tEndDate=2024-02-01\t", std);
            Assert.True(AccHolidays.PullCmd2Model(std, out back));
            Assert.Equal(h.end_date, back.end_date);
        }

        [Fact]
        public void Holidays_WithoutRange_SendNothingToController_AndParseNeedsEightDigits()
        {
            // A holiday with no dates gives an empty controller string, while the standalone form
            // still writes empty date fields.
            Assert.Equal("", new AccHolidays().ToPullCmdString(Controller()));
            Assert.StartsWith("StartDate=\tEndDate=\t", new AccHolidays().ToPullCmdString(Standalone()));
            // A seven-digit date is rejected.
            Assert.False(AccHolidays.PullCmd2Model("Holiday=2024013", out _));
        }

        [Fact]
        public void LinkAgeIo_RoundTrip_AndType15Prefix()
        {
            var l = new AccLinkAgeIo { id = 4, trigger_opt = 5, in_address = 1, out_type_hide = 1, out_address = 2 };
            string ctl = l.ToPullCmdString(Controller());
            Assert.StartsWith("Index=4\tEventType=5\tInAddr=1\t", ctl);
            // Device type 15 puts InDevID and OutDevID before the index.
            Assert.StartsWith("InDevID=1\tOutDevID=1\tIndex=4", l.ToPullCmdString(Controller(15, 1)));
            Assert.True(AccLinkAgeIo.PullCmd2Model(ctl, out var back));
            Assert.Equal(4, back.id);
            Assert.Equal(5, back.trigger_opt);
            Assert.Equal(2, back.out_address);
        }

        [Fact]
        public void AntibackAndInterlock_RoundTrip()
        {
            string a = new AccAntiback { AntibackType = 3 }.ToPullCmdString(Controller());
            Assert.Equal("AntiPassback=3", a);
            Assert.True(AccAntiback.PullCmd2Model(a, out var ab));
            Assert.Equal(3, ab.AntibackType);
            // Each parser rejects the other model's key.
            Assert.False(AccAntiback.PullCmd2Model("InterLock=3", out _));

            string i = new AccInterlock { InterlockType = 2 }.ToPullCmdString(Controller());
            Assert.Equal("InterLock=2", i);
            Assert.True(AccInterlock.PullCmd2Model(i, out var il));
            Assert.Equal(2, il.InterlockType);
            Assert.False(AccInterlock.PullCmd2Model("InterLock=x", out _));
        }

        [Fact]
        public void MorecardempGroup_RoundTrip()
        {
            var g = new AccMorecardempGroup { id = 3, group_name = "G", Acount = 2, StdGroupNo = 4, StdGroupTz = 5, StdGroupVT = 6 };
            string cmd = g.ToPullCmdString(Standalone());
            Assert.Equal("Id=3\tGroupName=G\tMemo=\tAcount=2\tStdGroupNo=4\tStdGroupTz=5\tStdGroupVT=6", cmd);
            Assert.True(AccMorecardempGroup.PullCmd2Model(cmd, out var back));
            Assert.Equal("G", back.group_name);
            Assert.Equal(6, back.StdGroupVT);
            // After a failed parse, StdGroupNo is 0 even though the string contains 4.
            Assert.False(AccMorecardempGroup.PullCmd2Model("Id=3\tAcount=x\tStdGroupNo=4", out back));
            Assert.Equal(0, back.StdGroupNo);
        }

        [Fact]
        public void FaceTemp_RoundTrip_FaceTypeOnlyForStandalone()
        {
            // Byte 250 checks that values above 127 survive the round trip.
            var f = new FaceTemp { Size = 3, FaceId = 1, Valid = 1, Pin = "42", Template = new byte[] { 1, 2, 250 }, FaceType = 9 };
            string ctl = f.ToPullCmdString(Controller());
            Assert.DoesNotContain("FaceType", ctl);
            string std = f.ToPullCmdString(Standalone());
            Assert.EndsWith("\tFaceType=9", std);
            Assert.True(FaceTemp.PullCmd2Model(std, out var back));
            Assert.Equal("42", back.Pin);
            Assert.Equal(new byte[] { 1, 2, 250 }, back.Template);
            Assert.Equal(9, back.FaceType);
            // An empty face template produces an empty command.
            Assert.Equal("", new FaceTemp().ToPullCmdString(Controller()));
        }

        [Fact]
        public void FingerVein_RoundTrip_WithoutIndexForType102()
        {
            var v = new FingerVein { Size = 2, Pin = "7", FingerID = 3, Fv_ID_Index = 1, Template = new byte[] { 255, 254 } };
            string ctl = v.ToPullCmdString(Controller());
            Assert.EndsWith("\tFv_ID_Index=1", ctl);
            // The FVMachine102 device type drops the index field.
            Assert.DoesNotContain("Fv_ID_Index", v.ToPullCmdString(Controller(AccCommon.FVMachine102)));
            Assert.True(FingerVein.PullCmd2Model(ctl, out var back));
            Assert.Equal("7", back.Pin);
            Assert.Equal(3, back.FingerID);
            Assert.Equal(new byte[] { 255, 254 }, back.Template);
            // A non-numeric FingerID fails the parse.
            Assert.False(FingerVein.PullCmd2Model("Size=2\tFingerID=x", out _));
        }
    }
}
