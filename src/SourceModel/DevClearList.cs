using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.DataTypes;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Gpib.Dfir;

namespace NationalInstruments.Gpib.SourceModel
{
	//==============================================================================
	//
	// SourceModel.Node-derived native elements
	//
	//==============================================================================
	/// <summary>Clears the listener devices on the GPIB.</summary>
	public class DevClearList : Node, IDfirBuilderNodeProvider
	{
		/// <summary>The name of this element as written to the .gvi's XML.</summary>
		public const string ElementName = "DevClearList";

		/// <summary>A collection of the terminals on this node.</summary>
		private readonly FiveItemReadOnlyList<Element> _terminals;

		/// <summary>
		/// Zero-parameter constructor - not meant to be used directly.  All instances will be 
		/// created via Create.
		/// </summary>
		protected DevClearList()
		{
			// Terminal order is fixed. SetIconViewGeometry picks terminals by position, so
			// inserting or reordering an entry moves every hotspot. Outputs are listed first, then
			// inputs.
			_terminals = new FiveItemReadOnlyList<Element>
				(
					new NodeTerminal(Direction.Output, NITypes.Error, "error out"),
					new NodeTerminal(Direction.Output, NITypes.BooleanArray1D, "status"),
					new NodeTerminal(Direction.Input, NITypes.Error, "error in"),
					new NodeTerminal(Direction.Input, NITypes.Int16Array1D, "address list"),
					new NodeTerminal(Direction.Input, NITypes.Int32, "bus")
				);

			// This must run after _terminals is assigned because it reads the list. It gives every
			// new node the icon layout before Create calls Initialize.
			SetIconViewGeometry();
		}

		/// <summary>An enumeration of owned components as read and written to XML.</summary>
		public override IEnumerable<Element> Components
		{
			// The five-item list has a fixed size, so adding a terminal also means changing the
			// list type.
			get { return _terminals; }
		}
		
		//==========================================================================
		// XML Parsing and Serialization
		//==========================================================================
		/// <summary>The node's XML element name.</summary>
		public override XName XmlElementName
		{
			// The name and namespace here must match the XmlParserFactoryMethod attribute on
			// Create, so that the written name and the parsed name agree.
			get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
		}

		/// <summary>
		/// This method is called when parsing an existing GObject from GVI or .gvil files.
		/// </summary>
		/// <param name="elementCreateInfo">
		/// An <see cref="IElementCreateInfo"/> instance which provides arguments required for
		/// creating elements from this factory method when parsed from XML.
		/// </param>
		/// <returns>The <see cref="DevClearList"/> that was created.</returns>
		[XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
		public static DevClearList Create(IElementCreateInfo elementCreateInfo)
		{
			DevClearList node = new DevClearList();
			// A null create info is treated as a brand-new node instead of one read from a file.
			node.Initialize(elementCreateInfo ?? ElementCreateInfo.ForNew);
			return node;
		}

		/// <summary>Matches the element against the hints, updating it if necessary.</summary>
		/// <param name="hints">Hints describing what needs updating.</param>
		public override void EnsureView(EnsureViewHints hints)
		{
			// A template change takes precedence. A bounds change on its own only re-lays the
			// list-view outputs.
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
			else if(hints.HasBoundsHint())
			{
				ArrangeListViewOutputs();
			}
		}

		/// <summary>
		/// Layout the bounds and terminal list for the icon view.
		/// </summary>
		private void SetIconViewGeometry()
		{
			// The icon is 40 by 40. Inputs sit on the left edge at x 0 and outputs on the right
			// edge at x 40.
			Bounds = new SMRect(Left, Top, 40, 40);

			// Every component is a NodeTerminal, so array indexes follow the constructor's order.
			NodeTerminal[] terminals = _terminals.OfType<NodeTerminal>().ToArray();
			terminals[0].Hotspot = new SMPoint( 40, 35);	// error out
			terminals[1].Hotspot = new SMPoint( 40, 5 );	// status
			terminals[2].Hotspot = new SMPoint(  0, 35);	// error in
			terminals[3].Hotspot = new SMPoint(  0,  15);	// address list
			terminals[4].Hotspot = new SMPoint(  0,  5);	// bus
		}

		//==========================================================================
		// Type Propagation and VI Analyzer
		//==========================================================================
		/// <summary>
		/// Returns a primitive element that represents this behavior in VI Analyzer.
		/// </summary>
		/// <param name="terminalInfo">Information for creating the terminals on the primitive element.</param>
		/// <param name="helper">The helper object for building DFIR.</param>
		/// <returns>The created <see cref="NationalInstruments.Dfir.Node"/>.</returns>
		public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
		{
			// Maps this source node to its GPIB primitive for compiling and VI Analyzer.
			return DevClearListPrimitive.Create(null);
		}

		/// <summary>
		/// The type argument must be this class so the fixed terminal set is exposed and serialized
		/// for the right node.
		/// </summary>
		public static readonly PropertySymbol NodeTerminalsPropertySymbol = Node.ExposeFixedNodeTerminalsProperty<DevClearList>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

	}
}
