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
    /// Source Model representation of the Make Addr Primitive node.
    /// </summary>
    public class MakeAddr : Node, IDfirBuilderNodeProvider
    {
        /// <summary>The element name for this node.</summary>
        public const string ElementName = "MakeAddr";

        // The set of all terminals (either required or optional) of this node.
        readonly FiveItemReadOnlyList<Element> _terminals;

        /// <summary>
        /// Initializes a new instance of the MakeAddr class.
        /// </summary>
        protected MakeAddr()
            : base()
        {
            // Outputs first, then inputs. Index 0 is error out and index 4 is primary address, and
            // SetIconViewGeometry relies on these positions.
            _terminals = new FiveItemReadOnlyList<Element>(
                new NodeTerminal(Direction.Output, NITypes.Error, "error out"),
                new NodeTerminal(Direction.Output, NITypes.Int16, "packed address"),
                new NodeTerminal(Direction.Input, NITypes.Error, "error in"),
                new NodeTerminal(Direction.Input, NITypes.Int16, "secondary address"),
                new NodeTerminal(Direction.Input, NITypes.Int16, "primary address")
            );

            // Applies the icon layout at construction, so a new node has bounds and hotspots
            // before any view hint.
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

        /// <summary>
        /// Factory method to create a MakeAddr node.
        /// </summary>
        /// <param name="elementCreateInfo">The parameters the element is constructed with.</param>
        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static MakeAddr Create(IElementCreateInfo elementCreateInfo)
        {
            var node = new MakeAddr();
            // A null create info is treated as creating a new element.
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
            // A template hint is checked before a bounds hint and overrides it. Icon view resets
            // to the fixed layout, and other templates use the list layout.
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
                // A bounds hint alone only rearranges the list view outputs.
                ArrangeListViewOutputs();
            }
        }

        /// <summary>
        /// Places the five terminals on a 40 by 40 icon. Outputs go on the right edge (x 40) and
        /// inputs on the left edge (x 0).
        /// </summary>
        void SetIconViewGeometry()
        {
            Bounds = new SMRect(Left, Top, 40, 40);
            // Indices follow constructor order. If a terminal is added or the order changes, these
            // lines must change with it.
            var terminals = _terminals.OfType<NodeTerminal>().ToArray();
            terminals[0].Hotspot = new SMPoint(40, 35);
            terminals[1].Hotspot = new SMPoint(40, 5);
            // On the left side, primary address is at the top (y 5), secondary address below it (y
            // 15), and error in at the bottom row (y 35).
            terminals[2].Hotspot = new SMPoint(0, 35);
            terminals[3].Hotspot = new SMPoint(0, 15);
            terminals[4].Hotspot = new SMPoint(0, 5);
        }

        /// <inheritdoc/>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            return Dfir.MakeAddrPrimitive.Create(null);
        }

        /// <summary>
        ///  An AutoCreated PropertySymbol for the node terminals on this node.  This is necessary because this is a required
        ///  property.
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<MakeAddr>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);
    }
}
