using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.BlockDiagram;
using NationalInstruments.BlockDiagram.Design;
using NationalInstruments.Compiler;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Controls.VisualElements;
using NationalInstruments.Core;
using NationalInstruments.Core.ProductNaming;
using NationalInstruments.Design;
using NationalInstruments.DFIR.Design;
using NationalInstruments.Shell;
using NationalInstruments.Composition;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.References;
using NationalInstruments.VI;
using NationalInstruments.VI.Design;
using NationalInstruments.Gpib.SourceModel;
using NationalInstruments.Gpib.Plugin;

namespace NationalInstruments.Gpib.Design
{
	/// <summary>
	/// View model for the Gpib Read node.
	/// </summary>
	public sealed class GpibReadViewModel : NodeViewModel
	{
		#region Fields

		/// <summary>
		/// Prefix for each IO mode command UniqueId. It differs from the write node's prefix, so
		/// read and write commands get distinct ids.
		/// </summary>
		private const string GpibReadIoModeCommandsUniqueIdPrefix = @"NI.GpibReadIoModeCommands:GpibIoMode.";

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether the node uses asynchronous I/O (true) or synchronous I/O (false).
		/// </summary>
		public bool AsyncIo
		{
			// The value is read from the GpibRead model each time. The view model keeps no copy.
			get { return (bool)GetProperty<GpibRead>(e => e.AsyncIo); }
			set
			{
				// Each set opens its own transaction with purpose User. When called through
				// SetIoModeHelper it runs inside that helper's transaction.
				using (var transaction = TransactionManager.BeginTransaction(@"Set AsyncIO", TransactionPurpose.User))
				{
					Execute<GpibRead>(model =>
					{
						model.AsyncIo = value;
					});
					transaction.Commit();
				}
			}
		} 

		#endregion Properties
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref = "GpibReadViewModel"/> class.
		/// </summary>
		/// <param name="element">The model element.</param>
		public GpibReadViewModel(GpibRead element) : base(element)
		{
		}

		#endregion Constructors

        protected override ResourceUri ForegroundUri
        {
            // The class is sealed, so GetType() here is always GpibReadViewModel.
            get { return new ResourceUri(GetType(), @"resources/gpibread"); }
        }

		/// <summary>
		/// Initializes the command content provided by this node.
		/// </summary>
		/// <param name="context">The context with which to create the content.</param>
		public override void CreateCommandContent(ICommandPresentationContext context)
		{
			base.CreateCommandContent(context);
			// The nesting decides placement: the IO mode radio group sits inside the Behavior
			// group of the configuration pane.
			using (context.AddConfigurationPaneContent())
			{
				using (context.AddGroup(ConfigurationPaneCommands.BehaviorGroupCommand))
				{
					using (context.AddGroup(IoModeGroupCommand, RadioGroupLayoutFactory.ForConfigurationPane))
					{
						// The order of these two calls is the order of the entries in the group.
						context.Add(SetAsyncIoCommand);
						context.Add(SetSyncIoCommand);
					}
				}
			}
		}

		/// <summary>
		/// Adds the IO mode commands to the context menu of this node.
		/// </summary>
		/// <param name="args">The args.</param>
		protected override void OnCreateContextMenu(CreateContextMenuRoutedEventArgs args)
		{
			base.OnCreateContextMenu(args);
			// The commands are added only when the menu was opened on this node, not when another
			// view model raised it.
			if (args.ViewModelSource == this)
			{
				args.Add(SetAsyncIoCommand);
				args.Add(SetSyncIoCommand);
			}
		}

		/// <summary>
		/// Called when a property of the model changes.
		/// </summary>
		/// <param name="modelElement">Element owning the property</param>
		/// <param name="propertyName">Name of the property being changed</param>
		/// <param name="transactionItem">Information about the change</param>
		public override void ModelPropertyChanged(Element modelElement, string propertyName, TransactionItem transactionItem)
		{
			base.ModelPropertyChanged(modelElement, propertyName, transactionItem);
			// Uses nameof(AsyncIo) against the model's property name, so the GpibRead property
			// must keep this name for bindings to refresh after model edits or undo.
			if (propertyName == nameof(AsyncIo))
			{
				NotifyPropertyChanged(propertyName);
			}
		}

		#region IoMode

		/// <summary>
		/// Command delegate signature; parameter, host and site are not used by these handlers.
		/// </summary>
		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"parameter")]
		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"host")]
		private static void OnSetSyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
		{
			// Sets every selected read node to synchronous, in one shared transaction.
			GpibIoModeCommandHelpers.SetIoModeHelper<GpibReadViewModel>(selection, vm => vm.AsyncIo = false);
		}

		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"parameter")]
		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"host")]
		private static void OnSetAsyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
		{
			GpibIoModeCommandHelpers.SetIoModeHelper<GpibReadViewModel>(selection, vm => vm.AsyncIo = true);
		}

		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"parameter")]
		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"host")]
		private static bool OnCanSetSyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
		{
			// Sync is checked from the selected read nodes whose AsyncIo is false.
			// CommandHelpers.GetCheckedState decides how a mixed selection is shown.
			return GpibIoModeCommandHelpers.OnCanSetIoModeHelper<GpibReadViewModel>(parameter, selection, vm => vm != null && !vm.AsyncIo);
		}

		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"parameter")]
		[SuppressMessage(@"Microsoft.Style", @"CA1801:ReviewUnusedParameters", MessageId = @"host")]
		private static bool OnCanSetAsyncIo(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
		{
			// The mirror of the Sync check: Async is checked from the nodes whose AsyncIo is true.
			return GpibIoModeCommandHelpers.OnCanSetIoModeHelper<GpibReadViewModel>(parameter, selection, vm => vm != null && vm.AsyncIo);
		}


		/// <summary>
		/// The <see cref="ShellRelayCommand" /> for the IO mode group.
		/// This command is always created.
		/// </summary>
		public static readonly ICommandEx IoModeGroupCommand = new ShellRelayCommand
		{
			LabelTitle = LocalizedStrings.IoMode_Command_Name,
			UniqueId = GpibReadIoModeCommandsUniqueIdPrefix + nameof(IoModeGroupCommand)
		};

		/// <summary>
		/// The <see cref="ShellSelectionRelayCommand" /> displayed in the IO mode group to select asynchronous IO.
		/// This command is always created.
		/// </summary>
		public static readonly ICommandEx SetAsyncIoCommand = new ShellSelectionRelayCommand(OnSetAsyncIo, OnCanSetAsyncIo)
		{
			LabelTitle = LocalizedStrings.IoMode_Async_Name,
			UIType = @"checkBox",
			UniqueId = GpibReadIoModeCommandsUniqueIdPrefix + nameof(SetAsyncIoCommand),
			SupportsEmptySelection = false,
			SupportsMultipleSelection = true
		};
		
		/// <summary>
		/// The <see cref="ShellSelectionRelayCommand" /> displayed in the IO mode group to select synchronous IO.
		/// This command is always created.
		/// </summary>
		public static readonly ICommandEx SetSyncIoCommand = new ShellSelectionRelayCommand(OnSetSyncIo, OnCanSetSyncIo)
		{
			LabelTitle = LocalizedStrings.IoMode_Sync_Name,
			UIType = @"checkBox",
			UniqueId = GpibReadIoModeCommandsUniqueIdPrefix + nameof(SetSyncIoCommand),
			SupportsEmptySelection = false,
			SupportsMultipleSelection = true
		};
 

		#endregion IoMode	
	}
}
