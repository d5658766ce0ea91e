namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// Text helpers.
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// The placeholder that stands for the part cut out of a text.
        /// </summary>
        private const string Placeholder = "...";

        /// <summary>
        /// Shortens a text that is longer than maxLength to maxLength characters, the placeholder
        /// "..." included, which stands in the middle or at the end. A shorter text is returned as it is.
        /// </summary>
        /// <param name="text">The text to shorten.</param>
        /// <param name="maxLength">The maximum length of the result.</param>
        /// <param name="position">Where the placeholder stands.</param>
        /// <returns>The shortened text.</returns>
        public static string ShortenString(this string text, int maxLength, StringCutPlaceholderPosition position)
        {
            if (text == null || text.Length <= maxLength)
                return text;

            if (maxLength <= Placeholder.Length)
                return text.Substring(0, maxLength);

            int keep = maxLength - Placeholder.Length;
            if (position == StringCutPlaceholderPosition.End)
                return text.Substring(0, keep) + Placeholder;

            int left = (keep + 1) / 2;
            return text.Substring(0, left) + Placeholder + text.Substring(text.Length - (keep - left));
        }
    }
}
