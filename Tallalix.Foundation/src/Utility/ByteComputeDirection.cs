namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// The direction of a byte conversion.
    /// </summary>
    public enum ByteComputeDirection
    {
        /// <summary>
        /// From bytes to the given unit.
        /// </summary>
        BytesToByteFormat,

        /// <summary>
        /// From the given unit to bytes.
        /// </summary>
        ByteFormatToBytes,
    }
}
