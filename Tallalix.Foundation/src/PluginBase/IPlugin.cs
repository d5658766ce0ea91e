namespace Tallalix.Foundation.PluginBase
{
    /// <summary>
    /// A plug-in that PluginProvider loads; plug-ins come from the library's callers.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// The plug-in name.
        /// </summary>
        string PluginName { get; }

        /// <summary>
        /// The plug-in description.
        /// </summary>
        string PluginDescription { get; }

        /// <summary>
        /// The plug-in author.
        /// </summary>
        string PluginAuthor { get; }

        /// <summary>
        /// The plug-in version.
        /// </summary>
        string PluginVersion { get; }
    }
}
