namespace Tallalix.Foundation.PluginBase
{
    /// <summary>
    /// A window form plug-in.
    /// </summary>
    public interface IPluginWindowForm : IPlugin
    {
    }
}
