namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// Where the placeholder of a shortened text stands.
    /// </summary>
    public enum StringCutPlaceholderPosition
    {
        /// <summary>
        /// In the middle of the text.
        /// </summary>
        Middle,

        /// <summary>
        /// At the end of the text.
        /// </summary>
        End,
    }
}
