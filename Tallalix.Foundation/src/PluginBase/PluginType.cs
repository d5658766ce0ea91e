namespace Tallalix.Foundation.PluginBase
{
    /// <summary>
    /// The kind of a plug-in.
    /// </summary>
    public enum PluginType
    {
        Print,
        Window,
    }
}
