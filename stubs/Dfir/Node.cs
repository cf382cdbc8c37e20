// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.Generic;
using System.ComponentModel;

namespace NationalInstruments.Dfir
{
    /// <summary>A node of the dataflow intermediate representation (DFIR).</summary>
    public abstract class Node : INotifyPropertyChanged
    {
        private readonly List<Terminal> _terminals = new List<Terminal>();

        /// <summary>Creates a node and, unless <paramref name="parent"/> is null, adds it to that diagram.</summary>
        protected Node(Diagram parent)
        {
            parent?.AddNode(this);
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the diagram that holds this node, if any.</summary>
        public Diagram ParentDiagram { get; internal set; }

        /// <summary>Gets the node's terminals, in order.</summary>
        public IReadOnlyList<Terminal> Terminals => _terminals;

        /// <summary>Gets the node's runtime behavior.</summary>
        public virtual RuntimeBehaviorFlags RuntimeBehavior { get; set; }

        /// <summary>Copies this node into <paramref name="newParentNode"/>.</summary>
        public Node Copy(Node newParentNode, NodeCopyInfo copyInfo) => CopyNodeInto(newParentNode, copyInfo);

        /// <summary>Creates the copy of this node in <paramref name="newParentNode"/>.</summary>
        protected abstract Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo);

        /// <summary>Adds a terminal at the end of the node's terminals.</summary>
        protected Terminal AddTerminal(string name, CommonModel.Direction direction, DataTypes.NIType dataType)
        {
            var terminal = new Terminal(name, direction, dataType);
            _terminals.Add(terminal);
            return terminal;
        }

        /// <summary>Raises <see cref="PropertyChanged"/>.</summary>
        protected void NotifyPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
