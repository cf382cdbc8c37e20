/*
 * Models a diagram node that initializes or opens a GPIB board, with eight terminals: one error
 * output and seven inputs. Create is the XML factory: it constructs the node, which builds and
 * places the terminals, then calls Initialize. GetDefaultValueForTerminal supplies true for four
 * of the Boolean inputs. EnsureView re-lays the node out on template or bounds hints, and
 * BuildDfirNode returns the compiled primitive.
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
    /// Initialize or open the specified GPIB board.
    /// </summary>
    public class GpibInitialization : Node, IDfirBuilderNodeProvider
    {
        /// <summary>
        /// Exposes the node's fixed terminal set as a property, serialized with the connected
        /// fixed-reference serializer.
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<GpibInitialization>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        /// <summary>
        /// This is the Xml name for this element used for serialization.
        /// </summary>
        public const string ElementName = "GpibInitialization";

        /// <summary>
        /// Unlike the fixed-size lists in sibling nodes, this is an OwnerComponentCollection
        /// created with this node as owner. Its eight entries are in constructor order, which
        /// SetIconViewGeometry and GetDefaultValueForTerminal both depend on.
        /// </summary>
        private readonly OwnerComponentCollection _terminals;

        /// <summary>
        /// Initializes a new instance of GpibInitialization.
        /// </summary>
        protected GpibInitialization()
        {
            _terminals = new OwnerComponentCollection(this)
            {
                new NodeTerminal(Direction.Output, NationalInstruments.DataTypes.NITypes.Error, "error out"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Boolean, "require re-addressing"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Boolean, "disallow DMA"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Boolean, "assert REN with IFC"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Error, "error in"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Boolean, "IST bit sense"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.String, "address string"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Boolean, "system controller")
            };
            // Gives a new node its 40 by 40 icon layout before Initialize runs.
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
        static public GpibInitialization Create(IElementCreateInfo elementCreateInfo)
        {
            var element = new GpibInitialization();
            // Null create info is replaced by ElementCreateInfo.ForNew.
            element.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return element;
        }

        /// <inheritdoc />
        public override Object GetDefaultValueForTerminal(WireableTerminal terminal)
        {
            // Read against the constructor's order, indices 1, 3, 5 and 7 are require
            // re-addressing, assert REN with IFC, IST bit sense and system controller, and these
            // default to true. Index 2, disallow DMA, is also Boolean but falls through to the
            // base default along with every other terminal. Reordering the terminals would
            // silently move these defaults.
            switch (terminal.Index)
            {
                case 1: return true;
                case 3: return true;
                case 5: return true;
                case 7: return true;
                default: return base.GetDefaultValueForTerminal(terminal);
            }
        }

        /// <inheritdoc />
        public override void EnsureView(EnsureViewHints hints)
        {
            // The template hint is checked first. Only when it is absent does a bounds hint
            // trigger the lighter ArrangeListViewOutputs.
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
            // Every entry is a NodeTerminal and OfType preserves order, so indexes 0 to 7 follow
            // the constructor list.
            NodeTerminal[] terminals = _terminals.OfType<NodeTerminal>().ToArray();
            // Only the error output sits on the right edge. Slots 1 and 3 go on the top edge (x 25
            // and 15), slot 2 goes on the bottom edge (x 15), and slots 4 to 7 step up the left
            // edge at y 35, 25, 15 and 5.
            terminals[0].Hotspot = new SMPoint(40,35);
            terminals[1].Hotspot = new SMPoint(25,0);
            terminals[2].Hotspot = new SMPoint(15,40);
            terminals[3].Hotspot = new SMPoint(15,0);
            terminals[4].Hotspot = new SMPoint(0,35);
            terminals[5].Hotspot = new SMPoint(0,25);
            terminals[6].Hotspot = new SMPoint(0,15);
            terminals[7].Hotspot = new SMPoint(0,5);
        }

        /// <summary>
        /// Node DFIR build method
        /// </summary>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // The terminal info and helper are ignored; the primitive is created the same way for
            // every instance.
            return NationalInstruments.Gpib.Dfir.GpibInitializationPrimitive.Create(null);
        }
    }
}
