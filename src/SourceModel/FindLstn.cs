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
	/// <summary>Find the Listener instruments on the GPIB.</summary>
	public class FindLstn : Node, IDfirBuilderNodeProvider
	{
		/// <summary>The name of this element as written to the .gvi's XML.</summary>
		public const string ElementName = "FindLstn";

		/// <summary>A collection of the terminals on this node.</summary>
		private readonly OwnerComponentCollection _terminals;


		/// <summary>
		/// Zero-parameter constructor - not meant to be used directly.  All instances will be 
		/// created via Create.
		/// </summary>
		protected FindLstn()
		{
			// The collection is created with this node as owner. Order is fixed: four outputs,
			// then four inputs. SetIconViewGeometry picks terminals by index 0 to 7, so reordering
			// moves hotspots.
			_terminals = new OwnerComponentCollection(this)
			{
				new NodeTerminal(Direction.Output, NITypes.Error,            "error out"),
				new NodeTerminal(Direction.Output, NITypes.Int32,             "number of listeners"),
				new NodeTerminal(Direction.Output, NITypes.BooleanArray1D,    "status"),
				new NodeTerminal(Direction.Output, NITypes.Int16Array1D,      "listener address list"),

				new NodeTerminal(Direction.Input,  NITypes.Error,            "error in"),
				new NodeTerminal(Direction.Input,  NITypes.Int16,            "limit"),
				new NodeTerminal(Direction.Input,  NITypes.Int16Array1D,      "address list"),
				new NodeTerminal(Direction.Input,  NITypes.Int32,             "bus")
			};

			// This must run after _terminals is filled because it reads every entry. It gives
			// every new node the icon layout before Create calls Initialize.
			SetIconViewGeometry();
		}

		/// <summary>An enumeration of owned components as read and written to XML.</summary>
		public override IEnumerable<Element> Components
		{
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
		/// <returns>The <see cref="FindLstn"/> that was created.</returns>
		[XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
		public static FindLstn Create(IElementCreateInfo elementCreateInfo)
		{
			FindLstn node = new FindLstn();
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
			// The icon is 40 by 40. Each edge holds four terminals 10 apart, at y 5, 15, 25 and
			// 35.
			Bounds = new SMRect(Left, Top, 40, 40);

			// Every component is a NodeTerminal, so indexes 0 to 7 follow the constructor's order.
			NodeTerminal[] terminals = _terminals.OfType<NodeTerminal>().ToArray();
			terminals[0].Hotspot = new SMPoint( 40,  35);	// error out
			terminals[1].Hotspot = new SMPoint( 40,  25);	// number of listeners
			terminals[2].Hotspot = new SMPoint( 40,  15);	// status
			terminals[3].Hotspot = new SMPoint( 40,  5);	// listener address list

			// Inputs take the left edge at x 0 and mirror the output rows above, so error in lines
			// up with error out at y 35.
			terminals[4].Hotspot = new SMPoint(  0, 35);	// error in
			terminals[5].Hotspot = new SMPoint(  0, 25);	// limit
			terminals[6].Hotspot = new SMPoint(  0, 15);	// address list
			terminals[7].Hotspot = new SMPoint(  0,  5);	// bus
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
			return FindLstnPrimitive.Create(null);
		}

		/// <summary>
		/// The type argument must be this class so the fixed terminal set is exposed and serialized
		/// for the right node.
		/// </summary>
		public static readonly PropertySymbol NodeTerminalsPropertySymbol = Node.ExposeFixedNodeTerminalsProperty<FindLstn>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

	}
}
