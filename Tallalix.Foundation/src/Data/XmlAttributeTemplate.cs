namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// Name and value of an attribute of a XmlNodeTemplate.
    /// </summary>
    public class XmlAttributeTemplate
    {
        /// <summary>
        /// The attribute name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The attribute value.
        /// </summary>
        public string Value { get; set; }
    }
}
