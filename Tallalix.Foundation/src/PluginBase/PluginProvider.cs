using System;
using System.IO;
using System.Reflection;


namespace Tallalix.Foundation.PluginBase
{
    /// <summary>
    /// Generische Klasse zum Laden von Plug-Ins, die
    /// das IPluginCommmander Interface implementieren.
    /// </summary>
    public class PluginProvider
    {
        /// <summary>
        /// Dateinname der anzusprechenden Plug-In Komponente zuweisen.
        /// </summary>
        private String _fileName = "";

        /// <summary>
        /// Kontruktor mit Definition des Plug-In Dateinamens.
        /// </summary>
        /// <param name="fileName">Plug-In Assembly: Betriebssystem und Bit-Art unabhängig</param>
        public PluginProvider(String fileName)
        {
            // Both checks run at construction, so every Load method rejects a null or missing file
            // before anything is loaded.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName",
                    "The parameter fileName "
                    + "cannot be null.");
            }

            this._fileName = fileName;

            // Check if file exist, otherwise throw Exception
            if (!File.Exists(this._fileName))
            {
                throw new ComponentNotFoundException(fileName);
            }
        }

        /// <summary>
        /// Laden eines Plug-Ins das von dieser universellen
        /// Klasse aufgerufen und Rückgegeben wird.
        /// </summary> 
        /// <typeparam name="T">Plug-In-Komponentenart</typeparam>
        /// <param name="fileName">Dateiname der Plug-In-Assembles</param>
        /// <param name="typeName">Name der Klasse in der Plug-In-Assembles</param>
        /// <returns>Enspricht dem Plug-In-Komponentenart</returns>
        public static T LoadAssembly<T>(string fileName, string typeName)
        {
            // Each static helper builds a fresh provider, so the file's existence is checked on
            // every call.
            PluginProvider provider = new PluginProvider(fileName);

            return provider.Load<T>(typeName);
        }

        /// <summary>
        /// Load an Plugin (assembly Object) of type IPlugin
        /// </summary>
        /// <param name="fileName">File name the plugin</param>
        /// <param name="typeName">Type or object name</param>
        /// <returns></returns>
        public static IPlugin LoadPlugin(String fileName, string typeName)
        {
            PluginProvider provider = new PluginProvider(fileName);

            return provider.Load<IPlugin>(typeName);
        }

        /// <summary>
        /// Load an Plugin (assembly Object) of type IPluginPrint
        /// </summary>
        /// <param name="fileName">File name the plugin</param>
        /// <param name="typeName">Type or object name</param>
        /// <returns></returns>
        public static IPluginPrint LoadPrintPlugin(String fileName, string typeName)
        {
            PluginProvider provider = new PluginProvider(fileName);

            return provider.Load<IPluginPrint>(typeName);
        }

        /// <summary>
        /// Load an Plugin (assembly Object) of type IPluginWindowForm
        /// </summary>
        /// <param name="fileName">File name the plugin</param>
        /// <param name="typeName">Type or object name</param>
        /// <returns></returns>
        public static IPluginWindowForm LoadWindowFormPlugin(String fileName, string typeName)
        {
            PluginProvider provider = new PluginProvider(fileName);

            return provider.Load<IPluginWindowForm>(typeName);
        }

        /// <summary>
        /// Bekommt einen typeName übergeben und gibt dann die Klasse das IPlugin
        /// Interface implementiert und sich im Assembly befindet als Zeiger zurück.
        /// </summary>
        /// <param name="typeName">Name des zu ladenden Plug-Ins (Klasse muss in einer DLL sein)</param>
        /// <returns>Klassenobjekt</returns>
        public IPlugin Load(String typeName)
        {
            // Same search as Load<T>. The found type must implement IPlugin or the cast throws.
            return this.Load<IPlugin>(typeName);
        }

        /// <summary>
        /// Bekommt einen typeName übergeben und gibt dann die Klasse das IPluginPrint
        /// Interface implementiert und sich im Assembly befindet als Zeiger zurück.
        /// </summary>
        /// <param name="typeName">Name des zu ladenden Plug-Ins (Klasse muss in einer DLL sein)</param>
        /// <returns>Klassenobjekt</returns>
        public IPluginPrint LoadPrint(string typeName)
        {
            return this.Load<IPluginPrint>(typeName);
        }

        /// <summary>
        /// Bekommt einen typeName übergeben und gibt dann die Klasse das IPluginWindowForm
        /// Interface implementiert und sich im Assembly befindet als Zeiger zurück.
        /// </summary>
        /// <param name="typeName">Name des zu ladenden Plug-Ins (Klasse muss in einer DLL sein)</param>
        /// <returns>Klassenobjekt</returns>
        public IPluginWindowForm LoadWindowForm(string typeName)
        {
            return this.Load<IPluginWindowForm>(typeName);
        }


        /// <summary>
        /// Action: Load
        /// Bekommt einen typeName übergeben und gibt dann die Klasse, die sich im
        /// Assembly befindet, als Objekt vom Typ T zurück.
        /// </summary>
        /// <typeparam name="T">Object name or object type</typeparam>
        /// <param name="typeName">Name der zu ladenden Klasse</param>
        /// <returns></returns>
        public T Load<T>(String typeName)
        {
            // Assembly.LoadFrom below keeps the assembly loaded for the life of the AppDomain.
            if (this._fileName == null)
            {
                throw new ArgumentNullException("fileName",
                    "The parameter fileName "
                    + "cannot be null (constructor).");
            }
            
            // Lese das übergebende System Assembly Objekt
            Assembly assembly = System.Reflection.Assembly.LoadFrom(this._fileName);

            // Lese den Assemblynamen komplett einschließlich der
            // Versionsdaten aus und entferne die Versionsdaten 
            // aus dem Namen.
            String assemblyName = assembly.GetName().ToString();
            String[] assParts = assemblyName.Split(new Char[] { ',' });
            assemblyName = assParts[0].Trim();

            // Hole des gesamten Typen aus dem Assembly und speicher 
            // die im lokalen Typen Array.
            Type[] typeNames = assembly.GetTypes();

            #region Code FindClass

            // Test ob auch wirklich die gewünschte Klasse gefunden aber gefunden wurde und erst eine 
            // TypeOf (Klassenobjekt) erzeugen wenn Typen im Assembly gelesen werden konnten.
            //
            // Prüfen ob eine gewünschte Objektklasse gefunden wurde.
            Type typeLoaded = null;
            // GetTypes above throws ReflectionTypeLoadException if any type in the assembly cannot
            // be loaded, before any name is compared.
            bool findClass = false;
            // Matching uses the simple type name only, ignoring namespace, case and surrounding
            // spaces, so " myplugin " finds MyPlugin. When two namespaces hold the same name, the
            // first one in GetTypes order wins. typeName must not be null.
            foreach (Type type in typeNames)
            {
                if (type.Name.ToLower().Trim() == typeName.ToLower().Trim())
                {
                    typeLoaded = type;
                    findClass = true;
                    break;
                }
            }

            // Falls keine Klasse in der Assembly gefunden wurde, 
            // dann mache eine Exception....
            if (!findClass)
            {
                // Suche hat keine Klasse für typeName gefunden, 
                // mache eine Exception, die vom 
                // Aufrufprogramm aufgefangen wird/werden kann.
                throw new ComponentTypeNotFoundException(this._fileName, typeName);
            }

            #endregion

            // Erzeugen ein Objekt vom Typen (Klasse) und gib das Objekt 
            // bzw gib eine Referenz zurück.
            Object pluginClass = Activator.CreateInstance(typeLoaded);

            // Activator needs a public parameterless constructor and throws MissingMethodException
            // otherwise. The cast throws InvalidCastException when the type does not implement T.
            return (T)pluginClass;
        }

        /// <summary>
        /// Return IPlugin information's
        /// </summary>
        /// <param name="plugin">IPlugin plugin</param>
        /// <returns></returns>
        public PluginInfo GetPluginInfo(IPlugin plugin)
        {
            // Copies the four values at call time. plugin must not be null.
            return new PluginInfo(plugin.PluginName, plugin.PluginDescription, plugin.PluginAuthor, plugin.PluginVersion);
        }

        /// <summary>
        /// Return IPluginPrint information's
        /// </summary>
        /// <param name="plugin">IPluginPrint plugin</param>
        /// <returns></returns>
        public PluginInfo GetPluginInfo(IPluginPrint plugin)
        {
            return new PluginInfo(plugin.PluginName, plugin.PluginDescription, plugin.PluginAuthor, plugin.PluginVersion);
        }

        /// <summary>
        /// Return IPluginWindowForm information's
        /// </summary>
        /// <param name="plugin">IPluginWindowForm plugin</param>
        /// <returns></returns>
        public PluginInfo GetPluginInfo(IPluginWindowForm plugin)
        {
            return new PluginInfo(plugin.PluginName, plugin.PluginDescription, plugin.PluginAuthor, plugin.PluginVersion);
        }

        /// <summary>
        /// Action: DisplayPluginInfo
        /// Gibt die Typeninformationen des Plugin-Assemblies als klare 
        /// Liste ins Ausgabefenster aus.
        /// </summary>
        /// <param name="filename">Name der Datei des Plugins</param>
        public void DisplayPluginInfo(string filename)
        {
            // Loads the file directly, without the existence check the constructor makes. Output
            // goes to the console as one block per type.
            if (filename == null)
            {
                throw new ArgumentNullException("filename",
                    "The parameter filename "
                    + "cannot be null");
            }

            // Lese das übergebende System Assembly Objekt
            Assembly assembly = System.Reflection.Assembly.LoadFrom(filename);

            // Lese den Assemblynamen komplett einschließlich der
            // Versionsdaten aus und entferne die Versionsdaten 
            // aus dem Namen.
            String assemblyName = assembly.GetName().ToString();
            String[] assParts = assemblyName.Split(new Char[] { ',' });
            assemblyName = assParts[0].Trim();

            // Hole des gesamten Typen aus dem Assembly und speicher 
            // die im lokalen Typen Array.
            Type[] typeNames = assembly.GetTypes();

            // Ausgabe der Typeninformationen, welche Klasse verfügbar sind.
            foreach (Type type in typeNames)
            {
                Console.WriteLine("");
                Console.WriteLine("Name: " + type.Name);
                Console.WriteLine("AssemblyQualifiedName: " + type.AssemblyQualifiedName);
                Console.WriteLine("BaseType: " + type.BaseType); // has IPlugin Interface; none for an interface
                Console.WriteLine("FullName: " + type.FullName);
                Console.WriteLine("Namespace: " + type.Namespace);
                Console.WriteLine("Module.FullyQualifiedName: " + type.Module.FullyQualifiedName);
                Console.WriteLine("");
            }
        }

        #region private methods

        /// <summary>
        /// Lade das Plugin vom Dateisystem und prüfe/ revidiere 
        /// die Interfaces.
        /// </summary>
        /// <param name="type">Art des Plug-Ins (print, window)</param>
        /// <param name="filename">Dateiname des Plug-Ins</param>
        /// <param name="typename">Name des Types/Klasse welches zu laden ist</param>
        /// <returns>IPlugin</returns>
        private IPlugin _LoadPlugin(PluginType type, String filename, string typename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename",
                    "The parameter filename "
                    + "cannot be null");
            }
            if (typename == null)
            {
                throw new ArgumentNullException("typename",
                    "The parameter typename "
                    + "cannot be null");
            }

            IPlugin component = null;


            // Lese das übergebende System Assembly Objekt
            Assembly assembly = System.Reflection.Assembly.LoadFrom(filename);

            // Lese den Assemblynamen komplett einschließlich der
            // Versionsdaten aus und entferne die Versionsdaten 
            // aus dem Namen.
            String assemblyName = assembly.GetName().ToString();
            String[] assParts = assemblyName.Split(new Char[] { ',' });
            assemblyName = assParts[0].Trim();

            // Hole des gesamten Typen aus dem Assembly und speicher 
            // die im lokalen Typen Array.
            Type[] typeNames = assembly.GetTypes();

            #region Code FindClass

            // Test ob auch wirklich die gewünschte Klasse gefunden aber gefunden wurde und erst eine 
            // TypeOf (Klassenobjekt) erzeugen wenn Typen im Assembly gelesen werden konnten.
            //
            // Prüfen ob eine gewünschte Objektklasse gefunden wurde.
            Type typeLoaded = null;
            foreach (Type assemblyType in typeNames)
            {
                // Unlike Load<T>, this match is case-sensitive and only trims spaces.
                if (assemblyType.Name.Trim() == typename.Trim())
                {
                    typeLoaded = assemblyType;
                    break;
                }
            }

            #endregion

            // Erzeugen ein Objekt von der Klasse und gib eine Referenz zurück.
            Object pluginClass = Activator.CreateInstance(typeLoaded);
            // 'as' yields null instead of throwing when the type does not implement IPlugin.
            component = pluginClass as IPlugin;

            return component;
        }
        #endregion
    }
}
