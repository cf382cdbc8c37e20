/*
 * Defines a GPIB source-model node with five fixed terminals: outputs error out and status, and
 * inputs error in, address and bus. Create builds instances for new diagrams and for the XML
 * parser, which reaches it through the factory attribute. The constructor places the terminals on
 * a 40 by 40 icon. EnsureView reacts to template and bounds hints by applying the icon or
 * inherited list layout. BuildDfirNode maps the node to its Dfir primitive at compile time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.Gpib.SourceModel
{
	public class PassControl : Node, IDfirBuilderNodeProvider
	{
		/// <summary>
		/// A fixed five-element read-only list. SetIconViewGeometry addresses it by position, so
		/// index 0 must stay error out and index 4 must stay bus.
		/// </summary>
		private readonly FiveItemReadOnlyList<Element> _terminals;

		#region Constructors
		/// <summary>Use the static <see cref="Create(IElementCreateInfo)"/> method to create an instance of this class.</summary>
		protected PassControl()
		{
			_terminals = new FiveItemReadOnlyList<Element>(
				new NodeTerminal(Direction.Output,NITypes.Error,"error out"),	// index 0
				new NodeTerminal(Direction.Output,NITypes.BooleanArray1D,"status"),	// index 1
				new NodeTerminal(Direction.Input,NITypes.Error,"error in"),	// index 2
				new NodeTerminal(Direction.Input,NITypes.Int16,"address"),	// index 3
				new NodeTerminal(Direction.Input,NITypes.Int32,"bus")	// index 4
			);
			
			// Assigns icon hotspots during construction so they exist before the first EnsureView.
			SetIconViewGeometry();
		}
		#endregion
		
		#region Public Properties
		/// <include file='Primitives.cs' path='doc/componentList/*' />
		public override IEnumerable<Element> Components { get { return _terminals; } }
		#endregion
		
		#region XmlSerialization Members
		/// <include file='Primitives.cs' path='doc/elementName/*' />
		public const string ElementName = "PassControl";
		/// <include file='Primitives.cs' path='doc/xmlElementName/*' />
		public override XName XmlElementName { get { return XName.Get(PassControl.ElementName, GpibNamespaceSchema.ParsableNamespaceName); } }
		#endregion
		
		#region Creation Methods
		/// <include file='primitives.cs' path='doc/Create/*' />
		[XmlParserFactoryMethod(ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
		public static PassControl Create(IElementCreateInfo elementCreateInfo)
		{
			var newSrcModelElement = new PassControl();
			// When no create info is supplied, the element is initialized as new.
			elementCreateInfo = elementCreateInfo ?? ElementCreateInfo.ForNew;
			newSrcModelElement.Initialize(elementCreateInfo);
			return newSrcModelElement;
		}
		#endregion
		
		#region View Methods
		/// <include file='..\SourceModel\Node.cs' path='doc/ApplyTemplate/*' />
		public override void EnsureView(EnsureViewHints hints)
		{
			if (hints.HasTemplateHint())
			{
				// A template hint rebuilds the layout: fixed geometry for the icon template,
				// inherited list arrangement for anything else.
				if (Template == ViewElementTemplate.Icon)
					SetIconViewGeometry();
				else
					ArrangeListView();
			}
			else if (hints.HasBoundsHint())
			{
				// Without a template hint, a bounds change only rearranges the list-view outputs.
				ArrangeListViewOutputs();
			}
		}
		
		private void SetIconViewGeometry()
		{
			// Keeps the current corner and forces a 40 by 40 box, which the hotspot offsets below
			// assume.
			Bounds = new SMRect(Left, Top, 40, 40);
			
			var terminals = _terminals.OfType<NodeTerminal>().ToArray();
			// Status and error out take the top and bottom of the right edge (y = 5 and 35). On
			// the left, bus is at y = 5, address at 15 and error in at 35, leaving y = 25 free.
			terminals[0].Hotspot = new SMPoint(40, 35);
			terminals[1].Hotspot = new SMPoint(40, 5);
			terminals[2].Hotspot = new SMPoint(0, 35);
			terminals[3].Hotspot = new SMPoint(0, 15);
			terminals[4].Hotspot = new SMPoint(0, 5);
		}
		#endregion
		
		#region Dfir
		public NationalInstruments.Dfir.Node BuildDfirNode(NationalInstruments.Dfir.Plugin.PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
		{
    		// Compilation delegates to the same-named GPIB Dfir primitive, created with a null
    		// argument.
    		return NationalInstruments.Gpib.Dfir.PassControlPrimitive.Create(null);
		}
		#endregion
		
		#region Public and Internal Methods
		/// <summary>Property symbol for getting/setting the terminals of this node.</summary>
		public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<PassControl>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);
		#endregion
	}
}
