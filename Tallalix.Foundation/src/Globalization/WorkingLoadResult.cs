namespace Tallalix.Foundation.Globalization
{
    /// <summary>
    /// How Calendar.FormatWorkingLoad shows a working load.
    /// </summary>
    public enum WorkingLoadResult
    {
        /// <summary>
        /// As percent of the maximum, e.g. "60 %".
        /// </summary>
        Percent,

        /// <summary>
        /// As days of the maximum, e.g. "3 / 5".
        /// </summary>
        DayAsNumber,
    }
}
