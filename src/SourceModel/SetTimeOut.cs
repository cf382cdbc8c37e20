using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using Node = NationalInstruments.SourceModel.Node;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Source Model representation of the Set Time Out Primitive node.
    /// </summary>
    public class SetTimeOut : Node, IDfirBuilderNodeProvider
    {
        /// <summary>The element name for this node.</summary>
        public const string ElementName = "SetTimeOut";

        // The set of all terminals (either required or optional) of this node.
        readonly TwoItemReadOnlyList<Element> _terminals;

        /// <summary>
        /// Initializes a new instance of the SetTimeOut class.
        /// </summary>
        protected SetTimeOut()
            : base()
        {
            // Index 0 is the previous timeout output and index 1 is the new timeout input.
            // GetDefaultValueForTerminal and SetIconViewGeometry both rely on these positions.
            _terminals = new TwoItemReadOnlyList<Element>(
                new NodeTerminal(Direction.Output, NITypes.Int32, "previous timeout"),
                new NodeTerminal(Direction.Input, NITypes.Int32, "new timeout"));

            // Must run after _terminals is set, because it indexes into it.
            SetIconViewGeometry();
        }

        /// <summary>Gets all child Elements for this node.</summary>
        public override IEnumerable<Element> Components
        {
            get { return _terminals; }
        }

        /// <summary>Gets the XML name of this node when serializing: ElementName in the Gpib namespace.</summary>
        public override XName XmlElementName
        {
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        /// <inheritdoc/>
        public override object GetDefaultValueForTerminal(WireableTerminal terminal)
        {
            // Selects by terminal position, not name. Swapping the two terminals above would move
            // this default onto the output.
            switch (terminal.Index)
            {
                case 1:
                    // An unwired new timeout input defaults to 10000. Every other terminal falls
                    // through to the base default.
                    return 10000;
            }
            return base.GetDefaultValueForTerminal(terminal);
        }

        /// <summary>
        /// Factory method to create a SetTimeOut node.
        /// </summary>
        /// <param name="elementCreateInfo">The parameters the element is constructed with.</param>
        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static SetTimeOut Create(IElementCreateInfo elementCreateInfo)
        {
            var node = new SetTimeOut();
            // A null create info is replaced with ElementCreateInfo.ForNew.
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        /// <summary>
        /// Ensures the view for this element.
        /// </summary>
        /// <param name="hints">The hints.  Generally if a hint is present the specific view aspect will ignore the existing information,
        /// and use the hint to calculate a new value.</param>
        public override void EnsureView(EnsureViewHints hints)
        {
            // A template hint takes precedence. A bounds hint alone only rearranges the outputs.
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

        void SetIconViewGeometry()
        {
            // With one terminal per side, each sits at mid-height (y 20) of the 40 by 40 icon, the
            // output on the right and the input on the left.
            Bounds = new SMRect(Left, Top, 40, 40);
            var terminals = _terminals.OfType<NodeTerminal>().ToArray();
            terminals[0].Hotspot = new SMPoint(40, 20);
            terminals[1].Hotspot = new SMPoint(0, 20);
        }

        /// <inheritdoc/>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            return Dfir.SetTimeOutPrimitive.Create(null);
        }

        /// <summary>
        ///  An AutoCreated PropertySymbol for the node terminals on this node.  This is necessary because this is a required
        ///  property.
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<SetTimeOut>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);
    }
}
