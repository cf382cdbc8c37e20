/*
 * Exports the plugin assembly's localized string resources through MEF as an IAssemblyResources
 * part, tagged with the assembly name and an empty resource prefix.
 */
using NationalInstruments.Core;
using NationalInstruments.Gpib.Plugin;
using System.ComponentModel.Composition;
using System.Resources;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Provides a resource manager.
    /// </summary>
    [Export(typeof(IAssemblyResources))]
    [ExportMetadata("AssemblyName", "NationalInstruments.Gpib.Plugin")]
    [ExportMetadata("ProvidedResourcesPrefix", "")]
    public class GPIBResources : IAssemblyResources
    {
        /// <summary>
        /// Read once when the type initializes; every GetResources call returns this same manager.
        /// </summary>
        private static readonly ResourceManager ContextHelpResourceManager = LocalizedStrings.ResourceManager;

        /// <inheritdoc/>
        public ResourceManager GetResources()
        {
            return ContextHelpResourceManager;
        }
    }
}
