using System;
using Tallalix.Foundation.Net;

namespace Tallalix.Foundation.Utility
{

   public static class Converter
   {
      /// <summary>
      /// Converts a timestamp file name in the format yyyyMMddHHmmss to a DateTime.
      /// </summary>
      /// <param name="text">The timestamp file name.</param>
      /// <returns>The converted date or the default date.</returns>
      public static DateTime ConvertTimestampFileNameToDateTime(string text)
      {
         bool valid = false;
         int second, minute, hour, day, month, year;

         second = minute = hour = day = month = year = 0;

         // The text must hold at least 14 characters, or Substring throws.
         valid = int.TryParse(text.Substring(0, 4), out year);
         valid &= int.TryParse(text.Substring(4, 2), out month);
         valid &= int.TryParse(text.Substring(6, 2), out day);
         valid &= int.TryParse(text.Substring(8, 2), out hour);
         valid &= int.TryParse(text.Substring(10, 2), out minute);
         valid &= int.TryParse(text.Substring(12, 2), out second);

         if (valid)
         {
            return new DateTime(year, month, day, hour, minute, second);
         }

         return DateTimeHelper.Default;
      }

      /// <summary>
      /// Add the leading zero for digits.
      /// </summary>
      /// <param name="number">The number to process.</param>
      /// <returns>The number with a leading zero.</returns>
      public static string AddLeadingNil(string number)
      {
         // The value is padded only up to two characters. Longer input comes back unchanged, e.g.
         // "7" becomes "07" and "123" stays "123".
         return number.PadLeft(2, '0');
      }

      /// <summary>
      /// Converts given MailContainer from Outlook format to regular format.
      /// Outlook format = Name(test@example.com)
      /// <param name="value">The value for the Outlook input.</param>
      /// </summary>
      /// <returns>The MailContainer instance with the converted data.</returns>
      public static MailContainer ConvertOutlookMail(string value)
      {
         return ConvertOutlookMail(value, "(");
      }

      /// <summary>
      /// Converts given MailContainer from Outlook format to regular format.
      /// Outlook format = Name(test@example.com)
      /// <param name="value">The value for the Outlook input.</param>
      /// <param name="delimiter">The Outlook delimiter character.</param>
      /// </summary>
      /// <returns>The MailContainer instance with the converted data.</returns>
      public static MailContainer ConvertOutlookMail(string value, string delimiter)
      {
         // Null or blank input gives a container with an empty name and an empty address.
         if (value != null && value.Trim() != "")
         {
            MailContainer mailData = new MailContainer();

            try
            {
               // When the delimiter is missing, IndexOf returns -1 and Substring throws, so the
               // name falls back to empty.
               mailData.Name = (value.Substring(0, value.IndexOf(delimiter))).Trim();
            }
            catch (Exception)
            {
               mailData.Name = "";
            }

            try
            {
               mailData.Mail = (WebValidator.CleanEmailString(value.Substring(value.IndexOf(delimiter), value.Length - value.IndexOf(delimiter)))).Trim();
            }
            catch (Exception)
            {
               mailData.Mail = "";
            }

            return mailData;

         }

         return new MailContainer("", "");
      }
   }

}
