// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.Generic;

namespace NationalInstruments.Dfir
{
    /// <summary>A DFIR diagram: the nodes that a compile works on.</summary>
    public sealed class Diagram : Node
    {
        private readonly List<Node> _nodes = new List<Node>();

        /// <summary>Creates an empty diagram.</summary>
        public Diagram()
            : base(null)
        {
        }

        /// <summary>Gets the nodes of the diagram.</summary>
        public IReadOnlyList<Node> Nodes => _nodes;

        internal void AddNode(Node node)
        {
            node.ParentDiagram = this;
            _nodes.Add(node);
        }

        /// <inheritdoc />
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            var copy = new Diagram();
            foreach (var node in _nodes)
            {
                node.Copy(copy, copyInfo);
            }
            return copy;
        }
    }
}
