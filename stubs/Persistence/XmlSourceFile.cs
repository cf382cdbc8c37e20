// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.VI.SourceModel;

namespace NationalInstruments.SourceModel.Persistence
{
    /// <summary>
    /// Reads and writes VI files: plain XML in which each element of the block diagram is created by the
    /// [XmlParserFactoryMethod] registered for its name and namespace, and each namespace is stamped with its schema's version.
    /// <code>
    /// &lt;VirtualInstrument&gt;
    ///   &lt;Namespace Name="http://www.ni.com/Gpib" Version="19.5.0f0" /&gt;
    ///   &lt;BlockDiagram&gt;
    ///     &lt;GpibRead xmlns="http://www.ni.com/Gpib" Left="0" Top="0" Template="Icon" AsyncIo="True" /&gt;
    ///   &lt;/BlockDiagram&gt;
    /// &lt;/VirtualInstrument&gt;
    /// </code>
    /// </summary>
    public sealed class XmlSourceFile
    {
        private readonly Dictionary<string, NamespaceSchema> _schemas = new Dictionary<string, NamespaceSchema>();
        private readonly Dictionary<XName, MethodInfo> _factories = new Dictionary<XName, MethodInfo>();

        /// <summary>Creates the reader and writer for the namespaces of <paramref name="schemas"/>, with the factory methods of their assemblies.</summary>
        public XmlSourceFile(IEnumerable<NamespaceSchema> schemas)
        {
            foreach (var schema in schemas)
            {
                _schemas[schema.NamespaceName] = schema;
                var methods = schema.Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly));
                foreach (var method in methods)
                {
                    var attribute = method.GetCustomAttribute<XmlParserFactoryMethodAttribute>();
                    if (attribute != null)
                    {
                        _factories[XName.Get(attribute.ElementName, attribute.NamespaceName)] = method;
                    }
                }
            }
        }

        /// <summary>Creates a new element with the factory registered for <paramref name="name"/>.</summary>
        private Element CreateElement(XName name, IElementCreateInfo createInfo)
        {
            if (!_factories.TryGetValue(name, out var factory))
            {
                throw new InvalidDataException($"No factory creates the element {name.LocalName} of namespace {name.NamespaceName}.");
            }
            return (Element)factory.Invoke(null, new object[] { createInfo });
        }

        /// <summary>Opens the VI file at <paramref name="path"/>.</summary>
        public VirtualInstrument Load(string path)
        {
            var root = XDocument.Load(path).Root;
            foreach (var stamp in root.Elements("Namespace"))
            {
                string name = (string)stamp.Attribute("Name");
                if (_schemas.TryGetValue(name, out var schema))
                {
                    var version = ((string)stamp.Attribute("Version")).Parse();
                    if (version.CompareTo(schema.OldestCompatibleVersion) < 0 || version.CompareTo(schema.Version) > 0)
                    {
                        throw new InvalidDataException(
                            $"The file uses version {version} of namespace {name}; this plug-in reads versions {schema.OldestCompatibleVersion} to {schema.Version}.");
                    }
                }
            }

            var vi = new VirtualInstrument();
            foreach (var xml in root.Element("BlockDiagram")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                var element = CreateElement(xml.Name, ElementCreateInfo.ForParsing);
                foreach (var property in PropertySymbol.GetValueProperties(element.GetType()))
                {
                    var attribute = xml.Attribute(property.Name);
                    if (attribute != null)
                    {
                        property.Setter(element, Convert.ChangeType(attribute.Value, property.ValueType, CultureInfo.InvariantCulture));
                    }
                }
                element.Left = (double?)xml.Attribute("Left") ?? 0;
                element.Top = (double?)xml.Attribute("Top") ?? 0;
                element.Template = Enum.Parse<ViewElementTemplate>((string)xml.Attribute("Template") ?? nameof(ViewElementTemplate.Icon));
                vi.Nodes.Add(element);
            }
            return vi;
        }

        /// <summary>Saves <paramref name="vi"/> to <paramref name="path"/>.</summary>
        public void Save(VirtualInstrument vi, string path)
        {
            var diagram = new XElement("BlockDiagram");
            foreach (var element in vi.Nodes)
            {
                var xml = new XElement(
                    element.XmlElementName,
                    new XAttribute("Left", element.Left),
                    new XAttribute("Top", element.Top),
                    new XAttribute("Template", element.Template == ViewElementTemplate.Icon ? nameof(ViewElementTemplate.Icon) : element.Template.ToString()));
                foreach (var property in PropertySymbol.GetValueProperties(element.GetType()))
                {
                    xml.SetAttributeValue(property.Name, Convert.ToString(property.Getter(element), CultureInfo.InvariantCulture));
                }
                diagram.Add(xml);
            }

            var stamps = vi.Nodes.Select(e => e.XmlElementName.NamespaceName).Distinct()
                .Where(_schemas.ContainsKey)
                .Select(n => new XElement("Namespace", new XAttribute("Name", n), new XAttribute("Version", _schemas[n].Version)));
            new XDocument(new XElement("VirtualInstrument", stamps, diagram)).Save(path);
        }
    }
}
