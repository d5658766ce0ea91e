namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// Type of a signature definition. The library names none of its values.
    /// </summary>
    public enum SignatureType
    {
    }
}
