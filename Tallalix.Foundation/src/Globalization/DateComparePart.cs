namespace Tallalix.Foundation.Globalization
{
    /// <summary>
    /// The unit that Calendar.DateCompareSpan counts in.
    /// </summary>
    public enum DateComparePart
    {
        Day,
        Month,
        Year,
        Week,
    }
}
