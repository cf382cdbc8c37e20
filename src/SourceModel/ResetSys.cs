using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Gpib.Dfir;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using Node = NationalInstruments.SourceModel.Node;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Represents a single ResetSys in the SourceModel.
    /// </summary>
    public class ResetSys : Node, IDfirBuilderNodeProvider
    {
        /// <summary>
        /// The element name for this node
        /// </summary>
        public const string ElementName = "ResetSys";

        /// <summary>
        /// Exposes the fixed node terminals as dynamic properties.
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = Node.ExposeFixedNodeTerminalsProperty<ResetSys>(nodeTerminalsConnectedSerializer: PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        /// <summary>
        /// Holds exactly five terminals. The outputs are listed before the inputs, and
        /// SetIconViewGeometry addresses them by that index.
        /// </summary>
        private readonly FiveItemReadOnlyList<Element> _terminals;

        /// <summary>
        /// Protected so instances come only from Create, whose XML factory attribute the parser
        /// uses.
        /// </summary>
        protected ResetSys()
        {
            // Reordering these shifts the hotspot assignments in SetIconViewGeometry, which match
            // by position.
            _terminals = new FiveItemReadOnlyList<Element>(
                // Outputs
                new NodeTerminal(Direction.Output, NITypes.Error, "error out"),
                new NodeTerminal(Direction.Output, NITypes.BooleanArray1D, "status"),
                // Inputs
                new NodeTerminal(Direction.Input, NITypes.Error, "error in"),
                new NodeTerminal(Direction.Input, NITypes.Int16Array1D, "address list"),
                new NodeTerminal(Direction.Input, NITypes.Int32, "bus")
                );
            // Gives a new node its icon layout before any EnsureView hint.
            SetIconViewGeometry();
        }

        /// <summary>
        /// Returns the elements contained within this node.
        /// </summary>
        public override IEnumerable<Element> Components { get { return _terminals; } }

        /// <summary>
        /// XmlElementName
        /// </summary>
        public override XName XmlElementName { get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); } }

        /// <summary>
        /// Create method used by the parser
        /// </summary>
        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static ResetSys Create(IElementCreateInfo elementCreateInfo)
        {
            ResetSys node = new ResetSys();
            // A null create info is treated as a brand new element.
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        /// <summary>
        /// Ensures the correct view exists for this element based on the given hints.
        /// </summary>
        public override void EnsureView(EnsureViewHints hints)
        {
            // A template hint wins over a bounds hint. A bounds-only hint rearranges just the list
            // view outputs and never changes icon hotspots.
            if (hints.HasTemplateHint())
            {
                if (Template == ViewElementTemplate.Icon)
                {
                    SetIconViewGeometry();
                }
                else
                {
                    ArrangeListView();
                }
            }
            else if (hints.HasBoundsHint())
            {
                ArrangeListViewOutputs();
            }
        }

        private void SetIconViewGeometry()
        {
            // Only the size is reset, and Left and Top keep the current position.
            Bounds = new SMRect(Left, Top, 40, 40); // icon size
            // Every component is a NodeTerminal, so the indices below match the constructor order.
            NodeTerminal[] terminals = _terminals.OfType<NodeTerminal>().ToArray();
            // Outputs sit on the right edge at x 40 and inputs on the left edge at x 0. Row 25 is
            // left empty on both sides.
            terminals[0].Hotspot = new SMPoint(40, 35); // error out
            terminals[1].Hotspot = new SMPoint(40, 5); // status
            terminals[2].Hotspot = new SMPoint(0, 35); // error in
            terminals[3].Hotspot = new SMPoint(0, 15); // address list
            terminals[4].Hotspot = new SMPoint(0, 5); // bus
        }

        /// <summary>
        /// Build the DataFlow Intermediate Representation (DFIR) for this node.
        /// </summary>
        /// <param name="helper">The helper object to assist in building the DFIR</param>
        /// <returns>The DFIR node for this node</returns>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            return ResetSysPrimitive.Create(null);
        }
    }
}
