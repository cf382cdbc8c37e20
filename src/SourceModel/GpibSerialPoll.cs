/*
 * Models a diagram node that reads a GPIB device's status byte. It takes address string and error
 * in as inputs and gives serial poll byte, status and error out as outputs. Create, the XML
 * factory, constructs the node, whose constructor builds the terminals and positions them for the
 * icon view, and then calls Initialize. EnsureView re-applies layout on hints, and BuildDfirNode
 * supplies the compiled primitive.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Core;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Editing;
using NationalInstruments.ObjectModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Editing;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.VI.ObjectModel;
using NationalInstruments.VI.SourceModel;
using NationalInstruments.VI.UIModel;
using NationalInstruments.Shell;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.Compiler;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Read the status byte.
    /// </summary>
    public class GpibSerialPoll : Node, IDfirBuilderNodeProvider
    {
        /// <summary>
        /// Makes the fixed terminal set available as a node property, using the connected
        /// fixed-reference serializer for persistence.
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<GpibSerialPoll>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        /// <summary>
        /// This is the Xml name for this element used for serialization.
        /// </summary>
        public const string ElementName = "GpibSerialPoll";

        /// <summary>
        /// Five terminals, listed inputs first and then outputs. This order differs from the clear
        /// and trigger nodes, so hotspot indexes here are not interchangeable with theirs.
        /// </summary>
        private readonly FiveItemReadOnlyList<Element> _terminals;

        /// <summary>
        /// Initializes a new instance of GpibSerialPoll.
        /// </summary>
        protected GpibSerialPoll()
        {
            _terminals = new FiveItemReadOnlyList<Element>(
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.String, "address string"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Error, "error in"),
                new NodeTerminal(Direction.Output, NationalInstruments.DataTypes.NITypes.Int16, "serial poll byte"),
                new NodeTerminal(Direction.Output, NationalInstruments.DataTypes.NITypes.BooleanArray1D, "status"),
                new NodeTerminal(Direction.Output, NationalInstruments.DataTypes.NITypes.Error, "error out")
            );
            // Sets size and hotspots during construction, before Initialize.
            SetIconViewGeometry();
        }

        /// <inheritdoc />
        // Components for subelements of this element to show in trees
        public override IEnumerable<Element> Components => _terminals;

        /// <inheritdoc />
        public override XName XmlElementName => XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName);

        /// <summary>
        /// This is the element create factory method.
        /// </summary>
        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        static public GpibSerialPoll Create(IElementCreateInfo elementCreateInfo)
        {
            var element = new GpibSerialPoll();
            // If elementCreateInfo is null, ElementCreateInfo.ForNew is used instead.
            element.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return element;
        }

        /// <inheritdoc />
        public override void EnsureView(EnsureViewHints hints)
        {
            // Template hints select between full icon and list layouts. Bounds hints alone only
            // rearrange outputs.
            if (hints.HasTemplateHint())
            {
                if(Template == ViewElementTemplate.Icon)
                {
                    SetIconViewGeometry();
                }
                else
                {
                    ArrangeListView();
                }
            }
            else if(hints.HasBoundsHint())
            {
                ArrangeListViewOutputs();
            }
        }

        /// <summary>
        /// Update the Terminals positions, and the Node Bounds for Icon View
        /// </summary>
        private void SetIconViewGeometry()
        {
            Bounds = new SMRect(Left, Top, 40, 40);
            // The array has five NodeTerminals in constructor order, so slot 0 is address string
            // and slot 4 is error out.
            NodeTerminal[] terminals = _terminals.OfType<NodeTerminal>().ToArray();
            // Inputs sit on the left edge at y 5 and 35, and outputs on the right at y 5, 15 and
            // 35. Both error terminals land on the lower row, and y 25 on the right stays empty.
            terminals[0].Hotspot = new SMPoint(0,5);
            terminals[1].Hotspot = new SMPoint(0,35);
            terminals[2].Hotspot = new SMPoint(40,5);
            terminals[3].Hotspot = new SMPoint(40,15);
            terminals[4].Hotspot = new SMPoint(40,35);
        }

        /// <summary>
        /// Node DFIR build method
        /// </summary>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // The arguments play no part; each GpibSerialPoll maps to an identical primitive.
            return NationalInstruments.Gpib.Dfir.GpibSerialPollPrimitive.Create(null);
        }
    }
}
