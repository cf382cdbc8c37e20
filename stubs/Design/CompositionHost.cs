// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Resources;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.Composition
{
    /// <summary>The host's composition of its plug-ins' parts.</summary>
    public interface ICompositionHost
    {
        /// <summary>Gets the exported values of a contract.</summary>
        IEnumerable<T> GetExportedValues<T>();
    }

    /// <summary>Composes the parts (MEF exports) of plug-in assemblies, as the host does when it loads them.</summary>
    public sealed class CompositionHost : ICompositionHost
    {
        private readonly CompositionContainer _container;

        /// <summary>Composes the parts of <paramref name="assemblies"/>.</summary>
        public CompositionHost(params Assembly[] assemblies)
        {
            _container = new CompositionContainer(new AggregateCatalog(assemblies.Select(a => new AssemblyCatalog(a))));
        }

        /// <inheritdoc />
        public IEnumerable<T> GetExportedValues<T>() => _container.GetExportedValues<T>();

        /// <summary>Gets the view model providers exported for <paramref name="controlType"/>.</summary>
        public IEnumerable<ViewModelProvider> GetViewModelProviders(Type controlType)
        {
            return _container.GetExports<ViewModelProvider, IDictionary<string, object>>()
                .Where(e => e.Metadata.TryGetValue(nameof(ExportProvideViewModelsAttribute.ControlType), out var t) && (Type)t == controlType)
                .Select(e => e.Value);
        }

        /// <summary>Gets the localized strings exported for the assembly named <paramref name="assemblyName"/>.</summary>
        public ResourceManager GetResources(string assemblyName)
        {
            return _container.GetExports<IAssemblyResources, IDictionary<string, object>>()
                .Where(e => e.Metadata.TryGetValue("AssemblyName", out var name) && (string)name == assemblyName)
                .Select(e => e.Value.GetResources())
                .FirstOrDefault();
        }

        /// <summary>Creates the reader and writer of VI files for the exported namespace schemas.</summary>
        public XmlSourceFile CreateSourceFile() => new XmlSourceFile(GetExportedValues<NamespaceSchema>());
    }
}
