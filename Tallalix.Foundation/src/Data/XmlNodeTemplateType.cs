namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// The numeric values are fixed explicitly, so renumbering changes how any stored or compared
    /// value maps back to a kind.
    /// </summary>
    public enum XmlNodeTemplateType
    {
        /// <summary>
        /// Ein Info-Node der zu Beginn des Templates steht und
        /// die version, author und randomId eines Templates zuweist
        /// </summary>
        DocumentInfo = 0,

        /// <summary>
        /// Ein Root-Node der ein- oder mehrere Node's zugewiesen bekommt
        /// </summary>
        RootNode = 1,

        /// <summary>
        /// Ein Node wird als Kind auf einem RootNode zugewiesen und
        /// bekommt eines eman Element und/oder einen Inhalt zugewiesen
        /// </summary>
        Node = 2,

        /// <summary>
        /// Ein Element, ist ein einzelner Informationswert
        /// </summary>
        Element = 3,
    }
}
