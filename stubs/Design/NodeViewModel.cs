// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.ComponentModel;
using NationalInstruments.Core;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Design
{
    /// <summary>Something the editor shows and the user selects.</summary>
    public interface IViewModel
    {
    }

    /// <summary>The view model of a diagram node: its icon and its commands.</summary>
    public abstract class NodeViewModel : IViewModel, INotifyPropertyChanged
    {
        /// <summary>Creates the view model of <paramref name="element"/>; the host tells it when a model property changes.</summary>
        protected NodeViewModel(Element element)
        {
            Model = element;
            element.ModelPropertyChanged += ModelPropertyChanged;
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the model.</summary>
        public Element Model { get; }

        /// <summary>Gets the transaction manager of the model's document.</summary>
        public TransactionManager TransactionManager => Model.TransactionManager;

        /// <summary>Gets the icon that the host shows for the node.</summary>
        public ResourceUri Icon => ForegroundUri;

        /// <summary>Gets the uri of the node's icon.</summary>
        protected virtual ResourceUri ForegroundUri => null;

        /// <summary>Reads a property of the model.</summary>
        public object GetProperty<TModel>(Func<TModel, object> getter)
            where TModel : Element
        {
            return getter((TModel)Model);
        }

        /// <summary>Changes the model.</summary>
        public void Execute<TModel>(Action<TModel> action)
            where TModel : Element
        {
            action((TModel)Model);
        }

        /// <summary>Adds the node's commands to the configuration pane and other command surfaces.</summary>
        public virtual void CreateCommandContent(ICommandPresentationContext context)
        {
        }

        /// <summary>Lets the node add commands to a context menu that is opening.</summary>
        public void CreateContextMenu(CreateContextMenuRoutedEventArgs args) => OnCreateContextMenu(args);

        /// <summary>Called when a context menu is being created that is parented by this view model.</summary>
        protected virtual void OnCreateContextMenu(CreateContextMenuRoutedEventArgs args)
        {
        }

        /// <summary>Called by the host when a property of the model changes.</summary>
        public virtual void ModelPropertyChanged(Element modelElement, string propertyName, TransactionItem transactionItem)
        {
        }

        /// <summary>Raises <see cref="PropertyChanged"/>.</summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
