// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace NationalInstruments.Core
{
    /// <summary>A resource embedded in the assembly of a type, named by its path without extension.</summary>
    public sealed class ResourceUri
    {
        /// <summary>Creates the uri of the resource at <paramref name="path"/> in the assembly of <paramref name="type"/>.</summary>
        public ResourceUri(Type type, string path)
        {
            Assembly = type.Assembly;
            Path = path;
        }

        /// <summary>Gets the assembly that holds the resource.</summary>
        public Assembly Assembly { get; }

        /// <summary>Gets the resource's path.</summary>
        public string Path { get; }

        /// <summary>Opens the embedded resource; throws <see cref="FileNotFoundException"/> when the assembly holds none at the path.</summary>
        public Stream Open()
        {
            string name = Assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.StartsWith(Path + ".", StringComparison.OrdinalIgnoreCase));
            return name == null
                ? throw new FileNotFoundException($"{Assembly.GetName().Name} holds no resource {Path}.")
                : Assembly.GetManifestResourceStream(name);
        }

        /// <inheritdoc />
        public override string ToString() => $"/{Assembly.GetName().Name};component/{Path}";
    }

    /// <summary>A plug-in's localized strings.</summary>
    public interface IAssemblyResources
    {
        /// <summary>Gets the resource manager of the strings.</summary>
        ResourceManager GetResources();
    }

    /// <summary>The parameter a command is executed or queried with.</summary>
    public interface ICommandParameter
    {
    }

    /// <summary>A parameter through which a query of a command sets the command's checked state.</summary>
    public interface ICheckableCommandParameter : ICommandParameter
    {
        /// <summary>Gets or sets the checked state: true, false, or null for a mixed selection.</summary>
        bool? IsChecked { get; set; }
    }

    /// <summary>The host's checkable command parameter.</summary>
    public sealed class CheckableCommandParameter : ICheckableCommandParameter
    {
        /// <inheritdoc />
        public bool? IsChecked { get; set; }
    }

    /// <summary>Command helpers.</summary>
    public static class CommandHelpers
    {
        /// <summary>Gets true when <paramref name="isChecked"/> holds for every item, false when for none, else null.</summary>
        public static bool? GetCheckedState<T>(IEnumerable<T> items, Func<T, bool> isChecked)
        {
            var states = items.Select(isChecked).Distinct().ToList();
            return states.Count == 1 ? states[0] : states.Count == 0 ? false : null;
        }
    }
}
