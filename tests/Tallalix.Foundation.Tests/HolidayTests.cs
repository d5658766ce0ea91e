/*
 * Checks the holiday lists built by the German and French calendar factories and the date helpers
 * that use them. Each test asks a factory for a year and an event type, turns its holiday list
 * into a name-to-date map through ByName, and compares single entries. Initialize then refills an
 * existing factory for another event type. The static HolidayCalendar and Calendar helpers are
 * checked against German dates, including working-day arithmetic across Easter and Christmas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallalix.Foundation.Globalization;
using Tallalix.Foundation.Globalization.Holiday;
using Tallalix.Foundation.Globalization.Holiday.HolidayCalenderFactories;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    public class HolidayTests
    {
        /// <summary>
        /// ToDictionary throws ArgumentException when two holidays share a name, so every list
        /// passed here must have unique names.
        /// </summary>
        private static Dictionary<string, DateTime> ByName(HolidayCalendarFactory factory)
        {
            return factory.Holidays.ToDictionary(h => h.Name, h => h.Date);
        }

        [Fact]
        public void GermanHolidaysFollowEasterOfTheirYear()
        {
            GermanHolidayCalendarFactory factory = GermanHolidayCalendarFactory.GetInstance(2024, HolidayEventType.Settlement);
            Dictionary<string, DateTime> holidays = ByName(factory);
            // The expected moving dates keep fixed distances from Easter Sunday, two days after
            // Good Friday: Easter Monday is one day after it, Ascension 39 days, Whit Monday 50
            // and Corpus Christi 60 days after, so 31 March plus 39 days gives 9 May.
            Assert.Equal(11, holidays.Count);
            Assert.Equal(new DateTime(2024, 3, 29), holidays["Good Friday"]);
            Assert.Equal(new DateTime(2024, 4, 1), holidays["Easter Monday"]);
            Assert.Equal(new DateTime(2024, 5, 9), holidays["Ascension Day"]);
            Assert.Equal(new DateTime(2024, 5, 20), holidays["Whit Monday"]);
            Assert.Equal(new DateTime(2024, 5, 30), holidays["Feast of Corpus Christi"]);
            Assert.Equal(new DateTime(2024, 10, 3), holidays["German Unification Day"]);
            // IsFixed separates the Easter-dependent holidays from those that fall on the same day
            // every year.
            Assert.False(factory.Holidays.Single(h => h.Name == "Good Friday").IsFixed);
            Assert.True(factory.Holidays.Single(h => h.Name == "New Year").IsFixed);

            // Another year moves every Easter-based date together: Easter Sunday is again two days
            // after Good Friday, and Whit Monday is 50 days after that.
            holidays = ByName(GermanHolidayCalendarFactory.GetInstance(2025, HolidayEventType.Settlement));
            Assert.Equal(new DateTime(2025, 4, 18), holidays["Good Friday"]);
            Assert.Equal(new DateTime(2025, 6, 9), holidays["Whit Monday"]);
        }

        [Fact]
        public void TradingAndBankingAddChristmasEveAndNewYearsEve()
        {
            GermanHolidayCalendarFactory factory = GermanHolidayCalendarFactory.GetInstance(2031, HolidayEventType.Currency);
            // The currency event type carries no entry on Christmas Eve.
            Assert.DoesNotContain(factory.Holidays, h => h.Date == new DateTime(2031, 12, 24));

            // Initialize reloads the same factory instance for another event type. The trading
            // list has 13 entries, two more than the 11 settlement entries checked in the first
            // test.
            factory.Initialize(HolidayEventType.Trading);
            Assert.Equal(13, factory.Holidays.Count);
            Assert.Equal(new DateTime(2031, 12, 31), ByName(factory)["New Year's Eve"]);

            factory.Initialize(HolidayEventType.Banking);
            Assert.Equal(new DateTime(2031, 12, 24), ByName(factory)["Christmas Eve"]);
            // EventType reports the type from the latest Initialize call, not the one passed to
            // GetInstance.
            Assert.Equal(HolidayEventType.Banking, factory.EventType);

            // The Christmas Eve difference holds in another year as well: it is present for
            // trading and absent for settlement.
            Assert.Contains(GermanHolidayCalendarFactory.GetInstance(2032, HolidayEventType.Trading).Holidays, h => h.Date == new DateTime(2032, 12, 24));
            Assert.DoesNotContain(GermanHolidayCalendarFactory.GetInstance(2032, HolidayEventType.Settlement).Holidays, h => h.Date == new DateTime(2032, 12, 24));
        }

        [Fact]
        public void FrenchHolidays()
        {
            Dictionary<string, DateTime> holidays = ByName(FrenchHolidayCalendarFactory.GetInstance(2024, HolidayEventType.Banking));
            // The French banking list has 13 entries under its own names. Easter Monday still
            // lands one day after Easter Sunday.
            Assert.Equal(13, holidays.Count);
            Assert.Equal(new DateTime(2024, 7, 14), holidays["French national holiday"]);
            Assert.Equal(new DateTime(2024, 4, 1), holidays["Easter Monday"]);
            Assert.Equal(new DateTime(2024, 5, 8), holidays["Victory 1945"]);
            // GetInstance keeps the requested event type on the returned factory.
            Assert.Equal(HolidayEventType.Trading, FrenchHolidayCalendarFactory.GetInstance(2031, HolidayEventType.Trading).EventType);
            Assert.Equal(new DateTime(2025, 4, 21), ByName(FrenchHolidayCalendarFactory.GetInstance(2025, HolidayEventType.Banking))["Easter Monday"]);
        }

        [Fact]
        public void HolidayCalendarTellsHolidaysAndWeekends()
        {
            // The time of day is ignored, so an afternoon timestamp on German Unification Day
            // still counts as a holiday.
            Assert.True(HolidayCalendar.IsHoliday(new DateTime(2024, 10, 3, 14, 0, 0)));
            Assert.False(HolidayCalendar.IsHoliday(new DateTime(2024, 10, 2)));
            // A plain Saturday is a weekend day but not a holiday, because IsHoliday and IsWeekend
            // answer separately.
            Assert.False(HolidayCalendar.IsHoliday(new DateTime(2024, 10, 5)));
            Assert.True(HolidayCalendar.IsWeekend(new DateTime(2024, 10, 5)));
            Assert.True(HolidayCalendar.IsWeekend(new DateTime(2024, 10, 6)));
            Assert.False(HolidayCalendar.IsWeekend(new DateTime(2024, 10, 4)));
        }

        [Fact]
        public void WorkingDaysSkipWeekendsAndHolidays()
        {
            // From a Friday, one working day skips the weekend to Monday. From the Thursday before
            // Easter it skips Good Friday, the weekend and Easter Monday, landing on Tuesday. Zero
            // days returns the start date unchanged.
            Assert.Equal(new DateTime(2024, 3, 25), Calendar.AddWorkingDays(new DateTime(2024, 3, 22), 1));
            Assert.Equal(new DateTime(2024, 4, 2), Calendar.AddWorkingDays(new DateTime(2024, 3, 28), 1));
            Assert.Equal(new DateTime(2024, 3, 28), Calendar.AddWorkingDays(new DateTime(2024, 3, 28), 0));

            // A week without holidays has five working days. The week around 23 December 2026
            // loses its Friday to Christmas Day and keeps four. April 2026 has 22 weekdays, and
            // removing Good Friday and Easter Monday leaves 20.
            Assert.Equal(5, Calendar.GetWorkingDaysInWeek(new DateTime(2024, 3, 13), GermanState.Bavaria));
            Assert.Equal(4, Calendar.GetWorkingDaysInWeek(new DateTime(2026, 12, 23), GermanState.Bavaria));
            Assert.Equal(20, Calendar.GetWorkingDaysInMonth(new DateTime(2026, 4, 15), GermanState.Bavaria));
        }
    }
}
