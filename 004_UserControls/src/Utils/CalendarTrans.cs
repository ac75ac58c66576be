using System;
using System.Globalization;

namespace Utils
{
    public class CalendarTrans
    {        
        public static string DateFormatShortString = "yyyy-MM-dd";
        private static string _timeFormatStr = "HH:mm:ss";
        public static string TimeFormatStr  { get { return _timeFormatStr; } }
        public static string DateFormatString { get { return DateFormatShortString + " " + TimeFormatStr; } }

        #region 日期转换器
        //hejri
        private static int[] hejrilen = new int[12] { 20, 50, 79, 110, 141, 172, 203, 234, 265, 295, 325, 355 };
        private static int[] hejrimon = new int[13] { 10, 11, 12, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

        //christian
        private static int[] Chrismon = new int[13] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 1, 2, 3 };
        private static int[] Chrislen = new int[12] { 11, 41, 72, 102, 133, 164, 196, 225, 255, 286, 317, 345 };
        private static int[] Chrismlen = new int[12] { 31, 31, 31, 31, 31, 31, 30, 30, 30, 30, 30, 29 };

        /// <summary>
        /// Truncates toward zero, with a 1e-7 tolerance so a value just under a whole number is not
        /// rounded down. Example: 2.9999999 gives 3 and -2.5 gives -2.
        /// </summary>
        private static long IntPart(double AFloatNum)
        {
            long result = 0;

            if (AFloatNum < -0.0000001) result = System.Convert.ToInt64(Math.Ceiling(AFloatNum - 0.0000001));
            else result = System.Convert.ToInt64(Math.Floor(AFloatNum + 0.0000001));

            return result;
        }

        /// <summary>
        /// 由日期值控件的日期字串获取日期数值
        /// </summary>        
        public static void GetDateValueFromString(string Timestr, out int aYear, out int aMonth, out int aDay)
        {
            string datestr = DateFormatShortString;
            string spacestr = "-";
            int n, p1, p2, p3;
            string s = string.Empty;

            aYear = 0; aMonth = 0; aDay = 0;

            int y = 0;
            int m = 0;
            int d = 0;

            if (Timestr.Length > 0)
            {
                // When the format uses "/" or ".", the other separators in the input are rewritten
                // to match so mixed input still splits.
                if (datestr.IndexOf(@"/") > 0)
                {
                    spacestr = "/";
                    Timestr = Timestr.Replace(".", "/");
                    Timestr = Timestr.Replace("-", "/");
                }
                else if (datestr.IndexOf(".") > 0)
                {
                    spacestr = ".";
                    Timestr = Timestr.Replace(@"/", ".");
                    Timestr = Timestr.Replace("-", ".");
                }

                n = Timestr.IndexOf(spacestr);
                if (n > 0)
                {
                    s = Timestr.Substring(0, n);
                    s = s.Trim();
                    if (s.Length > 0) y = System.Convert.ToInt32(s);
                }

                // If no separator was found, n is -1 and the whole string stays for the month and
                // day step.
                Timestr = Timestr.Substring(n + 1);
                n = Timestr.IndexOf(spacestr);
                if (n > 0)
                {
                    s = Timestr.Substring(0, n);
                    s = s.Trim();
                    if (s.Length > 0) m = System.Convert.ToInt32(s);

                    s = Timestr.Substring(n + 1);
                    s = s.Trim();
                    if (s.Length > 0) d = System.Convert.ToInt32(s);
                }

                // Reduces the format to a three-letter order string, "ymd" for the default, whose
                // positions match y, m and d as read above.
                s = datestr.Replace("yyyy", "y");
                s = s.Replace("yy", "y");
                s = s.Replace("MM", "m");
                s = s.Replace("M", "m");
                s = s.Replace("dd", "d");
                s = s.Replace("d", "d");

                s = s.Replace("-", "");
                s = s.Replace(@"/", "");
                s = s.Replace(".", "");

                p1 = s.IndexOf("y");
                p2 = s.IndexOf("m");
                p3 = s.IndexOf("d");

                switch (p1)
                {
                    case 0:
                        aYear = y;
                        break;
                    case 1:
                        aYear = m;
                        break;
                    case 2:
                        aYear = d;
                        break;
                }

                switch (p2)
                {
                    case 0:
                        aMonth = y;
                        break;
                    case 1:
                        aMonth = m;
                        break;
                    case 2:
                        aMonth = d;
                        break;
                }
                switch (p3)
                {
                    case 0:
                        aDay = y;
                        break;
                    case 1:
                        aDay = m;
                        break;
                    case 2:
                        aDay = d;
                        break;
                }
            }
        }
        
        /// <summary>
        /// 返回屏显标准日期
        /// </summary>        
        public static string GetDatestr(int aYear, int aMonth, int aDay)
        {
            string datestr = DateFormatShortString;

            // Left-pads with zeros and keeps the last 4 digits, so 25 gives "0025". A year past
            // 9999 loses its leading digits.
            string y = "0000" + aYear.ToString();
            y = y.Substring(y.Length - 4);
            string s1 = datestr.Replace("yyyy", y).Replace("yy", y);

            string m = "00" + aMonth.ToString();
            m = m.Substring(m.Length - 2);
            string s2 = s1.Replace("MM", m).Replace("M", m);

            string d = "00" + aDay.ToString();
            d = d.Substring(d.Length - 2);
            return s2.Replace("dd", d).Replace("d", d);
        }

        /// <summary>
        /// 公历转伊斯兰历
        /// </summary>
        public static void ChristianToIslamic(int AYear, int AMonth, int ADay, out int aYear, out int aMonth, out int aDay)
        {
            long n1, n2, n3, n4;
            if (AYear > 1582 || (AYear == 1582 && AMonth > 10) || (AYear == 1582 && AMonth == 10 && ADay > 14))
                n1 = IntPart((1461 * (AYear + 4800 + IntPart((AMonth - 14) / 12))) / 4) + IntPart((367 * (AMonth - 2 - 12 * IntPart((AMonth - 14) / 12))) / 12) - IntPart((3 * (IntPart((AYear + 4900 + IntPart((AMonth - 14) / 12)) / 100))) / 4) + ADay - 32075;
            else
                n1 = 367 * AYear - IntPart((7 * (AYear + 5001 + IntPart((AMonth - 9) / 7))) / 4) + IntPart((275 * AMonth) / 9) + ADay + 1729777;

            // Rebases the day number onto the Islamic epoch and splits it into 30-year cycles of
            // 10631 days; n2 counts the cycles and n1 keeps the day within the cycle.
            n1 = n1 - 1948440 + 10632; n2 = IntPart((n1 - 1) / 10631); n1 = n1 - 10631 * n2 + 354;
            // n3 is the year within the current 30-year cycle; the later year is 30 * n2 + n3 -
            // 30.
            n3 = (IntPart((10985 - n1) / 5316)) * (IntPart((50 * n1) / 17719)) + (IntPart(n1 / 5670)) * (IntPart((43 * n1) / 15238));
            n1 = n1 - (IntPart((30 - n3) / 15)) * (IntPart((17719 * n3) / 50)) - (IntPart(n3 / 16)) * (IntPart((15238 * n3) / 43)) + 29;
            // Months alternate 30 and 29 days, about 709/24 = 29.54 days each; 24 * n1 / 709 picks
            // the month and the remainder is the day.
            aMonth = System.Convert.ToInt32(IntPart((24 * n1) / 709));
            aDay = System.Convert.ToInt32(n1 - IntPart((709 * aMonth) / 24));
            aYear = System.Convert.ToInt32(30 * n2 + n3 - 30);
        }
        
        /// <summary>
        /// 公历转波斯历
        /// </summary>
        public static void ChristianToHejri(int AYear, int AMonth, int ADay, out int aYear, out int aMonth, out int aDay)
        {
            int v, ZZ, yy, t, i;
            bool r = false;

            DateTime tTime = new DateTime(AYear, AMonth, ADay);
            t = tTime.Year;
            // The boundary shift depends on whether the year before was a leap year, tested as (t
            // - 1) % 4.
            if ((t - 1) % 4 == 0) r = true;
            if (r)
            {
                // This writes to the shared static table, so concurrent calls can see each other's
                // boundaries.
                hejrilen[0] = 19; hejrilen[1] = 49;
            }
            else
            {
                hejrilen[0] = 20; hejrilen[1] = 50;
            }

            yy = tTime.DayOfYear; i = 0;
            // Finds the first boundary at or after the day of year. If none is found, i reaches 12
            // and hejrimon[12] is used.
            while (yy > hejrilen[i])
            {
                i = i + 1;
                if (i > 11) break;
            }

            ZZ = hejrimon[i];
            if (i > 0)
                v = yy - hejrilen[i - 1];
            else
                v = yy + (30 - hejrilen[0]);

            // Days before the third boundary still belong to the previous solar year, which is
            // offset by 622 instead of 621.
            if (i <= 2)
                t = tTime.Year - 622;
            else
                t = tTime.Year - 621;

            aYear = t;
            aMonth = ZZ;
            aDay = v;
        }        

        /// <summary>
        /// 伊斯兰历转公历
        /// </summary>
        public static bool IslamicToChristian(string ADatestr, out System.DateTime NewDate)
        {
            int y, m, d;
            GetDateValueFromString(ADatestr, out y, out m, out d);
            if ((y == 0) || (m == 0) || (d == 0))
            {
                NewDate = DateTime.Now;
                return false;
            }

            // Islamic date to Julian day number: 354 days per year plus 11 leap days every 30
            // years, months alternating 30 and 29.
            long n1 = IntPart((11 * y + 3) / 30) + 354 * y + 30 * m - IntPart((m - 1) / 2) + d + 1948440 - 385;

            long t, tt, v;
            // 2299160 is the last Julian-calendar day before the Gregorian switch; later days use
            // the Gregorian inverse and earlier ones the Julian inverse.
            if (n1 > 2299160)
            {
                t = n1 + 68569; tt = IntPart((4 * t) / 146097); t = t - IntPart((146097 * tt + 3) / 4);
                v = IntPart((4000 * (t + 1)) / 1461001); t = t - IntPart((1461 * v) / 4) + 31;
                long j = IntPart((80 * t) / 2447); d = System.Convert.ToInt32(t - IntPart((2447 * j) / 80));
                t = IntPart(j / 11); m = System.Convert.ToInt32(j + 2 - 12 * t); y = System.Convert.ToInt32(100 * (tt - 49) + v + t);
            }
            else
            {
                v = n1 + 1402; long j = IntPart((v - 1) / 1461);  t = v - 1461 * j; tt = IntPart((t - 1) / 365) - IntPart(t / 1461);
                v = t - 365 * tt + 30; t = IntPart((80 * v) / 2447); d = System.Convert.ToInt32(v - IntPart((2447 * t) / 80));
                v = IntPart(t / 11); m = System.Convert.ToInt32(t + 2 - 12 * v); y = System.Convert.ToInt32(4 * j + tt + v - 4716);
            }
            try
            {
                // An out-of-range result falls back to the current time but still returns true;
                // only a zero part returns false.
                NewDate = new DateTime(y, m, d);
            }
            catch
            {
                NewDate = DateTime.Now;
            }

            return true;
        }
        
        /// <summary>
        /// 波斯历转公历
        /// </summary>
        public static bool HejriToChristian(string hejritm, out System.DateTime NewDate)
        {
            int y, m, d;
            // The parts are passed out in the order month, day, year. With the "yyyy-MM-dd"
            // default, y holds the day part, m the year part and d the month part. These are then
            // fed to ToDateTime as (year, month, day).
            GetDateValueFromString(hejritm, out m, out d, out y);
            if ((y == 0) || (m == 0) || (d == 0))
            {
                NewDate = DateTime.Now;
                return false;
            }

            PersianCalendar pc = new PersianCalendar();
            try
            {
                NewDate = pc.ToDateTime(m, d, y, 0, 0, 0, 0);
            }
            catch
            {
                NewDate = DateTime.Now;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取基于某种特定历法的天
        /// </summary>        
        public static string GetDayStr(UserControls.CalendarType CalendType, System.DateTime ADate)
        {            
            int year = ADate.Year;
            int month = ADate.Month;
            int day = ADate.Day;
            try
            {
                if (CalendType == UserControls.CalendarType.Type_AR)
                {                    
                    ChristianToIslamic(ADate.Year, ADate.Month, ADate.Day, out year, out month, out day);
                }
                else if (CalendType == UserControls.CalendarType.Type_IR)
                {
                    ChristianToHejri(ADate.Year, ADate.Month, ADate.Day, out year, out month, out day);                    
                }
            }
            catch
            {
            }

            return day.ToString();
        }

        /// <summary>
        /// 获取基于某种特定历法的日期
        /// </summary>        
        public static string GetDateStr(UserControls.CalendarType CalendType, System.DateTime ADate)
        {
            int year = ADate.Year;
            int month = ADate.Month;
            int day = ADate.Day;
            try
            {
                if (CalendType == UserControls.CalendarType.Type_AR)
                {
                    ChristianToIslamic(ADate.Year, ADate.Month, ADate.Day, out year, out month, out day);                        
                }
                else if (CalendType == UserControls.CalendarType.Type_IR)
                {
                    ChristianToHejri(ADate.Year, ADate.Month, ADate.Day, out year, out month, out day);                    
                }
            }
            catch
            {
            }
            return GetDatestr(year, month, day);
        }

        /// <summary>
        /// 获取时间字符串
        /// </summary>      
        public static string GetTimeStr(System.DateTime ADate)
        {
            return ADate.ToString(TimeFormatStr);
        }

        public static string GetDateTimeStr(UserControls.CalendarType CalendType, System.DateTime ADate)
        {
            return GetDateStr(CalendType, ADate) + " " + GetTimeStr(ADate);
        }

        public static bool ParseDate(UserControls.CalendarType CalendType, string Datestr, out DateTime NewDate)
        {
            int y, m, d;
            bool Result = false;
            // Only an empty string is checked here. A null Datestr reaches the parsers and fails
            // there.
            if (Datestr == string.Empty)
            {
                NewDate = DateTime.Now;
                return Result;
            }

            try
            {
                if (CalendType == UserControls.CalendarType.Type_AR)
                {
                    Result = IslamicToChristian(Datestr, out NewDate);
                }
                else if (CalendType == UserControls.CalendarType.Type_IR)
                {
                    Result = HejriToChristian(Datestr, out NewDate);                    
                }
                else
                {
                    GetDateValueFromString(Datestr, out y, out m, out d);
                    NewDate = new DateTime(y, m, d);
                    Result = true;
                }
            }
            catch
            {
                NewDate = DateTime.Now;
            }
            return Result;
        }

        public static void ParseDateTime(UserControls.CalendarType CalendType, string DateTimestr, out DateTime NewDate)
        {
            // Throws when the input is shorter than the date format, since this Substring is
            // outside the try.
            string dateStr = DateTimestr.Substring(0, DateFormatShortString.Length);
            string timeStr = string.Empty;
            TimeSpan ts = new TimeSpan(0,0,0);
            try
            {
                // Time is read only when the length is exactly date + space + time, 19 characters
                // with the defaults. Otherwise the time is midnight.
                if (DateTimestr.Length == DateFormatShortString.Length + TimeFormatStr.Length + 1)
                {
                    timeStr = DateTimestr.Substring(DateFormatShortString.Length + 1, TimeFormatStr.Length);
                }
            }
            catch
            { }
            ParseDate(CalendType, dateStr, out NewDate);
            try
            {
                if (!string.IsNullOrWhiteSpace(timeStr))
                {
                    ts = DateTime.Parse(timeStr).TimeOfDay;
                }
            }
            catch
            { }
            // Keeps the parsed date and replaces its time. If the date failed to parse, that date
            // is today's.
            NewDate = NewDate.Date.Add(ts);
        }
        #endregion
    }
}
