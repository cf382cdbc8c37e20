/*
 * Defines a diagram node for reading a string from a GPIB device, with eight fixed terminals and
 * one saved option, AsyncIo. Create runs the protected constructor, which builds the terminals and
 * the 40 by 40 icon layout, and then calls Initialize. EnsureView redoes the layout when the
 * view's template or bounds change. At compile time BuildDfirNode makes a read primitive and
 * copies AsyncIo onto it.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Core;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.Compiler;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Reads data from the GPIB device.
    /// </summary>
    public class GpibRead : Node, IDfirBuilderNodeProvider
    {
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<GpibRead>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        /// <summary>
        /// This is the Xml name for this element used for serialization.
        /// </summary>
        public const string ElementName = "GpibRead";

        /// <summary>
        /// Built once in the constructor. SetIconViewGeometry reads it by position, so inserting or
        /// moving a terminal shifts every hotspot after it.
        /// </summary>
        private readonly OwnerComponentCollection _terminals;

        /// <summary>
        /// The AsyncIo property, saved with the node.
        /// </summary>
        public static readonly PropertySymbol AsyncIoPropertySymbol = ExposeValueProperty<GpibRead, bool>(nameof(AsyncIo), e => e.AsyncIo, (e, value) => e.AsyncIo = value);

        /// <summary>
        /// Starts true, so a new node uses asynchronous I/O until the property is changed.
        /// </summary>
        private bool _asyncIo = true;

        /// <summary>
        /// Use async I/O (true for a new node).
        /// </summary>
        public bool AsyncIo
        {
            get { return _asyncIo; }
            set
            {
                // Assigning the current value raises no notification; a real change reports the
                // old and new values, such as true and then false.
                if (_asyncIo != value)
                {
                    bool oldValue = _asyncIo;
                    _asyncIo = value;
                    NotifyPropertyChanged(nameof(AsyncIo), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of GpibRead.
        /// </summary>
        protected GpibRead()
        {
            // Inputs come first, then the outputs data, status and error out. An unwired input
            // takes its type's default value, such as 0 for mode.
            _terminals = new OwnerComponentCollection(this)
            {
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.String, "address string"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Int32, "byte count"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Int16, "mode (0)"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Error, "error in"),
                new NodeTerminal(Direction.Input, NationalInstruments.DataTypes.NITypes.Int32, "timeout ms (488.2 global)"),
                new NodeTerminal(Direction.Output, NationalInstruments.DataTypes.NITypes.String, "data"),
                new NodeTerminal(Direction.Output, NationalInstruments.DataTypes.NITypes.BooleanArray1D, "status"),
                new NodeTerminal(Direction.Output, NationalInstruments.DataTypes.NITypes.Error, "error out")
            };
            // Must come after the terminal list is built, because it indexes that list.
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
        static public GpibRead Create(IElementCreateInfo elementCreateInfo)
        {
            var element = new GpibRead();
            // A null create info falls back to the settings for a new element.
            element.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return element;
        }

        /// <inheritdoc />
        public override void EnsureView(EnsureViewHints hints)
        {
            // A template hint wins over a bounds hint. The icon template restores the fixed
            // layout, any other template gets the list layout, and a change to bounds alone
            // re-arranges just the outputs.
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
            // Keeps the node's position and fixes its size at 40 by 40, the range that the hotspot
            // coordinates below use.
            Bounds = new SMRect(Left, Top, 40, 40);
            NodeTerminal[] terminals = _terminals.OfType<NodeTerminal>().ToArray();
            // Address, byte count and mode sit at x 0, y 5, 15 and 25; error in and timeout at y
            // 40, x 15 and 25; data, status and error out at x 40, y 5, 15 and 35.
            terminals[0].Hotspot = new SMPoint(0,5);
            terminals[1].Hotspot = new SMPoint(0,15);
            terminals[2].Hotspot = new SMPoint(0,25);
            terminals[3].Hotspot = new SMPoint(15,40);
            terminals[4].Hotspot = new SMPoint(25,40);
            terminals[5].Hotspot = new SMPoint(40,5);
            terminals[6].Hotspot = new SMPoint(40,15);
            terminals[7].Hotspot = new SMPoint(40,35);
        }

        /// <summary>
        /// Node DFIR build method
        /// </summary>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            var primitive = NationalInstruments.Gpib.Dfir.GpibReadPrimitive.Create(null);
            primitive.AsyncIo = AsyncIo;
            return primitive;
        }
    }
}
