using System;
using System.Collections.Generic;


namespace Tallalix.Foundation.Globalization.Holiday.HolidayCalenderFactories
{
    public class FrenchHolidayCalendarFactory : HolidayCalendarFactory
    {
        #region Instance

        private static FrenchHolidayCalendarFactory _instance;

        public static FrenchHolidayCalendarFactory GetInstance(int year, HolidayEventType eventType)
        {
            // Rebuilds when no instance exists or the year or the event type differs. Any other
            // call returns the existing instance as it was built.
            if (_instance == null || year != _instance.CurrentYear || eventType != _instance.EventType)
            {
                _instance = new FrenchHolidayCalendarFactory(year, eventType);
                return _instance;
            }
            return _instance;
        }

        #endregion

        #region Constructor

        private FrenchHolidayCalendarFactory(int year, HolidayEventType eventType)
        {
            CurrentYear = year;
            Initialize(eventType);
        }

        #endregion

        #region Other methods

        public override void Initialize(HolidayEventType eventType)
        {
            EventType = eventType;
            // Replaces the list, so each Initialize starts from scratch.
            Holidays = new List<Holiday>();

            // dates with this year
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 1, 1), "New Year"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 5, 1), "Labor Day"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 5, 8), "Victory 1945"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 7, 14), "French national holiday"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 8, 15), "Assumption Day"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 11, 1), "All Saints' Day"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 11, 11), "Armistice 1918"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 12, 25), "1. Christmas Day"));
            Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 12, 26), "2. Christmas Day"));

            // dynamic dates with current year
            DateTime easterSunday = GetEasterSunday();
            Holidays.Add(new Holiday(false, easterSunday.AddDays(-2.00), "Good Friday"));
            Holidays.Add(new Holiday(false, easterSunday.AddDays(1.00), "Easter Monday"));
            Holidays.Add(new Holiday(false, easterSunday.AddDays(39.00), "Ascension Day"));
            Holidays.Add(new Holiday(false, easterSunday.AddDays(50.00), "Whit Monday"));
            
            // Choose specific holidays set for (dependency: event type)
            switch (eventType)
            {
                case HolidayEventType.Banking:
                    break;

                case HolidayEventType.Currency:
                    break;

                case HolidayEventType.Settlement:
                    break;

                case HolidayEventType.Trading:
                    break;
            }
        }

        /// <summary>
        /// Easter Sunday
        /// </summary>
        /// <returns></returns>
        private DateTime GetEasterSunday()
        {
            int moonOffset, century;
            // Integer arithmetic throughout; the truncating divisions are part of the formula.
            int yearInCycle = CurrentYear % 19;
            century = CurrentYear / 100;
            moonOffset = (century - century / 4 - (8 * century + 13) / 25 + 19 * yearInCycle + 15) % 30;

            int correctedMoonOffset, weekdayOffset, dayOffset;
            // Equals moonOffset, except one less when moonOffset is 29, or when moonOffset is 28
            // and yearInCycle is above 10.
            correctedMoonOffset = moonOffset - moonOffset / 28 * (1 - 29 / (moonOffset + 1) * ((21 - yearInCycle) / 11));
            weekdayOffset = (CurrentYear + CurrentYear / 4 + correctedMoonOffset + 2 - century + century / 4) % 7;
            dayOffset = correctedMoonOffset - weekdayOffset;

            int month, day;
            // dayOffset 3 gives month 3 and day 31, the 31st of March. dayOffset 10 gives month 4
            // and day 10 + 28 - 31 = 7, the 7th of April.
            month = 3 + (dayOffset + 40) / 44;
            day = dayOffset + 28 - 31 * (month / 4);

            return new DateTime(CurrentYear, month, day);
        }
        #endregion
    }
}
