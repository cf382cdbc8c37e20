/*
 * Defines a block-diagram node with eight fixed terminals. The five inputs are bus, address, mode,
 * error in and data string, and the three outputs are status, byte count and error out. The node
 * is stored as an XML element in the GPIB namespace and compiles to a SendPrimitive. Create runs
 * the protected constructor, which fills an owner-bound component collection and lays it out as a
 * 40 by 40 icon, then calls Initialize. EnsureView switches between that icon layout and the base
 * list layout. Because the icon layout indexes terminals by position, the constructor order and
 * the hotspot indices must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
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
    /// Represents a GPIB Send icon
    /// </summary>
    /// <nodecategory>Hardware Input and Output</nodecategory> 
    /// <nodetype>ResourcedNode</nodetype>
    /// <nodetypelibrary>gpib.llb</nodetypelibrary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501: AvoidExcessiveInheritance", Scope = "type", Target = "NationalInstruments.Gpib.SourceModel.Send", Justification = "Not excessive")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506: AvoidExcessiveClassCoupling", Scope = "type", Target = "NationalInstruments.Gpib.SourceModel.Send", Justification = "Not excessive")]
    public class Send : NationalInstruments.SourceModel.Node, IDfirBuilderNodeProvider
    {
        /// <summary>
        /// The XML element name used in the class
        /// </summary>
        public const string ElementName = "Send";

        /// <summary>
        /// The node terminals property symbol
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<Send>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        /// <summary>
        /// Eight terminals are held in an OwnerComponentCollection owned by this node rather than
        /// in a fixed-size read-only list.
        /// </summary>
        private readonly OwnerComponentCollection _terminals;

        /// <summary>
        /// Initializes a new instance of the Send class.
        /// </summary>
        protected Send()
        {
            // Inputs come first (indices 0 to 4) and outputs last (5 to 7). Index 3 is error in
            // and index 4 is data string, and SetIconViewGeometry depends on exactly this order.
            _terminals = new OwnerComponentCollection(this)
            {
                new NodeTerminal(Direction.Input, NITypes.Int32, "bus"),
                new NodeTerminal(Direction.Input, NITypes.Int16, "address"),
                new NodeTerminal(Direction.Input, NITypes.Int16, "mode"),
                new NodeTerminal(Direction.Input, NITypes.Error, "error in"),
                new NodeTerminal(Direction.Input, NITypes.String, "data string"),
                new NodeTerminal(Direction.Output, NITypes.BooleanArray1D, "status"),
                new NodeTerminal(Direction.Output, NITypes.Int32, "byte count"),
                new NodeTerminal(Direction.Output, NITypes.Error, "error out"),
            };

            // Must follow the collection's creation, since the layout reads from it.
            SetIconViewGeometry(); 
        }

        /// <inheritdoc />
        public override IEnumerable<Element> Components
        {
            // The owner-bound collection is exposed as the node's components.
            get { return _terminals; }
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Scope = "member", Target = "NationalInstruments.Gpib.SourceModel.Send.#get_XmlElementName()", Justification = "Abstract parent raises InvalidOperationException")]
        public override XName XmlElementName
        {
            // Uses the name and namespace declared on Create's factory attribute, so saving and
            // parsing refer to the same element.
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        /// <summary>
        /// Creates an instance of <see cref="Send"/> with the specified <paramref name="elementCreateInfo"/>.
        /// </summary>
        /// <param name="elementCreateInfo">Element information.</param>
        /// <returns>A <see cref="Send"/> with the specified <paramref name="elementCreateInfo"/>.</returns>
        [XmlParserFactoryMethod(Send.ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static Send Create(IElementCreateInfo elementCreateInfo)
        {
            var send = new Send();
            // Null create info is turned into ElementCreateInfo.ForNew before initialization.
            elementCreateInfo = elementCreateInfo ?? ElementCreateInfo.ForNew;
            send.Initialize(elementCreateInfo);
            return send;
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "EnsureView methods are exempt from this rule")]
        public override void EnsureView(EnsureViewHints hints)
        {
            // With a template hint present the bounds hint is ignored, and with neither hint the
            // layout is not touched.
            if (hints.HasTemplateHint())
            {
                if (this.Template == ViewElementTemplate.Icon)
                {
                    SetIconViewGeometry();
                }
                else
                {
                   // Any non-icon template uses the base list layout.
                   ArrangeListView();
                }
            }
            else if (hints.HasBoundsHint())
            {
                // A bounds-only hint rearranges just the outputs.
                ArrangeListViewOutputs();
            }
        }

        /// <summary>
        /// Sets the geometry of the node when the view style is icon.
        /// </summary>
        private void SetIconViewGeometry()
        {
            // The box is 40 by 40 at the existing Left and Top; x = 0 is the left edge and x = 40
            // the right edge.
            Bounds = new SMRect(Left, Top, 40, 40);
            var nodeTerminals = _terminals.OfType<NodeTerminal>().ToArray();
            // The four non-error inputs fill the left edge in 10-unit rows: bus (0, 5), address
            // (0, 15), mode (0, 25) and data string (0, 35).
            nodeTerminals[0].Hotspot = new SMPoint(0, 5);               // bus input
            nodeTerminals[1].Hotspot = new SMPoint(0, 15);              // address input
            nodeTerminals[2].Hotspot = new SMPoint(0, 25);               // mode input
            // With every left row taken, error in goes on the bottom edge at (15, 40), the same
            // spot the receive node uses.
            nodeTerminals[3].Hotspot = new SMPoint(15, 40);              // error input
            nodeTerminals[4].Hotspot = new SMPoint(0, 35);              // data string input
            // Outputs run down the right edge: status (40, 5), byte count (40, 15) and error out
            // (40, 35), with y = 25 unused.
            nodeTerminals[5].Hotspot = new SMPoint(40, 5);               // status out
            nodeTerminals[6].Hotspot = new SMPoint(40, 15);              // byte count out
            nodeTerminals[7].Hotspot = new SMPoint(40, 35);              // error out

        }

        /// <inheritdoc/>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Compilation is delegated to SendPrimitive's factory.
            return SendPrimitive.Create(null);
        }
    }
}
