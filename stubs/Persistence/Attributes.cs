// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.SourceModel.Persistence
{
    /// <summary>Marks the static method that creates an element parsed from XML with this name and namespace.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class XmlParserFactoryMethodAttribute : Attribute
    {
        /// <summary>Creates the attribute.</summary>
        public XmlParserFactoryMethodAttribute(string elementName, string namespaceName)
        {
            ElementName = elementName;
            NamespaceName = namespaceName;
        }

        /// <summary>Gets the XML element name.</summary>
        public string ElementName { get; }

        /// <summary>Gets the XML namespace.</summary>
        public string NamespaceName { get; }
    }

    /// <summary>Exports a <see cref="NamespaceSchema"/> to the host.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ParsableNamespaceSchemaAttribute : ExportAttribute
    {
        /// <summary>Creates the attribute.</summary>
        public ParsableNamespaceSchemaAttribute(string namespaceName, string version)
            : base(typeof(NamespaceSchema))
        {
            NamespaceName = namespaceName;
            Version = version;
        }

        /// <summary>Gets the namespace.</summary>
        public string NamespaceName { get; }

        /// <summary>Gets the namespace's version.</summary>
        public string Version { get; }
    }

    /// <summary>The serializers of node properties.</summary>
    public static class PropertySerializers
    {
        /// <summary>Serializes the references to a node's fixed terminals that wires connect to.</summary>
        public static readonly object NodeTerminalsConnectedFixedReferenceSerializer = new object();
    }
}

namespace Foundation
{
    /// <summary>Keeps the marked members from being trimmed.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        /// <summary>Gets or sets whether all members are kept.</summary>
        public bool AllMembers { get; set; }
    }
}
