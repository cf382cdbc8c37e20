using System.Collections.Generic;
using Microsoft.Win32;
using NationalInstruments.Composition;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.Gpib.SourceModel;
using NationalInstruments.Gpib.Plugin;
using NationalInstruments.Linq;
using NationalInstruments.Models;
using NationalInstruments.NETModel;
using NationalInstruments.Restricted;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.UI;
using NationalInstruments.VI.SourceModel;

namespace NationalInstruments.Gpib.Design
{
    /// <summary>
    /// ViewModel for GpibWrite
    /// </summary>
    public sealed class GpibWriteViewModel : NodeViewModel
    {
        /// <summary>
        /// UniqueId prefix to all IO mode commands related to this ViewModel.
        /// </summary>
        private const string GpibWriteIoModeCommandsUniqueIdPrefix = "NI.GpibWriteIoModeCommands:GpibIoMode.";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">The model we are configuring.</param>
        public GpibWriteViewModel(GpibWrite element)
            : base(element)
        {
        }
        
        /// <summary>
        /// Gets a uri to the connector pane background image
        /// </summary>
        protected override ResourceUri ForegroundUri => new ResourceUri(typeof(GpibWriteViewModel), "resources/gpibwrite");
        
        /// <summary>
        /// Asynchronous IO mode (true) vs. Synchronous IO Mode (false).
        /// </summary>
        public bool AsyncIo
        {
            // The value is read from the GpibWrite model on each access.
            get
            {
                // The cast assumes the model property holds a bool.
                return (bool)this.GetProperty((GpibWrite e) => e.AsyncIo);
            }
            // Setting from code goes through a transaction so that the change can be undone.
            set
            {
                // Opened with purpose Other, where the read node's setter uses User. Calls through
                // SetIoModeHelper run inside the helper's outer transaction.
                using (var trans = this.TransactionManager.BeginTransaction("Set AsyncIO", TransactionPurpose.Other))
                {
                    // The write is applied to the underlying GpibWrite model, not to a field of
                    // this view model.
                    Execute((GpibWrite model) =>
                    {
                        model.AsyncIo = value;
                    });
                    // Commit runs only after the model assignment has returned.
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the items to show in the configuration pane.
        /// </summary>
        public override void CreateCommandContent(ICommandPresentationContext context)
        {
            // Base content is created first, so the IO mode group comes after it.
            base.CreateCommandContent(context);
            // The nesting decides placement: the IO mode radio group sits inside the Behavior
            // group of the configuration pane.
            using (context.AddConfigurationPaneContent())
            {
                using (context.AddGroup(ConfigurationPaneCommands.BehaviorGroupCommand))
                {
                    // The radio group layout shows Async and Sync as two choices of one group.
                    using (context.AddGroup(IoModeGroupCommand, RadioGroupLayoutFactory.ForConfigurationPane))
                    {
                         // Async is listed before Sync, the same order as in the context menu
                         // below.
                         context.Add(SetAsyncIoCommand);
                         context.Add(SetSyncIoCommand);
                    }
                }
            }
        }
        
        /// <summary>
        /// Called when a context menu is being created that is parented by this ViewModel.
        /// </summary>
        /// <param name="args">Arguments for the event.</param>
        protected override void OnCreateContextMenu(CreateContextMenuRoutedEventArgs args)
        {
            // Base menu items are added before the IO mode commands.
            base.OnCreateContextMenu(args);
            // Only add the IO Mode commands when the context menu was opened on this node itself
            if (args.ViewModelSource == this)
            {
                // The same static command instances as the configuration pane, so both places
                // share state and handlers.
                args.Add(SetAsyncIoCommand);
                args.Add(SetSyncIoCommand);
            }
        }

        /// <summary>
        /// Notifies the view model that a model property has changed.
        /// </summary>
        /// <param name="modelElement">The model element that changed.</param>
        /// <param name="propertyName">Name of the changing property.</param>
        /// <param name="transactionItem">The transaction item object.</param>
        public override void ModelPropertyChanged(Element modelElement, string propertyName, TransactionItem transactionItem)
        {
            // The base class handles every property before the AsyncIo check.
            base.ModelPropertyChanged(modelElement, propertyName, transactionItem);
            // The model property name must match nameof(AsyncIo), or views bound to AsyncIo will
            // not refresh after undo or model edits.
            if (propertyName == nameof(AsyncIo))
            {
                // Raised under the view model's name, which equals the model's name here.
                NotifyPropertyChanged(propertyName);
            }
        }
        #region IO Mode Commands & Determiners

        /// <summary>
        /// Gets the menu command for choosing an IoMode.
        /// </summary>
        public static readonly ICommandEx IoModeGroupCommand = new ShellRelayCommand
        {
            LabelTitle = LocalizedStrings.IoMode_Command_Name,
            UniqueId = GpibWriteIoModeCommandsUniqueIdPrefix + nameof(IoModeGroupCommand)
        };

        /// <summary>
        /// Gets the menu command for setting the IO mode to be asynchronous.
        /// </summary>
        public static readonly ICommandEx SetAsyncIoCommand = new ShellSelectionRelayCommand(OnSetAsyncIo, OnCanSetAsyncIo)
        {
            LabelTitle = LocalizedStrings.IoMode_Async_Name,
            UIType = "checkBox",
            UniqueId = GpibWriteIoModeCommandsUniqueIdPrefix + nameof(SetAsyncIoCommand),
            SupportsEmptySelection = false,
            SupportsMultipleSelection = true
        };

        /// <summary>
        /// Gets the menu command for setting the IO mode to be synchronous.
        /// </summary>
        public static readonly ICommandEx SetSyncIoCommand = new ShellSelectionRelayCommand(OnSetSyncIo, OnCanSetSyncIo)
        {
            LabelTitle = LocalizedStrings.IoMode_Sync_Name,
            UIType = "checkBox",
            UniqueId = GpibWriteIoModeCommandsUniqueIdPrefix + nameof(SetSyncIoCommand),
            SupportsEmptySelection = false,
            SupportsMultipleSelection = true
        };

        /// <summary>
        /// Called when the SetSyncIo command is executed.
        /// </summary>
        private static void OnSetSyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            // Sets every selected write node to synchronous, in one shared transaction.
            GpibIoModeCommandHelpers.SetIoModeHelper<GpibWriteViewModel>(selection, vm => vm.AsyncIo = false);
        }

        /// <summary>
        /// Called when the SetAsyncIo command is executed.
        /// </summary>
        private static void OnSetAsyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            // Sets every selected write node to asynchronous, in one shared transaction.
            GpibIoModeCommandHelpers.SetIoModeHelper<GpibWriteViewModel>(selection, vm => vm.AsyncIo = true);
        }

        /// <summary>
        /// Called when the SetSyncIo command is queried for CanExecute.
        /// Used to set IsChecked state and return value.
        /// </summary>
        private static bool OnCanSetSyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            // Sync is checked from the selected write nodes whose AsyncIo is false. The handler
            // always returns true.
            return GpibIoModeCommandHelpers.OnCanSetIoModeHelper<GpibWriteViewModel>(parameter, selection, vm => vm != null && !vm.AsyncIo);
        }

        /// <summary>
        /// Called when the SetAsyncIo command is queried for CanExecute.
        /// Used to set IsChecked state and return value.
        /// </summary>
        private static bool OnCanSetAsyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            // Async is checked from the selected write nodes whose AsyncIo is true. The handler
            // always returns true.
            return GpibIoModeCommandHelpers.OnCanSetIoModeHelper<GpibWriteViewModel>(parameter, selection, vm => vm != null && vm.AsyncIo);
        }

        #endregion // IO Mode Commands & Determiners
    }
}
