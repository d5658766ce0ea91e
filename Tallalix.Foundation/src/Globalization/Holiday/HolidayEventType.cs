namespace Tallalix.Foundation.Globalization.Holiday
{
    /// <summary>
    /// The kind of calendar that a holiday list is made for.
    /// </summary>
    public enum HolidayEventType
    {
        Banking,
        Currency,
        Settlement,
        Trading,
    }
}
