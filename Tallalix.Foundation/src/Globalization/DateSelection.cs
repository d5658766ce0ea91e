namespace Tallalix.Foundation.Globalization
{
    /// <summary>
    /// Which date Calendar.GetDateFromList picks.
    /// </summary>
    public enum DateSelection
    {
        /// <summary>
        /// The latest date.
        /// </summary>
        Max,

        /// <summary>
        /// The earliest date.
        /// </summary>
        Min,
    }
}
