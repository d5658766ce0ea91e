/*
 * Checks that PluginProvider finds plug-in classes by type name in an assembly file, creates them
 * and casts them to the requested plug-in interface, with the test assembly itself as the source.
 * All three plug-in classes share ReportPlugin's metadata, so the PluginInfo read from any of them
 * repeats the same four values. Missing files and unknown type names surface as component
 * exceptions whose messages are pinned down exactly. DisplayPluginInfo writes type details to the
 * console, which is captured and searched.
 */
using System;
using System.IO;
using Tallalix.Foundation.PluginBase;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// A caller's plug-ins; PluginProvider loads them from this test assembly.
    /// </summary>
    public class ReportPlugin : IPlugin
    {
        /// <summary>
        /// GetPluginInfo maps these four properties onto Name, Description, Author and Version.
        /// </summary>
        public string PluginName { get { return "Report"; } }
        public string PluginDescription { get { return "Builds reports"; } }
        public string PluginAuthor { get { return "Tallalix"; } }
        public string PluginVersion { get { return "1.2"; } }
    }

    /// <summary>
    /// Adds only IPluginPrint so that LoadPrint can cast it; all metadata comes from ReportPlugin.
    /// </summary>
    public class LabelPrintPlugin : ReportPlugin, IPluginPrint
    {
    }

    public class SettingsWindowPlugin : ReportPlugin, IPluginWindowForm
    {
    }

    public class PluginTests
    {
        /// <summary>
        /// The running test assembly file is the one that holds the plug-in classes above.
        /// </summary>
        private static readonly string AssemblyFile = typeof(PluginTests).Assembly.Location;

        [Fact]
        public void LoadsPluginsByTypeName()
        {
            PluginProvider provider = new PluginProvider(AssemblyFile);
            // Surrounding spaces and lowercase spelling still find ReportPlugin, so the lookup
            // trims the name and ignores case.
            IPlugin plugin = provider.Load(" reportplugin ");
            PluginInfo info = provider.GetPluginInfo(plugin);
            Assert.Equal("Report", info.Name);
            Assert.Equal("Builds reports", info.Description);
            Assert.Equal("Tallalix", info.Author);
            Assert.Equal("1.2", info.Version);

            Assert.IsType<LabelPrintPlugin>(provider.LoadPrint("LabelPrintPlugin"));
            Assert.IsType<SettingsWindowPlugin>(provider.LoadWindowForm("SettingsWindowPlugin"));
            Assert.Equal("Report", provider.GetPluginInfo(provider.LoadPrint("LabelPrintPlugin")).Name);
            Assert.Equal("1.2", provider.GetPluginInfo(provider.LoadWindowForm("SettingsWindowPlugin")).Version);
            // The generic Load casts to whatever type is requested, and object accepts every
            // plug-in.
            Assert.IsType<ReportPlugin>(provider.Load<object>("ReportPlugin"));

            // The static helpers take the assembly file on each call instead of using a provider
            // instance.
            Assert.IsType<ReportPlugin>(PluginProvider.LoadPlugin(AssemblyFile, "ReportPlugin"));
            Assert.IsType<LabelPrintPlugin>(PluginProvider.LoadPrintPlugin(AssemblyFile, "LabelPrintPlugin"));
            Assert.IsType<SettingsWindowPlugin>(PluginProvider.LoadWindowFormPlugin(AssemblyFile, "SettingsWindowPlugin"));
            Assert.IsType<ReportPlugin>(PluginProvider.LoadAssembly<IPlugin>(AssemblyFile, "ReportPlugin"));
            // A type that exists but lacks IPluginPrint fails at the cast with
            // InvalidCastException, not with a not-found exception.
            Assert.Throws<InvalidCastException>(() => provider.LoadPrint("ReportPlugin"));
        }

        [Fact]
        public void DisplaysTheTypesOfAnAssembly()
        {
            // Console output goes to a StringWriter and is restored in finally, so a failing call
            // cannot leave later tests writing into this buffer.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new PluginProvider(AssemblyFile).DisplayPluginInfo(AssemblyFile);
                // The library itself holds interfaces, which have no base type.
                new PluginProvider(AssemblyFile).DisplayPluginInfo(typeof(IPlugin).Assembly.Location);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("FullName: Tallalix.Foundation.Tests.LabelPrintPlugin", output.ToString());
            // A derived plug-in reports its base type by full name.
            Assert.Contains("BaseType: Tallalix.Foundation.Tests.ReportPlugin", output.ToString());
            Assert.Contains("FullName: Tallalix.Foundation.PluginBase.IPlugin", output.ToString());
        }

        [Fact]
        public void MissingFileAndMissingTypeThrowComponentExceptions()
        {
            ComponentNotFoundException missingFile = Assert.Throws<ComponentNotFoundException>(() => PluginProvider.LoadPlugin("missing.dll", "ReportPlugin"));
            Assert.Equal("missing.dll", missingFile.ComponentName);
            // Each message starts with a fixed prefix naming the exception type. It is followed
            // either by generated text containing the file name or by the caller's own text.
            Assert.Equal("An exception from type [ComponentNotFoundException] was thrown. The Component [missing.dll] could not be found.", missingFile.Message);
            Exception inner = new InvalidOperationException("cause");
            // The three-argument constructor keeps the inner exception and puts the given text
            // after the prefix.
            Exception caught = new ComponentNotFoundException("x.dll", "not there", inner);
            Assert.Equal("An exception from type [ComponentNotFoundException] was thrown. not there", caught.Message);
            Assert.Same(inner, caught.InnerException);

            ComponentTypeNotFoundException missingType = Assert.Throws<ComponentTypeNotFoundException>(() => new PluginProvider(AssemblyFile).Load("NoSuchPlugin"));
            // The missing-type message names both the type and the full assembly path that was
            // searched.
            Assert.Equal("An exception from type [ComponentTypeNotFoundException] was thrown. The Type [NoSuchPlugin] could not be found in the Component [" + AssemblyFile + "].", missingType.Message);
            // A null assembly path is refused already in the constructor.
            Assert.Throws<ArgumentNullException>(() => new PluginProvider(null));
        }
    }
}
