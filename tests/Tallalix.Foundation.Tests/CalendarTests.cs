/*
 * Fixes by example what the static Calendar helpers return: week and month arithmetic, minute
 * formatting and parsing, working-day percentages, Unix timestamps, adding and comparing date
 * parts, rolling and clamping dates, leap-year counts, workdays, and choosing dates from a list.
 * Checks that format names or decimals run inside a CultureScope for "en-US", so that the expected
 * texts hold on any machine.
 */
using System;
using System.Collections.Generic;
using Tallalix.Foundation.Globalization;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    public class CalendarTests
    {
        [Fact]
        public void WeekAndMonthHelpers()
        {
            Assert.Equal(7, Calendar.GetDayNumberOfWeek(DayOfWeek.Monday, DayOfWeek.Sunday));
            Assert.Equal(0, Calendar.GetDayNumberOfWeek(DayOfWeek.Sunday, DayOfWeek.Sunday));
            Assert.Equal(2, Calendar.GetDayNumberOfWeek(DayOfWeek.Sunday, DayOfWeek.Monday));
            // 17 March 2024 is a Sunday, and it must come out as 7, not 0 as DayOfWeek gives it.
            Assert.Equal(7, Calendar.GetEuropeDayOfWeek(new DateTime(2024, 3, 17)));
            Assert.Equal(11, Calendar.GetWeekOfYear(new DateTime(2024, 3, 14)));
            // The week runs from Monday 11 to Sunday 17 March, and the time of day is dropped,
            // unlike GetFirstDayOfMonth below, which keeps the 08:00.
            Assert.Equal(new DateTime(2024, 3, 11), Calendar.GetFirstDayOfWeek(new DateTime(2024, 3, 14, 15, 30, 0)));
            Assert.Equal(new DateTime(2024, 3, 17), Calendar.GetLastDayOfWeek(new DateTime(2024, 3, 14, 15, 30, 0)));
            Assert.Equal(new DateTime(2024, 2, 1, 8, 0, 0), Calendar.GetFirstDayOfMonth(new DateTime(2024, 2, 20, 8, 0, 0)));
            Assert.Equal(new DateTime(2024, 2, 29), Calendar.GetLastDayOfMonth(new DateTime(2024, 2, 20)));
            Assert.True(Calendar.IsLastDayOfMonth(new DateTime(2023, 2, 28)));
            Assert.Equal(29, Calendar.GetNumberOfDaysInMonth(new DateTime(2024, 2, 1)));
            // Only the 30 days before 31 March count, so the last day of the month gives 30/31,
            // not 1.
            Assert.Equal(30.0 / 31, Calendar.GetDayProportionToMonth(new DateTime(2024, 3, 31)));
            using (new CultureScope("en-US"))
            {
                Assert.Equal("March", Calendar.GetMonthName(3));
                Assert.Throws<ArgumentOutOfRangeException>(() => Calendar.GetMonthName(13));
            }
        }

        [Fact]
        public void FormatsAndParsesTimesInMinutes()
        {
            Assert.Equal("01:30", Calendar.FormatTimeOfMinutes(90));
            // A negative time puts "- " before the absolute value, and hours are not wrapped at
            // 24, as 6000 minutes giving "100:00" shows.
            Assert.Equal("- 02:15", Calendar.FormatTimeOfMinutes(-135));
            Assert.Equal("100:00", Calendar.FormatTimeOfMinutes(6000L));
            // The half minute does not appear in the text.
            Assert.Equal("00:02", Calendar.FormatTimeOfMinutes(2.5));

            Assert.Equal(90, Calendar.ParseStringToTimeInMinutes("1:30"));
            // A comma or point makes the number decimal hours: 1.5 h = 90 min, and 1.257 h = 75.42
            // min, which gives 75.
            Assert.Equal(90, Calendar.ParseStringToTimeInMinutes("1,5"));
            Assert.Equal(90, Calendar.ParseStringToTimeInMinutes("1.50"));
            Assert.Equal(75, Calendar.ParseStringToTimeInMinutes("1,257"));
            Assert.Equal(45, Calendar.ParseStringToTimeInMinutes("45"));
            // With the flag, "8" is read as hours, while "45" stays minutes; these checks do not
            // fix where that line lies.
            Assert.Equal(480, Calendar.ParseStringToTimeInMinutes("8", true));
            Assert.Equal(45, Calendar.ParseStringToTimeInMinutes("45", true));
            // Blank, null and unreadable input give 0, but "2:xx" keeps the 2 hours and treats the
            // unreadable minutes as none.
            Assert.Equal(0, Calendar.ParseStringToTimeInMinutes(" "));
            Assert.Equal(0, Calendar.ParseStringToTimeInMinutes(null));
            Assert.Equal(0, Calendar.ParseStringToTimeInMinutes("abc"));
            Assert.Equal(120, Calendar.ParseStringToTimeInMinutes("2:xx"));

            Assert.Equal(50, Calendar.GetPercentOfHour(30));
            Assert.Equal(15, Calendar.GetMinutesByPercent(25));
        }

        [Fact]
        public void WorkingLoadAndPercentOfWorkingDay()
        {
            using (new CultureScope("en-US"))
            {
                // 120 minutes is 25 % of the day, and 121 gives 25.2083…, which must come back
                // rounded to 25.21; the formatted form below shows no decimals.
                Assert.Equal(25, Calendar.GetPercentOfWorkingDay(120));
                Assert.Equal(25.21, Calendar.GetPercentOfWorkingDay(121), 10);
                // The second argument sets the day length in hours, so 120 minutes of a 4-hour day
                // is 50 %.
                Assert.Equal("50 %", Calendar.ComputeAndFormatPercentOfWorkingDay(120, 4));
                Assert.Equal("25 %", Calendar.ComputeAndFormatWorkingDay(121));
                // Three days of a five-day week is 60 %, and without a result kind the load is
                // written as "2.5 / 5".
                Assert.Equal("60 %", Calendar.FormatWorkingLoad(3, WorkingLoadResult.Percent));
                Assert.Equal("2.5 / 5", Calendar.FormatWorkingLoad(2.5));
                Assert.Equal("100 %", Calendar.FormatWorkingLoad(7, 10, WorkingLoadResult.Percent));
                // The percentage is not capped, so 6 days of a 5-day week gives 120.
                Assert.Equal(120, Calendar.GetPercentOfDaysInWeek(6, 5));
            }
        }

        [Fact]
        public void UnixTimestampsBothWays()
        {
            // One day after the epoch is 86400 seconds.
            Assert.Equal(86400, Calendar.DateTimeToUnixTimestamp(new DateTime(1970, 1, 2)));
            Assert.Equal(new DateTime(2024, 3, 15, 12, 0, 0), Calendar.UnixTimestampToDateTime(1710504000));
        }

        [Fact]
        public void DatePartsAddAndCompare()
        {
            DateTime jan31 = new DateTime(2024, 1, 31);
            // Adding a month to 31 January clamps to 29 February in the leap year, and "w" adds
            // seven days.
            Assert.Equal(new DateTime(2024, 2, 29), Calendar.AddDatePart("M", 1, jan31));
            Assert.Equal(new DateTime(2024, 2, 1), Calendar.AddDatePart("d", 1, jan31));
            Assert.Equal(new DateTime(2025, 1, 31), Calendar.AddDatePart("y", 1, jan31));
            Assert.Equal(new DateTime(2024, 2, 7), Calendar.AddDatePart("w", 1, jan31));

            DateTime from = new DateTime(2024, 1, 1);
            // A gap of 1 day and 23 hours counts as one day, and swapping the dates turns the
            // sign.
            Assert.Equal(1, Calendar.DateCompareSpan(DateComparePart.Day, from, new DateTime(2024, 1, 2, 23, 0, 0)));
            Assert.Equal(-1, Calendar.DateCompareSpan("d", new DateTime(2024, 1, 2, 23, 0, 0), from));
            Assert.Equal(1, Calendar.DateCompareSpan("w", from, from.AddDays(10)));
            Assert.Equal(2, Calendar.DateCompareSpan(DateComparePart.Week, from, from.AddDays(11)));
            // Month codes count calendar boundaries, so 31 January to 1 February is one month,
            // while 1 to 31 January is none.
            Assert.Equal(1, Calendar.DateCompareSpan("m", jan31, new DateTime(2024, 2, 1)));
            Assert.Equal(0, Calendar.DateCompareSpan(DateComparePart.Month, from, jan31));
            // The code "y" gives 1 for a single day, so it does not count whole elapsed years.
            Assert.Equal(1, Calendar.DateCompareSpan("y", from, from.AddDays(1)));
            Assert.Equal(2, Calendar.DateCompareSpan(DateComparePart.Year, new DateTime(2023, 1, 1), new DateTime(2024, 1, 2)));
            // A default DateTime as the start gives 0 and not a huge span.
            Assert.Equal(0, Calendar.DateCompareSpan(DateComparePart.Day, default(DateTime), from));
        }

        [Fact]
        public void ParseDateRollsOverAndCorrectDateClampsTheDay()
        {
            // Months past 12 roll into the next year, and days past the month's end roll into the
            // next month: 30 February is 1 March in 2024 and 2 March in 2023.
            Assert.Equal(new DateTime(2025, 2, 1), Calendar.ParseDate(2024, 14, 1));
            Assert.Equal(new DateTime(2024, 3, 1), Calendar.ParseDate(2024, 2, 30));
            Assert.Equal(new DateTime(2023, 3, 2), Calendar.ParseDate(2023, 2, 30));
            // 25 hours added to 1 March gives 2 March 01:00, with the 5 seconds added as well.
            Assert.Equal(new DateTime(2024, 3, 2, 1, 0, 5), Calendar.ParseDate(new DateTime(2024, 3, 1), 25, 0, 5));

            // CorrectDate clamps the day to the month's last day instead of rolling over.
            Assert.Equal(new DateTime(2024, 2, 29), Calendar.CorrectDate(2024, 2, 31));
            Assert.Equal(new DateTime(2023, 2, 28), Calendar.CorrectDate(2023, 2, 30));
            Assert.Equal(new DateTime(2024, 4, 30), Calendar.CorrectDate(2024, 4, 31));
            Assert.Equal(new DateTime(2024, 5, 31), Calendar.CorrectDate(2024, 5, 31));
        }

        [Fact]
        public void LeapDaysYearsAndWorkdays()
        {
            Assert.True(Calendar.IsLeapYear(2000));
            Assert.False(Calendar.IsLeapYear(1900));
            // Only 29 February 2024 lies in the range, and a reversed range gives 0 rather than a
            // negative count.
            Assert.Equal(1, Calendar.GetNumberOfLeapDays(new DateTime(2023, 1, 1), new DateTime(2025, 1, 1)));
            Assert.Equal(0, Calendar.GetNumberOfLeapDays(new DateTime(2024, 3, 1), new DateTime(2024, 2, 1)));

            Assert.Equal(366, Calendar.GetAverageYearLength(new DateTime(2024, 1, 5), new DateTime(2024, 6, 1)));
            // A range spanning 2023 and 2024 averages 365 and 366 to 365.5.
            Assert.Equal(365.5, Calendar.GetAverageYearLength(new DateTime(2023, 12, 1), new DateTime(2024, 1, 31)));

            Assert.Equal(2, Calendar.CountYears(new DateTime(2023, 1, 1), new DateTime(2025, 1, 1)));
            // 182.5 days out of 365 is half a year; an end before the start throws.
            Assert.Equal(0.5, Calendar.CountYears(new DateTime(2023, 1, 1), new DateTime(2023, 7, 2, 12, 0, 0)));
            Assert.Throws<ArgumentException>(() => Calendar.CountYears(new DateTime(2024, 1, 2), new DateTime(2024, 1, 1)));

            // Two weekend days starting at day 1 of the cycle: Monday 4 to Friday 15 March 2024.
            DateTime monday = new DateTime(2024, 3, 4), friday = new DateTime(2024, 3, 15);
            // Monday 4 to Friday 15 March 2024 holds ten weekdays, and each false flag drops one
            // of the two end days from the count.
            Assert.Equal(10, Calendar.GetNumberOfWorkdays(monday, friday, true, true, 2, 1));
            Assert.Equal(9, Calendar.GetNumberOfWorkdays(monday, friday, false, true, 2, 1));
            Assert.Equal(8, Calendar.GetNumberOfWorkdays(monday, friday, false, false, 2, 1));
        }

        [Fact]
        public void CleanDateAndDateFromList()
        {
            DateTime april10 = new DateTime(2024, 4, 10, 9, 0, 0);
            Assert.Equal(april10, Calendar.GetCleanDate(null, april10));
            // The expected dates are the nearest ones with the given day number, with the time
            // kept: 31 March lies 10 days back, 15 April 5 days ahead, and 1 May 3 days ahead of
            // 28 April.
            Assert.Equal(new DateTime(2024, 3, 31, 9, 0, 0), Calendar.GetCleanDate(31, april10));
            Assert.Equal(new DateTime(2024, 4, 15, 9, 0, 0), Calendar.GetCleanDate(15, april10));
            Assert.Equal(new DateTime(2024, 5, 1, 9, 0, 0), Calendar.GetCleanDate(1, new DateTime(2024, 4, 28, 9, 0, 0)));

            List<DateTime> dates = new List<DateTime> { new DateTime(2024, 1, 1), new DateTime(2024, 6, 1), new DateTime(2024, 12, 1) };
            DateTime july = new DateTime(2024, 7, 1);
            Assert.Equal(dates[2], Calendar.GetDateFromList(DateSelection.Max, dates));
            Assert.Equal(dates[0], Calendar.GetDateFromList(DateSelection.Min, dates));
            // With a reference date, false picks among dates before it and true among dates after
            // it.
            Assert.Equal(dates[1], Calendar.GetDateFromList(DateSelection.Max, dates, july, false));
            Assert.Equal(dates[2], Calendar.GetDateFromList(DateSelection.Min, dates, july, true));
            // When no date qualifies, DateTime.MinValue comes back.
            Assert.Equal(DateTime.MinValue, Calendar.GetDateFromList(DateSelection.Max, dates, new DateTime(2023, 1, 1), false));
        }
    }
}
