/*
 * Builds the plug-in host that the source-model tests use, composed once from the assembly holding
 * GpibClear. It supplies source files for loading and saving, the diagram's view model provider,
 * the bundled sample VI, and a lookup for the one node of a given type.
 */
using System.IO;
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Design;
using NationalInstruments.Gpib.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.VI.Design;
using NationalInstruments.VI.SourceModel;

namespace Gpib.Plugin.Tests
{
    /// <summary>The plug-in as the host joins it: composed from its assembly.</summary>
    internal static class Host
    {
        public static readonly CompositionHost Composition = new CompositionHost(typeof(GpibClear).Assembly);

        /// <summary>
        /// Each access creates a new source file from the shared composition.
        /// </summary>
        public static XmlSourceFile SourceFile => Composition.CreateSourceFile();

        /// <summary>
        /// Throws unless exactly one provider is registered for the VI diagram control.
        /// </summary>
        public static ViewModelProvider ViewModels => Composition.GetViewModelProviders(typeof(VIDiagramControl)).Single();

        public static VirtualInstrument OpenSample() => SourceFile.Load(Path.Combine(System.AppContext.BaseDirectory, "sample.gvi"));

        /// <summary>
        /// Throws unless the VI holds exactly one node of type T.
        /// </summary>
        public static T Node<T>(this VirtualInstrument vi) where T : Element => vi.Nodes.OfType<T>().Single();
    }
}
