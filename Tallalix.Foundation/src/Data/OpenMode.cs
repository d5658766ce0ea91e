namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// How XmlProvider opens a file.
    /// </summary>
    public enum OpenMode
    {
        ForReading,
        ForWriting,
        ForCreating,
    }
}
