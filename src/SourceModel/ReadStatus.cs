/*
 * Defines a block-diagram node with six fixed terminals: inputs error in, address and bus, and
 * outputs error out, status and serial poll response. The node is stored as an XML element in the
 * GPIB namespace and compiles to a ReadStatusPrimitive. Create is the parser's entry point: it
 * runs the protected constructor, which builds the terminals and applies the 40 by 40 icon layout,
 * then calls Initialize. EnsureView re-lays the terminals from the hints, and the icon layout
 * addresses terminals by list position. The terminal order in the constructor and the indices in
 * SetIconViewGeometry must therefore be edited together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel.Composition;
using NationalInstruments.CommonModel;
using NationalInstruments.Core;
using NationalInstruments.Compiler;
using NationalInstruments.VI.FrontPanelModel;
using NationalInstruments.VI.SourceModel;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.Gpib.Dfir;
using NationalInstruments.SourceModel;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Represents a GPIB read status icon
    /// </summary>
    /// <nodecategory>Hardware Input and Output</nodecategory> 
    /// <nodetype>ResourcedNode</nodetype>
    /// <nodetypelibrary>gpib.llb</nodetypelibrary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501: AvoidExcessiveInheritance", Scope = "type", Target = "NationalInstruments.Gpib.SourceModel.ReadStatus", Justification = "Not excessive")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506: AvoidExcessiveClassCoupling", Scope = "type", Target = "NationalInstruments.Gpib.SourceModel.ReadStatus", Justification = "Not excessive")]
    public class ReadStatus : NationalInstruments.SourceModel.Node, IDfirBuilderNodeProvider
    {
        /// <summary>
        /// The XML element name used in the class
        /// </summary>
        public const string ElementName = "ReadStatus";

        /// <summary>
        /// The node terminals property symbol
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<ReadStatus>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        // Using a six-item collection
        private readonly SixItemReadOnlyList<Element> _terminals;

        /// <summary>
        /// Initializes a new instance of the ReadStatus class.
        /// </summary>
        protected ReadStatus()
        {
            // Six terminals, outputs first then inputs, so SetIconViewGeometry uses indices 0 to
            // 5. Index 2 is serial poll response and index 5 is bus. Adding a seventh terminal
            // would need a larger collection type, because this list has exactly six slots.
            _terminals = new SixItemReadOnlyList<Element>(
                new NodeTerminal(Direction.Output, NITypes.Error, "error out"),
                new NodeTerminal(Direction.Output, NITypes.BooleanArray1D, "status"),
                new NodeTerminal(Direction.Output, NITypes.Int16, "serial poll response"),
                new NodeTerminal(Direction.Input, NITypes.Error, "error in"),
                new NodeTerminal(Direction.Input, NITypes.Int16, "address"),
                new NodeTerminal(Direction.Input, NITypes.Int32, "bus"));

            // The layout reads _terminals, so it has to come after the assignment above.
            SetIconViewGeometry();
        }

        /// <inheritdoc />
        public override IEnumerable<Element> Components
        {
            // The six terminals are the node's child components.
            get { return _terminals; }
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Scope = "member", Target = "NationalInstruments.Gpib.SourceModel.ReadStatus.#get_XmlElementName()", Justification = "Abstract parent raises InvalidOperationException")]
        public override XName XmlElementName
        {
            // Uses the same element name and namespace as the factory attribute on Create, which
            // keeps writing and reading an element of this kind consistent.
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        /// <summary>
        /// Creates an instance of <see cref="ReadStatus"/> with the specified <paramref name="elementCreateInfo"/>.
        /// </summary>
        /// <param name="elementCreateInfo">Element information.</param>
        /// <returns>A <see cref="ReadStatus"/> with the specified <paramref name="elementCreateInfo"/>.</returns>
        [XmlParserFactoryMethod(ReadStatus.ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static ReadStatus Create(IElementCreateInfo elementCreateInfo)
        {
            var readStatus = new ReadStatus();
            // Substitutes ElementCreateInfo.ForNew when the caller passes null.
            elementCreateInfo = elementCreateInfo ?? ElementCreateInfo.ForNew;
            readStatus.Initialize(elementCreateInfo);
            return readStatus;
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "EnsureView methods are exempt from this rule")]
        public override void EnsureView(EnsureViewHints hints)
        {
            // If a template hint is present, the bounds hint is never checked; if neither hint is
            // present, nothing is rearranged.
            if (hints.HasTemplateHint())
            {
                if (this.Template == ViewElementTemplate.Icon)
                {
                    SetIconViewGeometry();
                }
                else
                {
                   // Any template besides Icon uses the base list layout.
                   ArrangeListView();
                }
            }
            else if (hints.HasBoundsHint())
            {
                // A bounds-only hint moves just the outputs in the list view.
                ArrangeListViewOutputs();
            }
        }

        /// <summary>
        /// Sets the geometry of the node when the view style is icon.
        /// </summary>
        private void SetIconViewGeometry()
        {
            // The 40 by 40 box keeps its Left and Top; hotspots at x = 0 sit on the left edge and
            // at x = 40 on the right edge.
            Bounds = new SMRect(Left, Top, 40, 40);
            var nodeTerminals = _terminals.OfType<NodeTerminal>().ToArray();
            // The three outputs use three rows on the right: serial poll response (40, 5), status
            // (40, 15) and error out (40, 35). The three inputs mirror them on the left: bus (0,
            // 5), address (0, 15) and error in (0, 35).
            nodeTerminals[0].Hotspot = new SMPoint(40, 35);             // error out
            nodeTerminals[1].Hotspot = new SMPoint(40, 15);             // status
            nodeTerminals[2].Hotspot = new SMPoint(40, 5);              // serial poll response out
            nodeTerminals[3].Hotspot = new SMPoint(0, 35);              // error input
            nodeTerminals[4].Hotspot = new SMPoint(0, 15);              // address input
            nodeTerminals[5].Hotspot = new SMPoint(0, 5);              // bus input
        }

        /// <inheritdoc/>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Compilation is handed to ReadStatusPrimitive's factory.
            return ReadStatusPrimitive.Create(null);
        }
    }
}
