namespace Tallalix.Foundation.Mathematics
{
    /// <summary>
    /// Simple arithmetic helpers.
    /// </summary>
    public static class Arithmetic
    {
        /// <summary>
        /// Returns the value, or 0 if the value is below zero.
        /// </summary>
        /// <param name="value">The value.</param>
        public static long GetNonNegative(long value)
        {
            return value < 0 ? 0 : value;
        }
    }
}
