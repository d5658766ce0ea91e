/*
 * Builds a rough English "time ago" label by comparing the local current time with the target
 * converted to local time.
 */
using System;
using System.Text;

namespace Tallalix.Foundation
{
    public static class DateTimeExtension
    {
        public static string Ago(this DateTime target)
        {
            StringBuilder b = new StringBuilder();

            TimeSpan timeSpan = DateTime.Now - target.ToLocalTime();

            if (timeSpan.Days > 100)
            {
                b.Append("Long time");
            }
            else if (timeSpan.Days > 0)
            {
                b.AppendFormat("{0} Days", timeSpan.Days);
            }
            else
            {
                // Under one day, hours and minutes combine; for example, 2 hours 5 minutes gives
                // "2 Hours, 5 Minutes ago".
                if (timeSpan.Hours > 0)
                {
                    b.AppendFormat("{0} Hours", timeSpan.Hours);
                }

                if (timeSpan.Minutes > 0)
                {
                    if (b.Length > 0)
                        b.Append(", ");

                    b.AppendFormat("{0} Minutes", timeSpan.Minutes);
                }
            }

            // Under one minute, or for a future target whose components are negative, nothing was
            // appended, so the result is "Nothing".
            if (b.Length == 0)
                b.Append("Nothing");
            else
                b.Append(" ago");

            return b.ToString();
        }
    }
}
