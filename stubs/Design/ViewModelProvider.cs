// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Design
{
    /// <summary>Gives the host the view model of each model type that a plug-in supports.</summary>
    public abstract class ViewModelProvider
    {
        private Dictionary<Type, Func<Element, NodeViewModel>> _factories;

        private Dictionary<Type, Func<Element, NodeViewModel>> Factories
        {
            get
            {
                if (_factories == null)
                {
                    _factories = new Dictionary<Type, Func<Element, NodeViewModel>>();
                    AddSupportedModels();
                }
                return _factories;
            }
        }

        /// <summary>Creates the view model of <paramref name="element"/>, or null for a model type that is not supported.</summary>
        public NodeViewModel CreateViewModel(Element element)
        {
            return Factories.TryGetValue(element.GetType(), out var create) ? create(element) : null;
        }

        /// <summary>Adds the supported model types.</summary>
        protected abstract void AddSupportedModels();

        /// <summary>Adds a model type and how its view model is created.</summary>
        protected void AddSupportedModel<TModel>(Func<TModel, NodeViewModel> createViewModel)
            where TModel : Element
        {
            _factories[typeof(TModel)] = e => createViewModel((TModel)e);
        }
    }

    /// <summary>Exports a <see cref="ViewModelProvider"/> for the given kind of diagram control.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportProvideViewModelsAttribute : ExportAttribute
    {
        /// <summary>Creates the attribute.</summary>
        public ExportProvideViewModelsAttribute(Type controlType)
            : base(typeof(ViewModelProvider))
        {
            ControlType = controlType;
        }

        /// <summary>Gets the kind of control whose view models the provider gives.</summary>
        public Type ControlType { get; }
    }

    /// <summary>Asks the selected nodes to add commands to a context menu.</summary>
    public sealed class CreateContextMenuRoutedEventArgs
    {
        /// <summary>Creates the arguments for a menu opened on <paramref name="viewModelSource"/>.</summary>
        public CreateContextMenuRoutedEventArgs(IViewModel viewModelSource)
        {
            ViewModelSource = viewModelSource;
        }

        /// <summary>Gets the view model that the menu was opened on.</summary>
        public IViewModel ViewModelSource { get; }

        /// <summary>Gets the commands of the menu.</summary>
        public List<Shell.ICommandEx> Commands { get; } = new List<Shell.ICommandEx>();

        /// <summary>Adds a command to the menu.</summary>
        public void Add(Shell.ICommandEx command) => Commands.Add(command);
    }

    /// <summary>The configuration pane's standard groups.</summary>
    public static class ConfigurationPaneCommands
    {
        /// <summary>The Behavior group.</summary>
        public static readonly Shell.ICommandEx BehaviorGroupCommand = new Shell.ShellRelayCommand
        {
            LabelTitle = "Behavior",
            UniqueId = "NI.ConfigurationPane:BehaviorGroup",
        };
    }
}

namespace NationalInstruments.VI.Design
{
    /// <summary>The VI diagram control: the diagram whose view models a provider gives.</summary>
    public sealed class VIDiagramControl
    {
    }
}
