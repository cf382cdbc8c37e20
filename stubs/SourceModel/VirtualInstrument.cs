// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.ObjectModel;
using System.Xml.Linq;
using NationalInstruments.SourceModel;

namespace NationalInstruments.VI.SourceModel
{
    /// <summary>A VI: the document whose block diagram holds the nodes.</summary>
    public sealed class VirtualInstrument : Element
    {
        private readonly TransactionManager _transactionManager = new TransactionManager();

        /// <summary>Creates an empty VI.</summary>
        public VirtualInstrument()
        {
            Nodes = new OwnerComponentCollection(this);
        }

        /// <summary>Gets the nodes of the block diagram.</summary>
        public Collection<Element> Nodes { get; }

        /// <inheritdoc />
        public override XName XmlElementName => "VirtualInstrument";

        /// <inheritdoc />
        public override TransactionManager TransactionManager => _transactionManager;
    }
}
