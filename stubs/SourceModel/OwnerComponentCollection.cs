// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.ObjectModel;

namespace NationalInstruments.SourceModel
{
    /// <summary>The components that an element owns.</summary>
    public class OwnerComponentCollection : Collection<Element>
    {
        private readonly Element _owner;

        /// <summary>Creates an empty collection for <paramref name="owner"/>.</summary>
        public OwnerComponentCollection(Element owner)
        {
            _owner = owner;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, Element item)
        {
            item.Owner = _owner;
            base.InsertItem(index, item);
        }
    }
}
