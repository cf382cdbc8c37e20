using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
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
    /// Represents a single TestSRQ in the SourceModel.
    /// </summary>
    public class TestSRQ : Node, IDfirBuilderNodeProvider
    {
        /// <summary>
        /// The element name for this node
        /// </summary>
        public const string ElementName = "TestSRQ";

        /// <summary>
        /// Exposes the fixed node terminals as dynamic properties.
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = Node.ExposeFixedNodeTerminalsProperty<TestSRQ>(nodeTerminalsConnectedSerializer: PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        /// <summary>
        /// The list is fixed at five entries. Adding a terminal needs a larger list type and a new
        /// hotspot.
        /// </summary>
        private readonly FiveItemReadOnlyList<Element> _terminals;

        protected TestSRQ()
        {
            // Inputs come first, so index 2 is SRQ and index 4 is error out. SetIconViewGeometry
            // relies on this order.
            _terminals = new FiveItemReadOnlyList<Element>(
                // Inputs
                new NodeTerminal(Direction.Input, NITypes.Int32, "bus"),
                new NodeTerminal(Direction.Input, NITypes.Error, "error in"),
                // Outputs
                new NodeTerminal(Direction.Output, NITypes.Boolean, "SRQ"),
                new NodeTerminal(Direction.Output, NITypes.BooleanArray1D, "status"),
                new NodeTerminal(Direction.Output, NITypes.Error, "error out")
                );
            // Must follow the assignment above, since it indexes into _terminals.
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
        public static TestSRQ Create(IElementCreateInfo elementCreateInfo)
        {
            TestSRQ node = new TestSRQ();
            // A null create info becomes ElementCreateInfo.ForNew.
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        /// <summary>
        /// Ensures the correct view exists for this element based on the given hints.
        /// </summary>
        public override void EnsureView(EnsureViewHints hints)
        {
            // The template hint is checked before the bounds hint. A bounds hint alone only
            // rearranges the outputs.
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
            // The size resets to 40 by 40. The outputs use y 5, 15 and 35 on the right edge,
            // leaving y 25 free. The inputs use y 5 and 35 on the left edge.
            Bounds = new SMRect(Left, Top, 40, 40); // icon size
            NodeTerminal[] terminals = _terminals.OfType<NodeTerminal>().ToArray();
            terminals[0].Hotspot = new SMPoint(0, 5); // bus
            terminals[1].Hotspot = new SMPoint(0, 35); // error in
            terminals[2].Hotspot = new SMPoint(40, 5); // SRQ
            terminals[3].Hotspot = new SMPoint(40, 15); // status
            terminals[4].Hotspot = new SMPoint(40, 35); // error out
        }

        /// <summary>
        /// Build the DataFlow Intermediate Representation (DFIR) for this node.
        /// </summary>
        /// <param name="helper">The helper object to assist in building the DFIR</param>
        /// <returns>The DFIR node for this node</returns>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            return TestSRQPrimitive.Create(null);
        }
    }
}
