namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// How XmlProvider uses a text buffer.
    /// </summary>
    public enum BufferMode
    {
        ForReading,
        ForWriting,
        ForCreating,
    }
}
