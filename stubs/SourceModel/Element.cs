// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Core;
using NationalInstruments.DynamicProperties;

namespace NationalInstruments.SourceModel
{
    /// <summary>An element of a source model: what a VI file holds.</summary>
    public abstract class Element
    {
        private ViewElementTemplate _template = ViewElementTemplate.Icon;
        private TransactionManager _transactionManager;

        /// <summary>Raised when a property of the model changes, with the transaction item that records it.</summary>
        internal event Action<Element, string, TransactionItem> ModelPropertyChanged;

        /// <summary>Gets the owned elements, as read and written to XML.</summary>
        public virtual IEnumerable<Element> Components => Enumerable.Empty<Element>();

        /// <summary>Gets the element's XML name.</summary>
        public virtual XName XmlElementName => throw new InvalidOperationException($"{GetType().Name} has no XML name.");

        /// <summary>Gets the element that owns this one, if any.</summary>
        public Element Owner { get; internal set; }

        /// <summary>Gets the transaction manager of the document that holds the element.</summary>
        public virtual TransactionManager TransactionManager => Owner?.TransactionManager ?? (_transactionManager ??= new TransactionManager());

        /// <summary>Gets or sets the element's bounds.</summary>
        public SMRect Bounds { get; set; }

        /// <summary>Gets or sets the left edge; the element keeps its size.</summary>
        public double Left
        {
            get => Bounds.Left;
            set => Bounds = Bounds with { Left = value };
        }

        /// <summary>Gets or sets the top edge; the element keeps its size.</summary>
        public double Top
        {
            get => Bounds.Top;
            set => Bounds = Bounds with { Top = value };
        }

        /// <summary>Gets or sets how the element is shown; setting it asks the element to update its view.</summary>
        public ViewElementTemplate Template
        {
            get => _template;
            set
            {
                _template = value;
                EnsureView(EnsureViewHints.Template);
            }
        }

        /// <summary>Matches the element against the hints, updating it if necessary.</summary>
        public virtual void EnsureView(EnsureViewHints hints)
        {
        }

        /// <summary>Finishes creating the element; owned components learn their owner and index.</summary>
        protected void Initialize(IElementCreateInfo elementCreateInfo)
        {
            int index = 0;
            foreach (var component in Components)
            {
                component.Owner = this;
                if (component is WireableTerminal terminal)
                {
                    terminal.Index = index;
                }
                index++;
            }
        }

        /// <summary>Records a change of a model property in the open transaction and tells the element's views.</summary>
        protected void NotifyPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            var item = new TransactionItem(this, propertyName, oldValue, newValue);
            TransactionManager.Record(item);
            ModelPropertyChanged?.Invoke(this, propertyName, item);
        }

        /// <summary>Exposes a value property of <typeparamref name="TElement"/>, which is saved with the element and read back.</summary>
        protected static PropertySymbol ExposeValueProperty<TElement, TValue>(string name, Func<TElement, TValue> getter, Action<TElement, TValue> setter)
            where TElement : Element
        {
            return PropertySymbol.Register(typeof(TElement), name, typeof(TValue), e => getter((TElement)e), (e, v) => setter((TElement)e, (TValue)v));
        }
    }
}
