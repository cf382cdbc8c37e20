// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;

namespace NationalInstruments.SourceModel
{
    /// <summary>How an element is shown.</summary>
    public enum ViewElementTemplate
    {
        /// <summary>No view.</summary>
        None,

        /// <summary>The node's icon.</summary>
        Icon,

        /// <summary>The node as a list of its terminals.</summary>
        List,
    }

    /// <summary>What changed that an element's view may have to follow.</summary>
    [Flags]
    public enum EnsureViewHints
    {
        /// <summary>Nothing.</summary>
        None = 0,

        /// <summary>The template changed.</summary>
        Template = 1,

        /// <summary>The bounds changed.</summary>
        Bounds = 2,
    }

    /// <summary>Queries on <see cref="EnsureViewHints"/>.</summary>
    public static class EnsureViewHintsExtensions
    {
        /// <summary>Gets whether the template changed.</summary>
        public static bool HasTemplateHint(this EnsureViewHints hints) => (hints & EnsureViewHints.Template) != 0;

        /// <summary>Gets whether the bounds changed.</summary>
        public static bool HasBoundsHint(this EnsureViewHints hints) => (hints & EnsureViewHints.Bounds) != 0;
    }

    /// <summary>How an element is being created.</summary>
    public interface IElementCreateInfo
    {
    }

    /// <summary>The ways an element is created.</summary>
    public sealed class ElementCreateInfo : IElementCreateInfo
    {
        private ElementCreateInfo()
        {
        }

        /// <summary>Gets the information for a new element.</summary>
        public static ElementCreateInfo ForNew { get; } = new ElementCreateInfo();

        /// <summary>Gets the information for an element parsed from a file.</summary>
        public static ElementCreateInfo ForParsing { get; } = new ElementCreateInfo();
    }
}
