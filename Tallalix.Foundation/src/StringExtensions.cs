using System;
using System.Globalization;
using System.Text;

namespace Tallalix.Foundation
{
    /// <summary>
    /// Extension methods for strings (and the byte array counterpart of <see cref="ToByteArray"/>).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Returns true if the text is null, empty or consists of white space only.
        /// </summary>
        /// <param name="instance">The text to check.</param>
        public static bool IsNullOrTrimmedEmpty(this string instance)
        {
            return instance == null || instance.Trim().Length == 0;
        }

        /// <summary>
        /// Removes every character from the text that occurs in <paramref name="characters"/>.
        /// </summary>
        /// <param name="instance">The text to clean.</param>
        /// <param name="characters">The characters to remove.</param>
        /// <returns>The text without those characters.</returns>
        public static string CleanFromCharacters(this string instance, string characters)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in instance)
            {
                if (characters.IndexOf(c) < 0)
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if the text is not empty and holds the digits 0 to 9 only.
        /// </summary>
        /// <param name="instance">The text to check.</param>
        public static bool IsNumeric(this string instance)
        {
            return !String.IsNullOrEmpty(instance) && !instance.HasForbiddenCharacters("0123456789", false);
        }

        /// <summary>
        /// Converts the text to an integer; null gives 0, a text that is no number throws a FormatException.
        /// </summary>
        /// <param name="instance">The text to convert.</param>
        public static int ToInt32(this string instance)
        {
            return Convert.ToInt32(instance, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns true if the text holds a character that is not in <paramref name="allowedCharacters"/>.
        /// </summary>
        /// <param name="instance">The text to check.</param>
        /// <param name="allowedCharacters">All allowed characters.</param>
        /// <param name="ignoreCase">true to compare without regard to case.</param>
        public static bool HasForbiddenCharacters(this string instance, string allowedCharacters, bool ignoreCase)
        {
            if (ignoreCase)
            {
                instance = instance.ToLowerInvariant();
                allowedCharacters = allowedCharacters.ToLowerInvariant();
            }

            return instance.CleanFromCharacters(allowedCharacters).Length > 0;
        }

        /// <summary>
        /// Converts the text to its ASCII bytes; the inverse of <see cref="ToAsciiString"/>.
        /// </summary>
        /// <param name="instance">The text to convert.</param>
        public static byte[] ToByteArray(this string instance)
        {
            return Encoding.ASCII.GetBytes(instance);
        }

        /// <summary>
        /// Converts ASCII bytes to a text; the inverse of <see cref="ToByteArray"/>.
        /// </summary>
        /// <param name="instance">The bytes to convert.</param>
        public static string ToAsciiString(this byte[] instance)
        {
            return Encoding.ASCII.GetString(instance);
        }
    }
}
