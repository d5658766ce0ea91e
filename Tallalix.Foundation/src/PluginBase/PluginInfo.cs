using System;


namespace Tallalix.Foundation.PluginBase
{
    /// <summary>
    /// Plugin information's (Name, Description, Author, Version)
    /// </summary>
    public class PluginInfo
    {
        /// <summary>
        /// Plain holder that GetPluginInfo fills from a plugin's properties. It holds the values,
        /// not the plugin, so later changes to the plugin do not show here.
        /// </summary>
        private string _name;
        private string _desc;
        private string _author;
        private string _version;

        /// <summary>
        /// Contructor PluginInfo
        /// </summary>
        public PluginInfo()
        {
        }

        /// <summary>
        /// Contructor PluginInfo with parameter
        /// </summary>
        /// <param name="name">Plugin name</param>
        /// <param name="description">Plugin's description</param>
        /// <param name="author">Author</param>
        /// <param name="version">Version</param>
        public PluginInfo(string name, string description, string author, string version)
        {
            // Values are stored as given, nulls included. The parameterless constructor leaves all
            // four null.
            this._name = name;
            this._desc = description;
            this._author = author;
            this._version = version;
        }

        /// <summary>
        /// Plugin name
        /// </summary>
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Plugin description
        /// </summary>
        public String Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// Plugin author
        /// </summary>
        public String Author
        {
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// Plugin version
        /// </summary>
        public String Version
        {
            get { return _version; }
            set { _version = value; }
        }
    }
}
