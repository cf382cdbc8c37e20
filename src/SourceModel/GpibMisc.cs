/*
 * Defines a block-diagram node with five fixed terminals: inputs command string and error in, and
 * outputs output string, status and error out. The node is stored as an XML element in the GPIB
 * namespace and compiles to a GpibMiscPrimitive. Unlike the address-based nodes, it has no address
 * or bus inputs. Create builds the node through the protected constructor, which creates the
 * terminals and lays them out as a 40 by 40 icon before Initialize runs. EnsureView then switches
 * between the icon layout and the base list layout according to the hints.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.Gpib.Dfir;
using NationalInstruments.SourceModel;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Represents a GPIB Misc icon
    /// </summary>
    /// <nodecategory>Hardware Input and Output</nodecategory> 
    /// <nodetype>ResourcedNode</nodetype>
    /// <nodetypelibrary>gpib.llb</nodetypelibrary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501: AvoidExcessiveInheritance", Scope = "type", Target = "NationalInstruments.Gpib.SourceModel.GpibMisc", Justification = "Not excessive")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506: AvoidExcessiveClassCoupling", Scope = "type", Target = "NationalInstruments.Gpib.SourceModel.GpibMisc", Justification = "Not excessive")]
    public class GpibMisc : NationalInstruments.SourceModel.Node, IDfirBuilderNodeProvider
    {
        /// <summary>
        /// The XML element name used in the class
        /// </summary>
        public const string ElementName = "GpibMisc";

        /// <summary>
        /// The node terminals property symbol
        /// </summary>
        public static readonly PropertySymbol NodeTerminalsPropertySymbol = ExposeFixedNodeTerminalsProperty<GpibMisc>(PropertySerializers.NodeTerminalsConnectedFixedReferenceSerializer);

        /// <summary>
        /// Five-slot read-only list whose positions are read directly by SetIconViewGeometry at
        /// indices 0 to 4; its size must stay equal to the number of terminals created below.
        /// </summary>
        private readonly FiveItemReadOnlyList<Element> _terminals;

        /// <summary>
        /// Initializes a new instance of the GpibMisc class.
        /// </summary>
        protected GpibMisc()
        {
            // Inputs are listed first here, the reverse of the device clear node. Index 0 is
            // command string and index 4 is error out, and the hotspot lines below follow this
            // order exactly.
            _terminals = new FiveItemReadOnlyList<Element>(
                new NodeTerminal(Direction.Input, NITypes.String, "command string"),
                new NodeTerminal(Direction.Input, NITypes.Error, "error in"),
                new NodeTerminal(Direction.Output, NITypes.String, "output string"),
                new NodeTerminal(Direction.Output, NITypes.BooleanArray1D, "status"),
                new NodeTerminal(Direction.Output, NITypes.Error, "error out"));

            // Depends on _terminals already being filled, since the layout walks that list.
            SetIconViewGeometry();
        }

        /// <inheritdoc />
        public override IEnumerable<Element> Components
        {
            // Returns the terminal list itself as the node's component set.
            get { return _terminals; }
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Scope = "member", Target = "NationalInstruments.Gpib.SourceModel.GpibMisc.#get_XmlElementName()", Justification = "Abstract parent raises InvalidOperationException")]
        public override XName XmlElementName
        {
            // Matches the name and namespace given to the factory attribute on Create, so saved
            // elements of this name are parsed by that method.
            get { return XName.Get(ElementName, GpibNamespaceSchema.ParsableNamespaceName); }
        }

        /// <summary>
        /// Creates an instance of <see cref="GpibMisc"/> with the specified <paramref name="elementCreateInfo"/>.
        /// </summary>
        /// <param name="elementCreateInfo">Element information.</param>
        /// <returns>A <see cref="GpibMisc"/> with the specified <paramref name="elementCreateInfo"/>.</returns>
        [XmlParserFactoryMethod(GpibMisc.ElementName, GpibNamespaceSchema.ParsableNamespaceName)]
        public static GpibMisc Create(IElementCreateInfo elementCreateInfo)
        {
            var gpibMisc = new GpibMisc();
            // A null argument is swapped for ElementCreateInfo.ForNew before Initialize sees it.
            elementCreateInfo = elementCreateInfo ?? ElementCreateInfo.ForNew;
            gpibMisc.Initialize(elementCreateInfo);
            return gpibMisc;
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "EnsureView methods are exempt from this rule")]
        public override void EnsureView(EnsureViewHints hints)
        {
            // The template hint is checked before the bounds hint, so a call carrying both only
            // re-runs the template-driven layout.
            if (hints.HasTemplateHint())
            {
                if (this.Template == ViewElementTemplate.Icon)
                {
                    SetIconViewGeometry();
                }
                else
                {
                    // Non-icon templates fall back to the base node's list arrangement.
                    ArrangeListView();
                }
            }
            else if (hints.HasBoundsHint())
            {
                // A bounds hint alone repositions only the output terminals.
                ArrangeListViewOutputs();
            }
        }

        /// <summary>
        /// Sets the geometry of the node when the view style is icon.
        /// </summary>
        private void SetIconViewGeometry()
        {
            // Size is fixed at 40 by 40 at the node's current position; x = 0 is the left edge and
            // x = 40 the right.
            Bounds = new SMRect(Left, Top, 40, 40);
            var nodeTerminals = _terminals.OfType<NodeTerminal>().ToArray();
            // Both string terminals share the top row at y = 5, command string on the left and
            // output string on the right. Both error terminals share the bottom row at y = 35, and
            // status sits alone at (40, 15).
            nodeTerminals[0].Hotspot = new SMPoint(0, 5);               // command string input
            nodeTerminals[1].Hotspot = new SMPoint(0, 35);               // error input
            nodeTerminals[2].Hotspot = new SMPoint(40, 5);               // string out
            nodeTerminals[3].Hotspot = new SMPoint(40, 15);              // status out
            nodeTerminals[4].Hotspot = new SMPoint(40, 35);              // error out
        }

        /// <inheritdoc/>
        public NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper)
        {
            // Compilation is delegated to GpibMiscPrimitive's factory.
            return GpibMiscPrimitive.Create(null);
        }
    }
}
