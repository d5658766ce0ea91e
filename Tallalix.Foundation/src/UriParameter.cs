namespace Tallalix.Foundation
{
    /// <summary>
    /// One key and value pair of an uri query.
    /// </summary>
    public class UriParameter
    {
        /// <summary>
        /// Creates a parameter.
        /// </summary>
        /// <param name="key">The parameter key.</param>
        /// <param name="value">The parameter value.</param>
        public UriParameter(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        /// <summary>
        /// The parameter key.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// The parameter value.
        /// </summary>
        public string Value { get; private set; }
    }
}
