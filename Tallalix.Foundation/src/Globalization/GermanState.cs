/*
 * Lists the sixteen German federal states as plain enum values with implicit numbers.
 */
namespace Tallalix.Foundation.Globalization
{
    /// <summary>
    /// The German federal states.
    /// </summary>
    public enum GermanState
    {
        /// <summary>
        /// BadenWuerttemberg is 0 and Thuringia is 15, so inserting or reordering a member
        /// renumbers every member after it.
        /// </summary>
        BadenWuerttemberg,
        Bavaria,
        Berlin,
        Brandenburg,
        Bremen,
        Hamburg,
        Hesse,
        MecklenburgWesternPomerania,
        LowerSaxony,
        NorthRhineWestphalia,
        RhinelandPalatinate,
        Saarland,
        Saxony,
        SaxonyAnhalt,
        SchleswigHolstein,
        Thuringia,
    }
}
