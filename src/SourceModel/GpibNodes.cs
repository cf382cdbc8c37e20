/*
 * Defines six diagram nodes for GPIB bus operations, each with a fixed, ordered set of typed input
 * and output terminals. Each class builds its terminals once in its constructor, lays them out on
 * a 40 by 40 icon, and exposes them through Components. A saved element becomes a node again
 * through the static Create method whose attribute carries the matching element name and GPIB
 * namespace; Create constructs the node and then calls Initialize. EnsureView switches between
 * icon and list layouts based on view hints. BuildDfirNode maps each node to its own Dfir
 * primitive without reading its arguments.
 */
using System.Xml.Linq;
using NationalInstruments.Compiler;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Node for the SendLLO element with four fixed terminals: error out and status outputs, then
    /// error in and bus inputs.
    /// </summary>
    public class SendLLO : Node,
        IDfirBuilderNodeProvider
    {
        /// <summary>
        /// Registers the fixed-terminals property through the generic type argument, so a node
        /// class copied from this one must change that argument to its own type.
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<SendLLO>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        public const string ElementName = "SendLLO";
        /// <summary>
        /// Holds the four terminals in constructor order. The hotspot indices in
        /// SetIconViewGeometry depend on this order, with outputs first and inputs after.
        /// </summary>
        private readonly NationalInstruments.Core.FourItemReadOnlyList<NationalInstruments.SourceModel.Element> _terminals;

        /// <summary>
        /// Protected, so nodes are made through Create. The terminals are filled before
        /// SetIconViewGeometry runs, because that method indexes into _terminals.
        /// </summary>
        protected SendLLO()
		{ 
			_terminals = new NationalInstruments.Core.FourItemReadOnlyList<NationalInstruments.SourceModel.Element>(
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Error, "error out"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.BooleanArray1D, "status"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Error, "error in"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int32, "bus"));
			// Gives every new node its icon geometry at once, before Create calls Initialize.
			SetIconViewGeometry();
		}
        
        public override IEnumerable<Element> Components
        {
            // Returns the same list each time; nothing here adds or removes terminals after
            // construction.
            get { return _terminals; }
        }

        public override XName XmlElementName
        {
            // Must agree with the name and namespace on the Create attribute, so that an element
            // written under this name is parsed back by that factory.
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static SendLLO Create(IElementCreateInfo elementCreateInfo)
        {
            var node = new SendLLO();
            // A null create info falls back to ElementCreateInfo.ForNew, so Create(null) yields a
            // node initialized as new.
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        public override void EnsureView(EnsureViewHints hints)
        {
            // A template hint takes precedence over a bounds hint. When both are present, only the
            // template branch runs; with neither hint, nothing is rearranged.
            if (hints.HasTemplateHint())
            {
                // The icon template restores the fixed 40 by 40 layout; any other template gets
                // the list layout.
                if (Template == ViewElementTemplate.Icon)
                    this.SetIconViewGeometry();
                else
                    this.ArrangeListView();
            }
            else if (hints.HasBoundsHint())
            {
                // A bounds-only change re-lays only the outputs of the list view.
                this.ArrangeListViewOutputs();
            }
        }

        /// <summary>
        /// Places each terminal's hotspot on an icon edge: outputs on the right at x 40 and inputs
        /// on the left at x 0.
        /// </summary>
        private void SetIconViewGeometry()
        {
            // Keeps the current Left and Top and resets the size to 40 by 40, discarding any
            // earlier width or height.
            this.Bounds  = new NationalInstruments.Core.SMRect(this.Left, this.Top, 40f, 40f);
            // Index i is the i-th NodeTerminal in constructor order. All four components are
            // NodeTerminals, so terms has four entries and indices 0 to 3 are valid.
            var terms = _terminals.OfType<NodeTerminal>().ToArray();
            // The error terminals share y 35 on both sides, while status and bus share y 5.
            terms[0].Hotspot = new NationalInstruments.Core.SMPoint(40f, 35f);
            terms[1].Hotspot = new NationalInstruments.Core.SMPoint(40f, 5f);
            terms[2].Hotspot = new NationalInstruments.Core.SMPoint(0f, 35f);
            terms[3].Hotspot = new NationalInstruments.Core.SMPoint(0f, 5f);
        }

        /// <summary>
        /// Ignores terminalInfo and helper. The primitive is created with a null argument and
        /// returned as is.
        /// </summary>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            return NationalInstruments.Gpib.Dfir.SendLLOPrimitive.Create(null);
        }
    }

    /// <summary>
    /// Node with seven terminals: error out, byte count and status outputs, then error in, data
    /// string, Int16 mode and bus inputs.
    /// </summary>
    public class SendDataBytes : Node,
        IDfirBuilderNodeProvider
    {
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<SendDataBytes>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        public const string ElementName = "SendDataBytes";
        /// <summary>
        /// The four-, five- and six-terminal nodes here use fixed-size lists, but these seven
        /// terminals go into an OwnerComponentCollection built with this node as owner.
        /// </summary>
        private readonly OwnerComponentCollection _terminals;

        protected SendDataBytes()
		{ 
			// Initializer order is the order SetIconViewGeometry indexes: 0 to 2 are outputs, and
			// 3 to 6 are inputs.
			_terminals = new OwnerComponentCollection(this)
			{
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Error, "error out"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Int32, "byte count"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.BooleanArray1D, "status"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Error, "error in"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.String, "data string"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int16, "mode"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int32, "bus")
			};
			SetIconViewGeometry();
		}
        
        public override IEnumerable<Element> Components
        {
            get { return _terminals; }
        }

        public override XName XmlElementName
        {
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static SendDataBytes Create(IElementCreateInfo elementCreateInfo)
        {
            // The protected constructor already holds the terminals and icon geometry when
            // Initialize runs on the next line.
            var node = new SendDataBytes();
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        public override void EnsureView(EnsureViewHints hints)
        {
            // Same hint precedence as the other nodes: the template hint is checked first, and the
            // bounds hint only when no template hint is present.
            if (hints.HasTemplateHint())
            {
                if (Template == ViewElementTemplate.Icon)
                    this.SetIconViewGeometry();
                else
                    this.ArrangeListView();
            }
            else if (hints.HasBoundsHint())
            {
                this.ArrangeListViewOutputs();
            }
        }

        private void SetIconViewGeometry()
        {
            this.Bounds  = new NationalInstruments.Core.SMRect(this.Left, this.Top, 40f, 40f);
            // Seven NodeTerminals come out, so indices 0 to 6 are used below; reordering the
            // initializer above moves hotspots onto the wrong terminals.
            var terms = _terminals.OfType<NodeTerminal>().ToArray();
            // Right edge: error out at y 35, byte count at 15, status at 5. Left edge: error in at
            // 35, data string at 25, mode at 15, bus at 5. The four inputs are spaced 10 apart,
            // while the outputs leave y 25 empty.
            terms[0].Hotspot = new NationalInstruments.Core.SMPoint(40f, 35f);
            terms[1].Hotspot = new NationalInstruments.Core.SMPoint(40f, 15f);
            terms[2].Hotspot = new NationalInstruments.Core.SMPoint(40f, 5f);
            terms[3].Hotspot = new NationalInstruments.Core.SMPoint(0f, 35f);
            terms[4].Hotspot = new NationalInstruments.Core.SMPoint(0f, 25f);
            terms[5].Hotspot = new NationalInstruments.Core.SMPoint(0f, 15f);
            terms[6].Hotspot = new NationalInstruments.Core.SMPoint(0f, 5f);
        }

        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Builds only the SendDataBytes primitive; terminalInfo and helper are not used.
            return NationalInstruments.Gpib.Dfir.SendDataBytesPrimitive.Create(null);
        }
    }

    /// <summary>
    /// Node with five terminals: error out and status outputs, then error in, an Int16 array
    /// address list and bus inputs.
    /// </summary>
    public class SendSetup : Node,
        IDfirBuilderNodeProvider
    {
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<SendSetup>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        public const string ElementName = "SendSetup";
        /// <summary>
        /// The list's constructor takes exactly the five terminals below. Adding a terminal needs a
        /// list that holds more, plus one more hotspot assignment.
        /// </summary>
        private readonly NationalInstruments.Core.FiveItemReadOnlyList<NationalInstruments.SourceModel.Element> _terminals;

        protected SendSetup()
		{ 
			_terminals = new NationalInstruments.Core.FiveItemReadOnlyList<NationalInstruments.SourceModel.Element>(
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Error, "error out"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.BooleanArray1D, "status"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Error, "error in"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int16Array1D, "address list"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int32, "bus"));
			SetIconViewGeometry();
		}
        
        public override IEnumerable<Element> Components
        {
            get { return _terminals; }
        }

        public override XName XmlElementName
        {
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static SendSetup Create(IElementCreateInfo elementCreateInfo)
        {
            var node = new SendSetup();
            // Same null fallback to ElementCreateInfo.ForNew as the other factories.
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        public override void EnsureView(EnsureViewHints hints)
        {
            if (hints.HasTemplateHint())
            {
                if (Template == ViewElementTemplate.Icon)
                    this.SetIconViewGeometry();
                else
                    this.ArrangeListView();
            }
            else if (hints.HasBoundsHint())
            {
                this.ArrangeListViewOutputs();
            }
        }

        private void SetIconViewGeometry()
        {
            this.Bounds  = new NationalInstruments.Core.SMRect(this.Left, this.Top, 40f, 40f);
            var terms = _terminals.OfType<NodeTerminal>().ToArray();
            // Outputs sit at y 35 and 5. The inputs are error in at 35, address list at 15 and bus
            // at 5, leaving y 25 empty on the left.
            terms[0].Hotspot = new NationalInstruments.Core.SMPoint(40f, 35f);
            terms[1].Hotspot = new NationalInstruments.Core.SMPoint(40f, 5f);
            terms[2].Hotspot = new NationalInstruments.Core.SMPoint(0f, 35f);
            terms[3].Hotspot = new NationalInstruments.Core.SMPoint(0f, 15f);
            terms[4].Hotspot = new NationalInstruments.Core.SMPoint(0f, 5f);
        }

        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Returns a new SendSetup primitive created with a null argument, independent of the
            // terminal info.
            return NationalInstruments.Gpib.Dfir.SendSetupPrimitive.Create(null);
        }
    }

    /// <summary>
    /// Node with six terminals: error out, byte count and status outputs, then error in, command
    /// string and bus inputs.
    /// </summary>
    public class SendCmds : Node,
        IDfirBuilderNodeProvider
    {
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<SendCmds>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        public const string ElementName = "SendCmds";
        /// <summary>
        /// Six terminals in a list whose constructor takes exactly six; indices 0 to 2 are outputs
        /// and 3 to 5 inputs.
        /// </summary>
        private readonly NationalInstruments.Core.SixItemReadOnlyList<NationalInstruments.SourceModel.Element> _terminals;

        protected SendCmds()
		{ 
			_terminals = new NationalInstruments.Core.SixItemReadOnlyList<NationalInstruments.SourceModel.Element>(
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Error, "error out"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Int32, "byte count"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.BooleanArray1D, "status"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Error, "error in"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.String, "command string"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int32, "bus"));
			SetIconViewGeometry();
		}
        
        public override IEnumerable<Element> Components
        {
            get { return _terminals; }
        }

        public override XName XmlElementName
        {
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static SendCmds Create(IElementCreateInfo elementCreateInfo)
        {
            var node = new SendCmds();
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        public override void EnsureView(EnsureViewHints hints)
        {
            // Template hint first; a bounds hint alone only rearranges list-view outputs.
            if (hints.HasTemplateHint())
            {
                if (Template == ViewElementTemplate.Icon)
                    this.SetIconViewGeometry();
                else
                    this.ArrangeListView();
            }
            else if (hints.HasBoundsHint())
            {
                this.ArrangeListViewOutputs();
            }
        }

        private void SetIconViewGeometry()
        {
            this.Bounds  = new NationalInstruments.Core.SMRect(this.Left, this.Top, 40f, 40f);
            var terms = _terminals.OfType<NodeTerminal>().ToArray();
            // Both sides use the same three rows. Error out and error in sit at y 35, byte count
            // and command string at 15, status and bus at 5.
            terms[0].Hotspot = new NationalInstruments.Core.SMPoint(40f, 35f);
            terms[1].Hotspot = new NationalInstruments.Core.SMPoint(40f, 15f);
            terms[2].Hotspot = new NationalInstruments.Core.SMPoint(40f, 5f);
            terms[3].Hotspot = new NationalInstruments.Core.SMPoint(0f, 35f);
            terms[4].Hotspot = new NationalInstruments.Core.SMPoint(0f, 15f);
            terms[5].Hotspot = new NationalInstruments.Core.SMPoint(0f, 5f);
        }

        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Arguments are ignored; the SendCmds primitive is created with null.
            return NationalInstruments.Gpib.Dfir.SendCmdsPrimitive.Create(null);
        }
    }

    /// <summary>
    /// Node with eight terminals, four per side: error out, byte count, status and a String data
    /// string output, then error in, Int32 count, Int16 mode and bus inputs.
    /// </summary>
    public class RcvRespMsg : Node,
        IDfirBuilderNodeProvider
    {
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<RcvRespMsg>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        public const string ElementName = "RcvRespMsg";
        /// <summary>
        /// Eight terminals are kept in an OwnerComponentCollection owned by this node, as in
        /// SendDataBytes.
        /// </summary>
        private readonly OwnerComponentCollection _terminals;

        protected RcvRespMsg()
		{ 
			// Indices 0 to 3 are outputs and 4 to 7 inputs, matching the hotspot assignments
			// below.
			_terminals = new OwnerComponentCollection(this)
			{
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Error, "error out"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Int32, "byte count"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.BooleanArray1D, "status"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.String, "data string"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Error, "error in"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int32, "count"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int16, "mode"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int32, "bus")
			};
			SetIconViewGeometry();
		}
        
        public override IEnumerable<Element> Components
        {
            get { return _terminals; }
        }

        public override XName XmlElementName
        {
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static RcvRespMsg Create(IElementCreateInfo elementCreateInfo)
        {
            var node = new RcvRespMsg();
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        public override void EnsureView(EnsureViewHints hints)
        {
            if (hints.HasTemplateHint())
            {
                if (Template == ViewElementTemplate.Icon)
                    this.SetIconViewGeometry();
                else
                    this.ArrangeListView();
            }
            else if (hints.HasBoundsHint())
            {
                this.ArrangeListViewOutputs();
            }
        }

        private void SetIconViewGeometry()
        {
            this.Bounds  = new NationalInstruments.Core.SMRect(this.Left, this.Top, 40f, 40f);
            // All eight components are NodeTerminals, so terms has eight entries.
            var terms = _terminals.OfType<NodeTerminal>().ToArray();
            // This is the only node here that fills all four rows on both edges. Each side runs y
            // 35, 25, 15, 5 in list order, for example data string at (40, 5) and bus at (0, 5).
            terms[0].Hotspot = new NationalInstruments.Core.SMPoint(40f, 35f);
            terms[1].Hotspot = new NationalInstruments.Core.SMPoint(40f, 25f);
            terms[2].Hotspot = new NationalInstruments.Core.SMPoint(40f, 15f);
            terms[3].Hotspot = new NationalInstruments.Core.SMPoint(40f, 5f);
            terms[4].Hotspot = new NationalInstruments.Core.SMPoint(0f, 35f);
            terms[5].Hotspot = new NationalInstruments.Core.SMPoint(0f, 25f);
            terms[6].Hotspot = new NationalInstruments.Core.SMPoint(0f, 15f);
            terms[7].Hotspot = new NationalInstruments.Core.SMPoint(0f, 5f);
        }

        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Returns the RcvRespMsg primitive created with null; terminalInfo and helper are
            // unused.
            return NationalInstruments.Gpib.Dfir.RcvRespMsgPrimitive.Create(null);
        }
    }

    /// <summary>
    /// Node with the same terminal shape as SendSetup, except that address is a single Int16
    /// instead of an Int16 array.
    /// </summary>
    public class ReceiveSetup : Node,
        IDfirBuilderNodeProvider
    {
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<ReceiveSetup>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        public const string ElementName = "ReceiveSetup";
        private readonly NationalInstruments.Core.FiveItemReadOnlyList<NationalInstruments.SourceModel.Element> _terminals;

        protected ReceiveSetup()
		{ 
			// Constructor order fixes indices: error out 0, status 1, error in 2, address 3, bus
			// 4.
			_terminals = new NationalInstruments.Core.FiveItemReadOnlyList<NationalInstruments.SourceModel.Element>(
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.Error, "error out"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Output, DataTypes.NITypes.BooleanArray1D, "status"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Error, "error in"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int16, "address"), 
				new NationalInstruments.SourceModel.NodeTerminal(CommonModel.Direction.Input, DataTypes.NITypes.Int32, "bus"));
			SetIconViewGeometry();
		}
        
        public override IEnumerable<Element> Components
        {
            get { return _terminals; }
        }

        public override XName XmlElementName
        {
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        [XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static ReceiveSetup Create(IElementCreateInfo elementCreateInfo)
        {
            var node = new ReceiveSetup();
            node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
            return node;
        }

        public override void EnsureView(EnsureViewHints hints)
        {
            // Same hint handling as the other nodes.
            if (hints.HasTemplateHint())
            {
                if (Template == ViewElementTemplate.Icon)
                    this.SetIconViewGeometry();
                else
                    this.ArrangeListView();
            }
            else if (hints.HasBoundsHint())
            {
                this.ArrangeListViewOutputs();
            }
        }

        private void SetIconViewGeometry()
        {
            this.Bounds  = new NationalInstruments.Core.SMRect(this.Left, this.Top, 40f, 40f);
            var terms = _terminals.OfType<NodeTerminal>().ToArray();
            // Same hotspots as SendSetup: outputs at y 35 and 5, and inputs at 35, 15 and 5 with y
            // 25 unused.
            terms[0].Hotspot = new NationalInstruments.Core.SMPoint(40f, 35f);
            terms[1].Hotspot = new NationalInstruments.Core.SMPoint(40f, 5f);
            terms[2].Hotspot = new NationalInstruments.Core.SMPoint(0f, 35f);
            terms[3].Hotspot = new NationalInstruments.Core.SMPoint(0f, 15f);
            terms[4].Hotspot = new NationalInstruments.Core.SMPoint(0f, 5f);
        }

        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Builds the ReceiveSetup primitive with a null argument, whatever terminalInfo and
            // helper hold.
            return NationalInstruments.Gpib.Dfir.ReceiveSetupPrimitive.Create(null);
        }
    }
}
