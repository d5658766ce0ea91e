using System;
using System.Collections.Generic;

namespace Tallalix.Foundation.Globalization.Holiday.HolidayCalenderFactories
{

   /// <summary>
   /// Class contains list of German holidays.
   /// </summary>
   public class GermanHolidayCalendarFactory : HolidayCalendarFactory
   {
      #region PrivateFields

      private static GermanHolidayCalendarFactory _instance;

      #endregion PrivateFields

      #region Methods

      /// <summary>
      /// Method returns the instance of the object.
      /// </summary>
      /// <param name="year">The year for the holidays.</param>
      /// <param name="eventType">Market day or non-market day</param>
      /// <returns>Instance of the class.</returns>
      public static GermanHolidayCalendarFactory GetInstance(int year, HolidayEventType eventType)
      {
         // One shared instance is cached. It is rebuilt when the year or the event type changes.
         if (_instance == null || year != _instance.CurrentYear || eventType != _instance.EventType)
         {
            _instance = new GermanHolidayCalendarFactory(year, eventType);
            return _instance;
         }
         return _instance;
      }
      #endregion Methods

      #region PrivateConstructors

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="year">The year for the holidays.</param>
      /// <param name="eventType">Market day or non-market day</param>
      private GermanHolidayCalendarFactory(int year, HolidayEventType eventType)
      {
         CurrentYear = year;
         // CurrentYear must be set before Initialize, because every date built there depends on
         // it.
         Initialize(eventType);
      }

      #endregion PrivateConstructors

      #region PublicMethods

      /// <summary>
      /// Method add the List of German holidays.
      /// </summary>
      /// <param name="eventType">Market day or non-market day</param>
      public override void Initialize(HolidayEventType eventType)
      {
         EventType = eventType;
         // Initialize replaces the list, so calling it again does not duplicate entries.
         Holidays = new List<Holiday>();

         //tradables
         Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 1, 1), "New Year"));
         Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 5, 1), "Labor Day"));
         Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 10, 3), "German Unification Day"));
         Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 12, 25), "1. Christmas Day"));
         Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 12, 26), "2. Christmas Day"));

         // The movable holidays are offsets from Easter Sunday; for example, Whit Monday falls 50
         // days after it.
         DateTime eastersunday = GetEasterSunday();

         //calculated dates for non market days or future/options (only movable church holidays)
         Holidays.Add(new Holiday(false, eastersunday.AddDays(-2), "Good Friday"));
         Holidays.Add(new Holiday(false, eastersunday.AddDays(1), "Easter Monday"));
         Holidays.Add(new Holiday(false, eastersunday.AddDays(39), "Ascension Day"));
         Holidays.Add(new Holiday(false, eastersunday.AddDays(50), "Whit Monday"));
         Holidays.Add(new Holiday(false, eastersunday.AddDays(60), "Feast of Corpus Christi"));

         //::WORKAROUND:: the All Saints' Day has only been a holiday in Baden-Württemberg, Bavaria, North Rhine-Westphalia, Rhineland-Palatinate and Saarland
         //this is incorrect for some banks with headquarters in Hamburg - it also applies to States such as Saxony, Thuringia and Saxony-Anhalt.
         Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 11, 1), "All Saints' Day"));
         // Trading and banking also close on Christmas Eve and New Year's Eve. Settlement and
         // currency calendars leave them out.
         switch (eventType)
         {
            case HolidayEventType.Trading:
            case HolidayEventType.Banking:
               Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 12, 24), "Christmas Eve"));
               Holidays.Add(new Holiday(true, new DateTime(CurrentYear, 12, 31), "New Year's Eve"));
               break;
            case HolidayEventType.Settlement:
            case HolidayEventType.Currency:
               break;
         }
      }

      #endregion PublicMethods

      #region PrivateMethods

      /// <summary>
      /// Method calculate date for Easter Sunday by given year.
      /// Using the Gaußsche Osterformel.
      /// </summary>
      /// <returns>Date of Easter Sunday.</returns>
      private DateTime GetEasterSunday()
      {
         int yearInCycle = CurrentYear%19;
         int century = CurrentYear/100;
         // Worked example for 2024: yearInCycle is 10 and century is 20, so moonOffset is 214 %
         // 30, which is 4.
         int moonOffset = (century - century/4 - (8*century + 13)/25 + 19*yearInCycle + 15)%30;
         int correctedMoonOffset = moonOffset - moonOffset/28*(1 - 29/(moonOffset + 1)*((21 - yearInCycle)/11));
         // For 2024 this gives 2521 % 7, which is 1, so dayOffset is 3.
         int weekdayOffset = (CurrentYear + CurrentYear/4 + correctedMoonOffset + 2 - century + century/4)%7;
         int dayOffset = correctedMoonOffset - weekdayOffset;
         // A dayOffset of 4 or more moves the date into April. For 2024, a dayOffset of 3 keeps
         // month 3 and gives day 31, so Easter is on 31 March.
         int month = 3 + (dayOffset + 40)/44;
         int day = dayOffset + 28 - 31*(month/4);
         return new DateTime(CurrentYear, month, day);
      }

      #endregion PrivateMethods
   }

}
