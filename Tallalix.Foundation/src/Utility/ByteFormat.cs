namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// The units that bytes are converted to and from (1024 bytes = 1 kilobyte).
    /// </summary>
    public enum ByteFormat
    {
        Kilobytes,
        Megabytes,
        Gigabyte,
        Terabyte,
        Petabyte,
        Exabyte,
        Zettabyte,
        Yottabyte,
    }
}
