using System;
using Tallalix.Foundation.Globalization.Holiday.HolidayCalenderFactories;

namespace Tallalix.Foundation.Globalization.Holiday
{
    /// <summary>
    /// Tells holidays and weekend days apart from working days, after the German holiday calendar.
    /// </summary>
    public static class HolidayCalendar
    {
        /// <summary>
        /// Returns true if the date is one of the German holidays of its year.
        /// </summary>
        /// <param name="date">The date to check.</param>
        public static bool IsHoliday(DateTime date)
        {
            return GermanHolidayCalendarFactory.GetInstance(date.Year, HolidayEventType.Settlement).Holidays.Exists(holiday => holiday.Date == date.Date);
        }

        /// <summary>
        /// Returns true if the date is a Saturday or a Sunday.
        /// </summary>
        /// <param name="date">The date to check.</param>
        public static bool IsWeekend(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
        }
    }
}
