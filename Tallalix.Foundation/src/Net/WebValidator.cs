namespace Tallalix.Foundation.Net
{
    /// <summary>
    /// Checks and cleans web texts.
    /// </summary>
    public static class WebValidator
    {
        /// <summary>
        /// The characters that enclose or separate a mail address, e.g. in "Name(test@example.com)".
        /// </summary>
        private const string MailEnclosingCharacters = "()<>[]\"'; \t";

        /// <summary>
        /// Removes the enclosing characters and white space from a mail address,
        /// so "(test@example.com)" gives "test@example.com".
        /// </summary>
        /// <param name="text">The mail address with its enclosing characters.</param>
        /// <returns>The bare mail address.</returns>
        public static string CleanEmailString(string text)
        {
            return text.CleanFromCharacters(MailEnclosingCharacters);
        }
    }
}
