using System;
using System.Collections.Generic;
using System.Globalization;
using Tallalix.Foundation.Mathematics;

namespace Tallalix.Foundation.Globalization
{
    /// <summary>
    /// Static helpers with no shared state; each method builds its own GregorianCalendar when it
    /// needs one.
    /// </summary>
    public class Calendar
    {
        #region Methods

        #region Date and week stuff

        /// <summary>
        /// Calculates and returns the day number of month by the first day of week and the current day of week
        /// </summary>
        /// <param name="firstDayOfWeek">the first day of a week</param>
        /// <param name="dayOfWeek">the current day of week</param>
        /// <returns></returns>
        public static int GetDayNumberOfWeek(DayOfWeek firstDayOfWeek, DayOfWeek dayOfWeek)
        {
            var dayNumberOfWeek = 0;

            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    dayNumberOfWeek = 1;
                    break;
                case DayOfWeek.Tuesday:
                    dayNumberOfWeek = 2;
                    break;
                case DayOfWeek.Wednesday:
                    dayNumberOfWeek = 3;
                    break;
                case DayOfWeek.Thursday:
                    dayNumberOfWeek = 4;
                    break;
                case DayOfWeek.Friday:
                    dayNumberOfWeek = 5;
                    break;
                case DayOfWeek.Saturday:
                    dayNumberOfWeek = 6;
                    break;
                case DayOfWeek.Sunday:
                    dayNumberOfWeek = 7;
                    break;
            }

            // With Sunday as first day, Sunday becomes 0 and the other days shift up by one,
            // Monday 2 through Saturday 7. Otherwise the days run Monday 1 through Sunday 7.
            if (firstDayOfWeek == DayOfWeek.Sunday && dayOfWeek == DayOfWeek.Sunday)
            {
                dayNumberOfWeek = 0;
            }
            else if (firstDayOfWeek == DayOfWeek.Sunday)
            {
                dayNumberOfWeek++;
            }

            return dayNumberOfWeek;
        }

        /// <summary>
        /// Gets the month name from month number.
        /// </summary>
        /// <param name="month">The month number.</param>
        /// <returns></returns>
        public static string GetMonthName(int month)
        {
            // Year 1 only carries the month. A month outside 1..12 throws
            // ArgumentOutOfRangeException, and the name follows the current culture.
            var dt = new DateTime(1, month, 1);
            return dt.ToString("MMMM", System.Globalization.DateTimeFormatInfo.CurrentInfo);
        }

        /// <summary>
        /// Gets the month name by a datetime parameter.
        /// </summary>
        /// <param name="date">The date datetime to get the month info.</param>
        /// <returns></returns>
        public static string GetMonthName(DateTime date)
        {
            return date.ToString("MMMM", System.Globalization.DateTimeFormatInfo.CurrentInfo);
        }

        /// <summary>
        /// Gets the week of year for date.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <returns></returns>
        public static int GetWeekOfYear(DateTime dt)
        {
            var gc = new GregorianCalendar();
            // With the FirstDay rule, week 1 is the week holding 1 January, whatever weekday that
            // is, and weeks start on Monday.
            return gc.GetWeekOfYear(dt, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        }

        /// <summary>
        /// Gets the week of year for date.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <param name="cwr">The CalendarWeekRule.</param>
        /// <param name="dow">The DayOfWeek.</param>
        /// <returns></returns>
        public static int GetWeekOfYear(DateTime dt, CalendarWeekRule cwr, DayOfWeek dow)
        {
            var gc = new GregorianCalendar();
            return gc.GetWeekOfYear(dt, cwr, dow);
        }

        /// <summary>
        /// The first day from week on the given datetime.
        /// </summary>
        /// <param name="dateTime">The datetime for the first day of the week.</param>
        /// <returns>The date of the first day of the week.</returns>
        public static DateTime GetFirstDayOfWeek(DateTime dateTime)
        {
            while (dateTime.DayOfWeek != DayOfWeek.Monday)
            {
                dateTime = dateTime.Subtract(new TimeSpan(1, 0, 0, 0));
            }
            // Rebuilding from year, month and day drops the time of day and sets Kind to
            // Unspecified. The loop steps back at most six days, and a Monday is returned as it
            // is.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
        }

        /// <summary>
        /// Gibt den letzten Tag einer Woche zurück.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime GetLastDayOfWeek(DateTime dateTime)
        {
            while (dateTime.DayOfWeek != DayOfWeek.Sunday)
            {
                dateTime = dateTime.AddDays(1);
            }
            // Steps forward at most six days to Sunday, then drops the time of day as above.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
        }

        /// <summary>
        /// Returns the current date; the year and calendar week are not evaluated.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="calendarWeek">The calendarWeek.</param>
        /// <returns></returns>
        public static DateTime GetDateFromWeekOfYear(int year, int calendarWeek)
        {
            return DateTime.Now;
        }

        #endregion

        /// <summary>
        /// Formats a double parameter for working time to a string for UI presentation.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <returns>The formatted string (HH:MM).</returns>
        public static string FormatTimeOfMinutes(double timeInMinutes)
        {
            // Math.Round rounds halves to even, so 2.5 minutes give "00:02" and 3.5 give "00:04".
            return FormatTimeOfMinutes(Convert.ToInt64(Math.Round(timeInMinutes, 0)));
        }

        /// <summary>
        /// Formats a integer parameter for working time to a string for UI presentation.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <returns>The formatted string (HH:MM).</returns>
        public static string FormatTimeOfMinutes(int timeInMinutes)
        {
            return FormatTimeOfMinutes(Convert.ToInt64(timeInMinutes));
        }

        /// <summary>
        /// Formats a long parameter for working time to a string for display purposes in the UI.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <returns>The formatted string (HH:MM).</returns>
        public static string FormatTimeOfMinutes(long timeInMinutes)
        {
            // The hour value is printed with the invariant culture, so the separator is always "."
            // and the text before it is the whole hours. The minutes are what remains of the
            // absolute total. For -135: hours text -2.25, prefix "- ", hours 2, minutes 135 - 120
            // = 15, giving "- 02:15". For 90 the result is "01:30".
            double hour = Convert.ToDouble(timeInMinutes) / 60;
            string result = hour.ToString(CultureInfo.InvariantCulture);
            string prefix = string.Empty;

            // with a minus sign, which is first character
            if (result.StartsWith("-"))
            {
                // "-" + " "
                prefix = result.Substring(0, 1) + " ";
                result = result.Substring(1);
            }
            // get hours
            result = result.Substring(0, result.IndexOf(".") > 0 ? result.IndexOf(".") : result.Length);

            long h = Convert.ToInt64(result);
            long m = Math.Abs(timeInMinutes) - h * 60;

            // Both parts are padded to at least two digits, never cut, so 6000 minutes give
            // "100:00".
            return prefix + h.ToString().PadLeft(2, '0') + ":" + m.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Computes the percent of working day with a minute parameter with hours per working day = 8.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <returns>The formatted string with in percent. E.g. 25 % If minutes=120.</returns>
        public static string ComputeAndFormatPercentOfWorkingDay(int timeInMinutes)
        {
            // The number becomes text in the current culture, so the decimal separator follows
            // that culture.
            return GetPercentOfWorkingDay(timeInMinutes) + " %";
        }

        /// <summary>
        /// Computes the percent of working day with a minute parameter.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <param name="hoursPerWorkingDay">The given hours per working day.</param>
        /// <returns>The formatted string with in percent. E.g. 25 % If minutes=120.</returns>
        public static string ComputeAndFormatPercentOfWorkingDay(int timeInMinutes, int hoursPerWorkingDay)
        {
            return GetPercentOfWorkingDay(timeInMinutes, hoursPerWorkingDay) + " %";
        }

        /// <summary>
        /// Calculates the percent of working day with a minute parameter with hours per working day = 8.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <returns>The percent number.</returns>
        public static double GetPercentOfWorkingDay(int timeInMinutes)
        {
            return GetPercentOfWorkingDay(timeInMinutes, 8);
        }

        /// <summary>
        /// Calculates the percent number of working day with a minute integer and the hoursPerWorkingDay parameter.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <param name="hoursPerWorkingDay">The given hours per working day.</param>
        /// <returns>The percent number. e.g. 25,1</returns>
        public static double GetPercentOfWorkingDay(int timeInMinutes, int hoursPerWorkingDay)
        {
            // The ratio is rounded to four decimals before scaling, which leaves at most two
            // decimals in the percent. 121 minutes of an 8-hour day are 0.252083, rounded to
            // 0.2521 and shown as about 25.21. A zero hoursPerWorkingDay divides a double by zero
            // and yields infinity or NaN rather than an exception.
            return Math.Round((Convert.ToDouble(timeInMinutes) / (hoursPerWorkingDay * 60)), 4) * 100;
        }

        /// <summary>
        /// Computes the percent of working day, together with a % string.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <returns>A string with % at the end.</returns>
        public static string ComputeAndFormatWorkingDay(int timeInMinutes)
        {
            // The ratio is rounded to two decimals first, so the result is a whole percent: 121 of
            // 480 minutes (8 hours) gives "25 %".
            return (Math.Round((Convert.ToDouble(timeInMinutes) / 480), 2) * 100) + " %";
        }

        /// <summary>
        /// Computes the percent of working day with hoursPerWorkingDay parameter, together with a % string.
        /// </summary>
        /// <param name="timeInMinutes">The time in minutes.</param>
        /// <param name="hoursPerWorkingDay">The given hours per working day.</param>
        /// <returns>A string with the percent number and % at the end.</returns>
        public static string ComputeAndFormatWorkingDay(int timeInMinutes, int hoursPerWorkingDay)
        {
            return (Math.Round((Convert.ToDouble(timeInMinutes) / (hoursPerWorkingDay * 60)), 2) * 100) + " %";
        }

        /// <summary>
        /// Parses the string to time in minutes.
        /// </summary>
        /// <param name="value">The string</param>
        /// <returns>integer with minutes.</returns>
        public static int ParseStringToTimeInMinutes(string value)
        {
            return ParseStringToTimeInMinutes(value, false);
        }

        /// <summary>
        /// Parses the string to time in minutes.
        /// </summary>
        /// <param name="value">The string</param>
        /// <param name="singleNumberIsHour">if set to <c>true</c> [single number is hour].</param>
        /// <returns>integer with minutes.</returns>
        public static int ParseStringToTimeInMinutes(string value, bool singleNumberIsHour)
        {
            // Accepted forms: "h:m" is hours and minutes. "h,f" or "h.f" is hours with a decimal
            // fraction, of which only the first two digits are used: "1,5" and "1.50" give 90,
            // "1,257" gives 75. Anything else is a bare number of minutes; with
            // singleNumberIsHour, a single character is hours instead ("8" gives 480, "45" gives
            // 45).
            var h = 0;
            var m = 0;

            // Null, empty or whitespace input yields 0.
            if (value != null && value.Trim() != "")
            {
                // Any exception is swallowed, and parts assigned before it are kept, so the result
                // may hold hours without minutes.
                try
                {
                    // The colon is tested before the comma and the dot, so "1:30" is never read as
                    // a fraction.
                    if (value.Contains(":"))
                    {
                        var hm = value.Split(':');
                        h = hm[0].ToInt32();
                        m = hm[1].ToInt32();
                    }
                    else if (value.Contains(","))
                    {
                        var hm = value.Split(',');
                        h = hm[0].ToInt32();

                        if (hm[1].Length > 1)
                        {
                            m = hm[1].Substring(0, 2).PadRight(2, '0').ToInt32();
                        }
                        else
                        {
                            // A one-digit fraction is padded on the right, so ",5" means 50
                            // hundredths of an hour, not 5.
                            m = hm[1].PadRight(2, '0').ToInt32();
                        }

                        m = GetMinutesByPercent(m);
                    }
                    else if (value.Contains("."))
                    {
                        var hm = value.Split('.');
                        h = hm[0].ToInt32();

                        if (hm[1].Length > 1)
                        {
                            m = hm[1].Substring(0, 2).PadRight(2, '0').ToInt32();
                        }
                        else
                        {
                            m = hm[1].PadRight(2, '0').ToInt32();
                        }

                        m = GetMinutesByPercent(m);
                    }
                    else if (singleNumberIsHour)
                    {
                        if (value.Length == 1)
                        {
                            h = value.ToInt32();
                        }
                        else
                        {
                            m = value.ToInt32();
                        }
                    }
                    else
                    {
                        m = value.ToInt32();
                    }
                }
                catch (Exception)
                {
                }
            }

            return h * 60 + m;
        }

        /// <summary>
        /// Gets the percent of hour by minutes param.
        /// </summary>
        /// <param name="minutes">The minutes.</param>
        /// <returns>The percent number from hour with 100%.</returns>
        public static double GetPercentOfHour(int minutes)
        {
            // The inverse direction: 30 minutes give 50 and 15 give 25.
            return Convert.ToDouble(minutes) / 60 * 100;
        }

        /// <summary>
        /// Gets the minutes by percent of hour.
        /// </summary>
        /// <param name="percent">The percent.</param>
        /// <returns>The minutes by percent parameter.</returns>
        public static int GetMinutesByPercent(double percent)
        {
            // Turns hundredths of an hour into minutes: 50 gives 30, 25 gives 15, and 1 gives 1
            // (0.6 rounded).
            return Convert.ToInt32(Math.Round(percent / 100 * 60));
        }

        /// <summary>
        /// Converts date to unix timestamp
        /// </summary>
        /// <returns></returns>
        public static int DateTimeToUnixTimestamp()
        {
            return DateTimeToUnixTimestamp(DateTime.Now);
        }

        /// <summary>
        /// Converts date to unix timestamp
        /// </summary>
        /// <returns></returns>
        public static int DateTimeToUnixTimestamp(DateTime choosenDate)
        {
            // Neither value is converted between time zones; the ticks are subtracted as given, so
            // DateTime.Now yields local wall-clock seconds since the epoch. Convert.ToInt32 rounds
            // to the nearest second and throws OverflowException once the span passes
            // Int32.MaxValue seconds, about 68 years either side of the epoch.
            DateTime epoch = new DateTime(1970, 1, 1);
            TimeSpan elapsed = new TimeSpan(choosenDate.Ticks - epoch.Ticks);
            return Convert.ToInt32(elapsed.TotalSeconds);
        }

        /// <summary>
        /// Convert unix timestamp to DateTime
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static DateTime UnixTimestampToDateTime(int timestamp)
        {
            // The result has Kind Unspecified and reverses the conversion above for whole seconds.
            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return dtDateTime.AddSeconds(timestamp);
        }

        #region workload stuff

        /// <summary>
        /// Gets the percent of days in week.
        /// </summary>
        /// <param name="activeDays">The active days.</param>
        /// <param name="maxDays">The max days.</param>
        /// <returns></returns>
        public static double GetPercentOfDaysInWeek(double activeDays, double maxDays)
        {
            // maxDays is clamped to 1..7, so the division never hits zero. activeDays is not
            // clamped, so the result can pass 100: 3 of 5 gives 60, 6 of 5 gives 120.
            if (maxDays > 7)
            {
                maxDays = 7;
            }

            if (maxDays < 1)
            {
                maxDays = 1;
            }

            return activeDays / maxDays * 100;
        }

        /// <summary>
        /// Formats the working load.
        /// </summary>
        /// <param name="workingLoad">The percent value.</param>
        /// <returns>A string with 5 / 5 e.g.</returns>
        public static string FormatWorkingLoad(double workingLoad)
        {
            // Five days count as the full week here.
            return FormatWorkingLoad(workingLoad, 5, WorkingLoadResult.DayAsNumber);
        }

        /// <summary>
        /// Formats the working load.
        /// </summary>
        /// <param name="workingLoad">The working load param.</param>
        /// <param name="maxWorkingLoad">The maximum workload param.</param>
        /// <returns>
        /// A string with percentage with 100%
        /// </returns>
        public static string FormatWorkingLoad(double workingLoad, double maxWorkingLoad)
        {
            return FormatWorkingLoad(workingLoad, maxWorkingLoad, WorkingLoadResult.DayAsNumber);
        }

        /// <summary>
        /// Formats the working load.
        /// </summary>
        /// <param name="workingLoad">The percent value.</param>
        /// <param name="result">The WorkingLoadResult param.</param>
        /// <returns>
        /// A string with percentage if 
        /// </returns>
        public static string FormatWorkingLoad(double workingLoad, WorkingLoadResult result)
        {
            return FormatWorkingLoad(workingLoad, 5, result);
        }

        /// <summary>
        /// Formats the working load.
        /// </summary>
        /// <param name="workingLoad">The working load param.</param>
        /// <param name="maxWorkingLoad">The maximum workload param.</param>
        /// <param name="result">The WorkingLoadResult param.</param>
        /// <returns></returns>
        public static string FormatWorkingLoad(double workingLoad, double maxWorkingLoad, WorkingLoadResult result)
        {
            string strWorkingLoad = "";

            // Any result value other than Percent or DayAsNumber returns an empty string.
            switch (result)
            {
                case WorkingLoadResult.Percent:
                    double value = GetPercentOfDaysInWeek(workingLoad, maxWorkingLoad);
                    strWorkingLoad = Math.Round(value, 2) + " %";
                    break;
                case WorkingLoadResult.DayAsNumber:
                    // The numbers are formatted in the current culture, so 2.5 of 5 shows as "2.5
                    // / 5" or "2,5 / 5".
                    strWorkingLoad = workingLoad + " / " + maxWorkingLoad;
                    break;
            }

            return strWorkingLoad;
        }

        #endregion

        #region Holiday / Ferien

        /// <summary>
        /// Gets the working days, EXCLUDES holidays, starting with date, excluding weekend
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="days">The days.</param>
        /// <returns></returns>
        public static DateTime AddWorkingDays(DateTime date, int days)
        {
            // Each pass moves at least one day forward, then past any day reported as a holiday or
            // weekend. The start date itself is never checked, and a days value of zero or less
            // returns it unchanged.
            DateTime newDate = date;
            for (int i = 0; i < days; i++)
            {
                newDate = newDate.AddDays(1);
                while (Foundation.Globalization.Holiday.HolidayCalendar.IsHoliday(newDate) || Foundation.Globalization.Holiday.HolidayCalendar.IsWeekend(newDate))
                {
                    newDate = newDate.AddDays(1);
                }
            }
            return newDate;
        }

        /// <summary>
        /// Gets the working days in week, for example: 5 in a normal week.
        /// </summary>
        /// <param name="date">Some day on the week you want to get.</param>
        /// <param name="states">The states.</param>
        /// <returns>number of working days</returns>
        public static int GetWorkingDaysInWeek(DateTime date, GermanState states)
        {
            // Written out in full because this class's own name, Calendar, hides
            // System.Globalization.Calendar here.
            System.Globalization.Calendar cal = new GregorianCalendar();
            int i = 0;
            int day = (int)cal.GetDayOfWeek(date);

            date = date.AddDays(day * -1);

            for (int j = 0; j < 7; j++)
            {
                if (!Foundation.Globalization.Holiday.HolidayCalendar.IsHoliday(date) && !Foundation.Globalization.Holiday.HolidayCalendar.IsWeekend(date))
                {
                    i++;
                }
                date = date.AddDays(1);
            }
            return i;
        }

        /// <summary>
        /// Gets the working days in month (without weekend and vacation)
        /// </summary>
        /// <param name="date">The date of month.</param>
        /// <param name="states">The states.</param>
        /// <returns></returns>
        public static int GetWorkingDaysInMonth(DateTime date, GermanState states)
        {
            System.Globalization.Calendar cal = new GregorianCalendar();
            int tage = cal.GetDaysInMonth(date.Year, date.Month); //tage im Monat

            int arbeitstage = tage;

            for (int i = 1; i <= tage; i++)
            {
                DateTime datum = new DateTime(date.Year, date.Month, i);
                if (Foundation.Globalization.Holiday.HolidayCalendar.IsWeekend(datum) || Foundation.Globalization.Holiday.HolidayCalendar.IsHoliday(datum))
                {
                    arbeitstage--;
                }
            }

            return arbeitstage;
        }

        /// <summary>
        /// Gets the day proportion to month, i.e. 1st day of month=0, 1st day of year=0, 31st day of month=30/31
        /// </summary>
        /// <param name="date">Your date.</param>
        /// <returns>Day proportion rate.</returns>
        public static double GetDayProportionToMonth(DateTime date)
        {
            return 1.0 * (date.Day - 1) / GetNumberOfDaysInMonth(date);
        }

        #endregion

        /// <summary>
        /// Gets the date from list.
        /// </summary>
        /// <example>
        /// GetDateFromList(DateSelection.Max, dateList);
        /// </example>
        /// <param name="select">The select.</param>
        /// <param name="dateList">The date list.</param>
        /// <returns></returns>
        public static DateTime GetDateFromList(DateSelection select, List<DateTime> dateList)
        {
            return GetDateFromList(select, dateList, null, false);
        }

        /// <summary>
        /// Gets the date from list.
        /// </summary>
        /// <param name="select">The select.</param>
        /// <param name="dateList">The date list.</param>
        /// <param name="excludeDate">The exclude date, something like DateTime.Now.</param>
        /// <param name="excludeOlder">if set to <c>true</c> to exclude older.</param>
        /// <returns></returns>
        public static DateTime GetDateFromList(DateSelection select, List<DateTime> dateList, DateTime? excludeDate, bool excludeOlder)
        {
            DateTime result = default(DateTime);

            // A set excludeDate acts as a bound: only dates on or before it count, or, with
            // excludeOlder, only dates on or after it.
            if (excludeDate != null)
            {
                switch (select)
                {
                    case DateSelection.Max:
                        // No match or an empty list leaves MinValue for Max and MaxValue for Min,
                        // which callers have to read as "none". An unknown selection returns
                        // default(DateTime).
                        result = DateTime.MinValue;
                        foreach (DateTime d in dateList)
                        {
                            if (!excludeOlder)
                            {
                                if (d <= excludeDate && d > result)
                                {
                                    result = d;
                                }
                            }
                            else
                            {
                                if (d >= excludeDate && d > result)
                                {
                                    result = d;
                                }
                            }
                        }
                        break;
                    case DateSelection.Min:
                        result = DateTime.MaxValue;
                        foreach (DateTime d in dateList)
                        {
                            if (!excludeOlder)
                            {
                                if (d <= excludeDate && d < result)
                                {
                                    result = d;
                                }
                            }
                            else
                            {
                                if (d >= excludeDate && d < result)
                                {
                                    result = d;
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                switch (select)
                {
                    case DateSelection.Max:
                        result = DateTime.MinValue;
                        foreach (DateTime d in dateList)
                        {
                            if (d > result)
                            {
                                result = d;
                            }
                        }
                        break;
                    case DateSelection.Min:
                        result = DateTime.MaxValue;
                        foreach (DateTime d in dateList)
                        {
                            if (d < result)
                            {
                                result = d;
                            }
                        }
                        break;
                }
            }

            return result;
        }

        #region Date parsing
        /// <summary>
        /// Parses the date from given date values
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static DateTime ParseDate(int year, int month, int day)
        {
            return _ParseDate(year, month, day, null, null, null);
        }

        /// <summary>
        /// Parses the date from given date values
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static DateTime ParseDate(int year, int month, int day, int hour, int minute, int second)
        {
            return _ParseDate(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Parses the date from a given date
        /// </summary>
        /// <param name="date"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static DateTime ParseDate(DateTime date, int hour, int minute, int second)
        {
            return _ParseDate(date.Year, date.Month, date.Day, hour, minute, second);
        }

        /// <summary>
        /// Builds the value by adding offsets to 1 January of year 1 instead of calling the
        /// DateTime constructor, so components past their range roll over instead of throwing:
        /// month 14 gives February of the following year, day 32 of January gives 1 February, hour
        /// 25 gives 01:00 the next day. A year below 1 or a result past year 9999 still throws
        /// ArgumentOutOfRangeException. Null time parts leave the time at midnight, and the Kind is
        /// Unspecified.
        /// </summary>
        private static DateTime _ParseDate(int year, int month, int day, int? hour, int? minute, int? second)
        {
            var dt = default(DateTime);

            // Years go first, then months, then days. Because days come last, the day offset
            // always counts from the first of the resolved month, so ParseDate(y, 2, 30) lands on
            // 1 March in a leap year and on 2 March otherwise.
            dt = dt.AddYears(year - 1);
            dt = dt.AddMonths(month - 1);
            dt = dt.AddDays(day - 1);

            if (hour != null)
            {
                dt = dt.AddHours((int)hour);
            }

            if (minute != null)
            {
                dt = dt.AddMinutes((int)minute);
            }

            if (second != null)
            {
                dt = dt.AddSeconds((int)second);
            }

            return dt;
        }
        #endregion

        /// <summary>
        /// returns the day of week in e.g. germany, a monday is the 1 and a sunday the 7
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static int GetEuropeDayOfWeek(DateTime date)
        {
            int day = 0;
            // Unlike DayOfWeek, where Sunday is 0, Sunday is 7 here.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday: day = 1; break;
                case DayOfWeek.Tuesday: day = 2; break;
                case DayOfWeek.Wednesday: day = 3; break;
                case DayOfWeek.Thursday: day = 4; break;
                case DayOfWeek.Friday: day = 5; break;
                case DayOfWeek.Saturday: day = 6; break;
                case DayOfWeek.Sunday: day = 7; break;
            }
            return day;
        }

        /// <summary>
        /// Gets the clean date of definition of couponDay parameter and a actual datetime.
        /// </summary>
        /// <param name="couponDay">The coupon day.</param>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public static DateTime GetCleanDate(short? couponDay, DateTime date)
        {
            // Returns the date nearest to the given date whose day of month is couponDay, chosen
            // among the previous, current and next month. A null couponDay, or a date already on
            // that day, comes back unchanged.
            if (couponDay == null || (int)couponDay == date.Day)
            {
                return date;
            }

            // A candidate is only moved to couponDay when its month is longer than couponDay, so
            // in shorter months the last day stands in. Every candidate keeps the time of day of
            // the given date.
            DateTime ld = GetLastDayOfMonth(date.AddMonths(-1));
            if (ld.Day > couponDay && couponDay != null)
            {
                ld = GetFirstDayOfMonth(ld);
                ld = ld.AddDays((int)couponDay - 1);
            }
            DateTime md = GetLastDayOfMonth(date);
            if (md.Day > couponDay && couponDay != null)
            {
                md = GetFirstDayOfMonth(md);
                md = md.AddDays((int)couponDay - 1);
            }
            DateTime ud = GetLastDayOfMonth(date.AddMonths(1));
            if (ud.Day > couponDay && couponDay != null)
            {
                ud = GetFirstDayOfMonth(ud).AddDays((int)couponDay - 1);
            }

            // The previous month wins only if strictly nearer than the current one, and the same
            // goes for the next month; ties go to the current month. Take couponDay 31 and the
            // 10th of a 30-day month that follows a 31-day month: the previous 31st is 10 days
            // back and the current 30th is 20 days ahead, so the previous one is returned.
            if (date - ld < md - date)
            {
                return ld;
            }

            if (ud - date < date - md)
            {
                return ud;
            }

            return md;
        }

        /// <summary>
        /// Gets the last day of month by reference date parameter.
        /// </summary>
        /// <param name="date">The date.</param>
        public static DateTime GetLastDayOfMonth(DateTime date)
        {
            var gc = new GregorianCalendar();
            int days = gc.GetDaysInMonth(date.Year, date.Month);
            // Keeps the time of day and Kind of the input.
            return date.AddDays(days - date.Day);
        }

        /// <summary>
        /// Gets the first day of month.
        /// </summary>
        /// <param name="date">The date.</param>
        public static DateTime GetFirstDayOfMonth(DateTime date)
        {
            // Keeps the time of day and Kind of the input.
            return date.AddDays((date.Day - 1) * -1);
        }

        /// <summary>
        /// Adds the datepart.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public static DateTime AddDatePart(string part, int quantity, DateTime date)
        {
            // Matching ignores case, and a null part throws. Unrecognised parts add months like
            // "m", and "w" adds seven days per unit. AddMonths clamps to the month end, so the
            // 31st plus one month in a 30-day month gives the 30th.
            switch (part.ToLower())
            {
                case "m":
                default:
                    date = date.AddMonths(quantity);
                    break;
                case "d":
                    date = date.AddDays(quantity);
                    break;
                case "y":
                    date = date.AddYears(quantity);
                    break;
                case "w":
                    date = date.AddDays(quantity * 7);
                    break;
            }

            return date;
        }

        /// <summary>
        /// Datecomparespans.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <returns></returns>
        public static long DateCompareSpan(string part, DateTime dateFrom, DateTime dateTo)
        {
            // Uses the same letters as AddDatePart, and anything unrecognised counts months.
            switch (part.ToLower())
            {
                case "m":
                default:
                    return DateCompareSpan(DateComparePart.Month, dateFrom, dateTo);
                case "d":
                    return DateCompareSpan(DateComparePart.Day, dateFrom, dateTo);
                case "y":
                    return DateCompareSpan(DateComparePart.Year, dateFrom, dateTo);
                case "w":
                    return DateCompareSpan(DateComparePart.Week, dateFrom, dateTo);
            }
        }

        /// <summary>
        /// Datecomparespans.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <returns></returns>
        public static long DateCompareSpan(DateComparePart part, DateTime dateFrom, DateTime dateTo)
        {
            // A default DateTime on either side is treated as no date and yields 0 for every part.
            if (dateFrom == default(DateTime) || dateTo == default(DateTime))
            {
                return 0;
            }

            // The span keeps its sign, so a dateTo before dateFrom yields negative counts.
            var t = dateTo - dateFrom;

            switch (part)
            {
                default:
                    break;
                case DateComparePart.Day:
                    // TimeSpan.Days drops the partial day toward zero: 1 day 23 hours gives 1, and
                    // minus 1 day 23 hours gives -1.
                    return t.Days;
                case DateComparePart.Year:
                    var g = new GregorianCalendar();
                    // Divides by the length of dateFrom's year and rounds up, so any started year
                    // counts as a whole one: 1 day gives 1, 366 days from a date in a 365-day year
                    // gives 2, and a negative span of under a year gives 0.
                    return (int)Math.Ceiling((double)t.Days / (double)g.GetDaysInYear(dateFrom.Year));
                case DateComparePart.Week:
                    // Math.Round rounds halves to even: 10 days (1.43 weeks) give 1, 11 days
                    // (1.57) give 2, 3.5 days (0.5) give 0.
                    return Convert.ToInt64(Math.Round(t.TotalDays / 7));
            }

            // Month, and any unmatched part, counts calendar-month boundaries and ignores the day.
            // From the 31st of one month to the 1st of the next gives 1, and from the 1st to the
            // 31st of one month gives 0.
            int months = ((dateTo.Month - dateFrom.Month) + (12 * (dateTo.Year - dateFrom.Year)));
            return months;
        }

        /// <summary>
        /// Determines whether the specified year is leap year.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <returns>
        ///   <c>true</c> if the specified year is leap year; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLeapYear(int year)
        {
            var gc = new GregorianCalendar();
            return gc.IsLeapYear(year);
        }

        /// <summary>
        /// Gets the number of days in month by reference date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public static int GetNumberOfDaysInMonth(DateTime date)
        {
            var gc = new GregorianCalendar();
            return gc.GetDaysInMonth(date.Year, date.Month);
        }

        /// <summary>
        /// Gets the number of leap days.
        /// </summary>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <returns></returns>
        public static int GetNumberOfLeapDays(DateTime dateFrom, DateTime dateTo)
        {
            var gc = new GregorianCalendar();

            int leapDays = 0;

            // Counts 29 February within [dateFrom, dateTo) one day at a time, so the cost grows
            // with the span. A dateFrom not before dateTo gives 0.
            while (dateFrom < dateTo)
            {
                if (gc.IsLeapDay(dateFrom.Year, dateFrom.Month, dateFrom.Day))
                {
                    leapDays++;
                }

                dateFrom = dateFrom.AddDays(1);
            }

            return leapDays;
        }

        /// <summary>
        /// Gets the number of workdays, 0 based together with a specific weekend day maker.
        /// </summary>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <param name="includeFirstDate">if set to <c>true</c> include first date.</param>
        /// <param name="includeSecondDate">if set to <c>true</c> include second date.</param>
        /// <param name="wd">The weekend day marker.</param>
        /// <param name="firstWeDay">The first we day.</param>
        /// <returns></returns>
        public static double GetNumberOfWorkdays(DateTime dateFrom, DateTime dateTo, bool includeFirstDate, bool includeSecondDate, int wd, short firstWeDay)
        {
            double ms = 0;

            // C#'s % keeps the sign of the left operand, so fdwd can come out negative; only an
            // exact 0 is mapped to 7. The same holds for sdwd.
            int fdwd = (GetEuropeDayOfWeek(dateFrom) - (firstWeDay - wd - 1)) % 7;

            if (fdwd == 0)
            {
                fdwd = 7;
            }

            int sdwd = (GetEuropeDayOfWeek(dateTo) - (firstWeDay - wd - 1)) % 7;

            if (sdwd == 0)
            {
                sdwd = 7;
            }

            dateFrom = dateFrom.AddDays((fdwd * -1) + ((firstWeDay - wd + 7) % 7));
            dateTo = dateTo.AddDays((sdwd * -1) + ((firstWeDay - wd + 7) % 7));
            ms = Arithmetic.GetNonNegative(((7 - wd) * DateCompareSpan(DateComparePart.Day, dateFrom, dateTo) / 7) - Arithmetic.GetNonNegative(Arithmetic.GetNonNegative(fdwd - wd) - (includeFirstDate ? 1 : 0)) + Arithmetic.GetNonNegative(Arithmetic.GetNonNegative(sdwd - wd) + (includeSecondDate ? 1 : 0) - 1));
            return ms;
        }

        /// <summary>
        /// Determines whether [is last day of month] [the specified date].
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>
        ///   <c>true</c> if [is last day of month] [the specified date]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLastDayOfMonth(DateTime date)
        {
            var gc = new GregorianCalendar();
            if (date.Day == gc.GetDaysInMonth(date.Year, date.Month))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the average year length.
        /// </summary>
        /// <param name="date1">The date1.</param>
        /// <param name="date2">The date2.</param>
        /// <returns></returns>
        public static double GetAverageYearLength(DateTime date1, DateTime date2)
        {
            if (date1.Year == date2.Year)
            {
                return 365 + (IsLeapYear(date1.Year) ? 1 : 0);
            }

            // Across years this is a day-weighted mean of year lengths: each year counts its
            // length once per day of the span it covers. d1 is the days after date1 in its year,
            // d2 the days before date2 in its year, and years in between count in full. From 1
            // December of a 365-day year to 31 January of a 366-day year: d1 = 30, d2 = 30, giving
            // (30·365 + 30·366) / 60 = 365.5.
            GregorianCalendar gc = new GregorianCalendar();
            long d1 = gc.GetDaysInYear(date1.Year) - gc.GetDayOfYear(date1);
            long d2 = gc.GetDayOfYear(date2) - 1;
            int dpy = 0;

            long y = 0;
            long d = 0;

            for (int i = date1.Year; i <= date2.Year; i++)
            {
                dpy = 365 + (IsLeapYear(i) ? 1 : 0);
                if (i == date1.Year)
                {
                    y = y + (d1 * dpy);
                    d = d + d1;
                }
                else if (i == date2.Year)
                {
                    y = y + (d2 * dpy);
                    d = d + d2;
                }
                else
                {
                    y = y + (dpy * dpy);
                    d = d + dpy;
                }
            }

            // Both sums are zero when date1 is 31 December and date2 is 1 January of the next
            // year, and the length of date2's year is returned. If date2's year comes before
            // date1's, the loop never runs and dpy stays 0, so 0 is returned.
            if (y == 0L && d == 0L)
            {
                return dpy;
            }

            return (1.0 * y / d);
        }

        /// <summary>
        /// Counts the years.
        /// </summary>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <returns></returns>
        public static double CountYears(DateTime dateFrom, DateTime dateTo)
        {
            double y = 0;

            if (dateFrom.Date > dateTo.Date)
            {
                throw new ArgumentException("The parameter dateTo must be higher then dateFrom!");
            }

            // Within one year: elapsed time, including time of day, over that year's length,
            // rounded to 9 decimals. 182.5 days in a 365-day year give 0.5.
            if (dateFrom.Date.Year == dateTo.Date.Year)
            {
                TimeSpan ts = dateTo - dateFrom;
                y = Math.Round(ts.TotalDays / (IsLeapYear(dateFrom.Year) ? 366 : 365), 9);
            }
            else
            {
                // Across years: the share of the first year from dateFrom's day inclusive, plus
                // the share of the last year before dateTo's day, plus one for each whole year in
                // between. Times of day are ignored here. From 1 January of a 365-day year to 1
                // January two years later: 365/365 + 0 + 1 = 2.
                GregorianCalendar gc = new GregorianCalendar();
                y = Math.Round((1.0 * ((IsLeapYear(dateFrom.Year) ? 366 : 365) - gc.GetDayOfYear(dateFrom) + 1) / (IsLeapYear(dateFrom.Year) ? 366 : 365)) + (1.0 * (gc.GetDayOfYear(dateTo) - 1) / (IsLeapYear(dateTo.Year) ? 366 : 365)) + (dateTo.Year - dateFrom.Year) - 1, 9);
            }

            return y;
        }

        /// <summary>
        /// Corrects dates where days == 30, 31 by looking to the first following day, which fits the date requirement.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="day">The day.</param>
        /// <returns></returns>
        public static DateTime CorrectDate(int year, int month, int day)
        {
            DateTime date = default(DateTime);
            var done = false;

            GregorianCalendar gc = new GregorianCalendar();

            while (!done)
            {
                try
                {
                    // February is clamped first. Any other too-long day shows up as a constructor
                    // exception, and the day is stepped back until it fits: day 31 of April gives
                    // the 30th.
                    if (gc.IsLeapYear(year) && month == 2 && day > 29)
                    {
                        day = 29;
                    }
                    else if (!gc.IsLeapYear(year) && month == 2 && day > 28)
                    {
                        day = 28;
                    }

                    date = new DateTime(year, month, day);
                    done = true;
                }
                catch (Exception)
                {
                    done = false;
                    day--;
                }
            }

            return date;
        }

        #endregion
    }
}
