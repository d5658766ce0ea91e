namespace Tallalix.Foundation.PluginBase
{
    /// <summary>
    /// A print plug-in.
    /// </summary>
    public interface IPluginPrint : IPlugin
    {
    }
}
