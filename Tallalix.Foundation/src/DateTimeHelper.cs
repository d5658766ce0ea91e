using System;
using Tallalix.Foundation.Globalization;

namespace Tallalix.Foundation
{

   /// <summary>
   /// The year, month and day parts of a date.
   /// </summary>
   public class DateTimeProperties
   {
      public int Year { get; set; }
   
      public int Month { get; set; }
   
      public int Day { get; set; }

      /// <summary>
      /// Default constructor.
      /// </summary>
      public DateTimeProperties()
      {
      }
   }

   /// <summary>
   /// Helper methods for dates.
   /// </summary>
   public static class DateTimeHelper
   {
      #region Default

      /// <summary>
      /// The value is built once, on first read, and then reused.
      /// </summary>
      private static DateTime? _defaultDateTime;

      /// <summary>
      /// The default date (01.01.0001 00:00:00).
      /// </summary>
      public static DateTime Default
      {
         get
         {
            if (_defaultDateTime != null)
            {
               return (DateTime)_defaultDateTime;
            }

            _defaultDateTime = new DateTime(1, 1, 1, 0, 0, 0, 0);
            return (DateTime)_defaultDateTime;
         }
      }
      #endregion

      #region DateParser for use in SpecialDateEditor

      /// <summary>
      /// Converts an integer value to DateTime! value must have 8 digits like 20080124
      /// </summary>
      /// <param name="date">The value for the date, like 20080220</param>
      /// <returns>Returns a DateTime with the value of the integer.!throws an Exception when the day-, month- or year-value is not correct</returns>
      public static DateTime ParseFromInt(int date)
      {
         // Years below 1000 produce fewer than 8 digits and are padded with leading zeros by
         // GetPropertiesByFormat.
         return ParseByFormat(date.ToString(), "yyyyMMdd");
      }

      /// <summary>
      /// Parse a date from string to DateTime object with ability to pass the format in the parameter.
      /// </summary>
      /// <param name="date">The value for the date, like 20080220</param>
      /// <returns>Returns a DateTime with the value of the integer.If taken format is invalid or the date cannot be parsed the default value is passed.</returns>
      public static DateTime ParseByFormat(string date)
      {
         return ParseByFormat(date, "yyyyMMdd");
      }

      /// <summary>
      /// Parse a date from string to DateTime object with ability to pass the format in the parameter.
      /// Supported formats are: 
      ///    yyyyMMdd
      ///    dd.MM.yyyy
      ///    dd/MM/yyyy
      ///    MM/dd/yyyy
      /// </summary>
      /// <param name="date">The date in string format like '20080530'.</param>
      /// <param name="format">The format to parse. It can be something like yyyyMMdd, dd.MM.yyyy, dd/MM/yyyy, MM/dd/yyyy</param>
      /// <returns>Returns the parsed date with the right format.</returns>
      public static DateTime ParseByFormat(string date, string format)
      {
         // This removes the digits from the format, which leaves its letters and separators.
         string formatCharacters = StringExtensions.CleanFromCharacters(format, "0123456789");
         string dateDigits = StringExtensions.CleanFromCharacters(date, formatCharacters);

         // Input that does not pass the numeric check after cleaning returns DateTime.MinValue
         // rather than throwing.
         if (!StringExtensions.IsNumeric(dateDigits))
         {
            return new DateTime();
         }

         DateTimeProperties properties = GetPropertiesByFormat(date, format);
         // The final date comes from the Calendar.CorrectDate helper, not from the DateTime
         // constructor.
         return Tallalix.Foundation.Globalization.Calendar.CorrectDate(properties.Year, properties.Month, properties.Day);         
      }

      /// <summary>
      /// Convert time a date string to corresponding values.
      /// </summary>
      /// <param name="date">The date to convert.</param>
      /// <returns>The Date properties.</returns>
      public static DateTimeProperties GetPropertiesByDefaultFormat(string date)
      {
         return GetPropertiesByFormat(date, "yyyyMMdd");
      }

      /// <summary>
      /// Convert time a date string to corresponding values.
      /// </summary>
      /// <param name="date">The date to convert.</param>
      /// <param name="format">The format of the date.</param>
      /// <returns>The properties of the date.</returns>
      public static DateTimeProperties GetPropertiesByFormat(string date, string format)
      {
         int formatLength = format.Length;

         // In the separated formats a day or month may be written with one digit, so each part is
         // padded by itself first and the separators stay at their offsets: "1.2.2008" becomes
         // "01.02.2008".
         if (formatLength == 10 && !char.IsLetter(format[2]))
         {
            date = string.Join(format[2].ToString(), Array.ConvertAll(date.Split(format[2]), part => part.PadLeft(2, '0')));
         }

         // The date is forced to the length of the format: short input is padded on the left with
         // zeros, long input is cut on the right. For example, "8012024" becomes "08012024".
         if (date.Length < formatLength)
         {
            date = date.PadLeft(formatLength, '0');
         }

         if (date.Length > formatLength)
         {
            date = date.Substring(0, formatLength);
         }

         // Matching is exact and case-sensitive. Any other format string falls through to the
         // yyyyMMdd layout.
         switch (format)
         {
            //Supported formats
            case "yyyyMMdd":
               return new DateTimeProperties()
                      {
                         Year = StringExtensions.ToInt32(date.Substring(0, 4)),
                         Month = StringExtensions.ToInt32(date.Substring(4, 2)),
                         Day = StringExtensions.ToInt32(date.Substring(6, 2))
                      };
            case "dd.MM.yyyy":
            case "dd/MM/yyyy":
               return new DateTimeProperties()
                      {
                         Year = StringExtensions.ToInt32(date.Substring(6, 4)),
                         Month = StringExtensions.ToInt32(date.Substring(3, 2)),
                         Day = StringExtensions.ToInt32(date.Substring(0, 2))
                      };
            case "MM/dd/yyyy":
               return new DateTimeProperties()
                      {
                         Year = StringExtensions.ToInt32(date.Substring(6, 4)),
                         Month = StringExtensions.ToInt32(date.Substring(0, 2)),
                         Day = StringExtensions.ToInt32(date.Substring(3, 2))
                      };

            //In all other cases the default behavior
            default:
               return new DateTimeProperties()
                      {
                         Year = StringExtensions.ToInt32(date.Substring(0, 4)),
                         Month = StringExtensions.ToInt32(date.Substring(4, 2)),
                         Day = StringExtensions.ToInt32(date.Substring(6, 2))
                      };
         }
      }
      #endregion
   
   }

}
