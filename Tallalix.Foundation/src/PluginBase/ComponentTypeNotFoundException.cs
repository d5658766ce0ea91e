namespace Tallalix.Foundation.PluginBase
{
    /// <summary>
    /// Thrown when a component file holds no type of the wanted name.
    /// </summary>
    public class ComponentTypeNotFoundException : ComponentException
    {
        /// <summary>
        /// Constructor with the component file name and the type name.
        /// </summary>
        /// <param name="fileName">The file name of the component.</param>
        /// <param name="typeName">The name of the missing type.</param>
        public ComponentTypeNotFoundException(string fileName, string typeName)
            : base("The Type [" + typeName + "] could not be found in the Component [" + fileName + "].")
        {
        }
    }
}
