// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Core;
using NationalInstruments.DynamicProperties;

namespace NationalInstruments.SourceModel
{
    /// <summary>A node on a block diagram.</summary>
    public abstract class Node : Element
    {
        /// <summary>Width of a node in list view.</summary>
        public const double ListViewWidth = 120;

        /// <summary>Height of the header of a node in list view.</summary>
        public const double ListViewHeaderHeight = 20;

        /// <summary>Height of a terminal's row in list view.</summary>
        public const double ListViewRowHeight = 16;

        /// <summary>Gets the node's terminals, in order.</summary>
        public IEnumerable<NodeTerminal> Terminals => Components.OfType<NodeTerminal>();

        /// <summary>Exposes the fixed terminals of <typeparamref name="T"/>.</summary>
        protected static PropertySymbol ExposeFixedNodeTerminalsProperty<T>(object nodeTerminalsConnectedSerializer)
            where T : Node
        {
            return PropertySymbol.Register(typeof(T), "NodeTerminals", null, null, null);
        }

        /// <summary>Gets the value that the unwired input <paramref name="terminal"/> takes: its data type's default.</summary>
        public virtual object GetDefaultValueForTerminal(WireableTerminal terminal)
        {
            return terminal.DataType.CreateDefaultValue();
        }

        /// <summary>Lays the node out as a list: a header, then one row a terminal, inputs on the left edge and outputs on the right.</summary>
        protected void ArrangeListView()
        {
            var terminals = Terminals.ToArray();
            Bounds = new SMRect(Left, Top, ListViewWidth, ListViewHeaderHeight + (ListViewRowHeight * terminals.Length));
            for (int i = 0; i < terminals.Length; i++)
            {
                double x = terminals[i].Direction == Direction.Output ? ListViewWidth : 0;
                terminals[i].Hotspot = new SMPoint(x, ListViewHeaderHeight + (ListViewRowHeight * i) + (ListViewRowHeight / 2));
            }
        }

        /// <summary>Moves the output terminals to the right edge of the node's current bounds.</summary>
        protected void ArrangeListViewOutputs()
        {
            foreach (var terminal in Terminals.Where(t => t.Direction == Direction.Output))
            {
                terminal.Hotspot = new SMPoint(Bounds.Width, terminal.Hotspot.Y);
            }
        }
    }
}
