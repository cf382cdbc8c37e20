// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.VI.SourceModel;

namespace NationalInstruments.Shell
{
    /// <summary>A command that the shell shows.</summary>
    public interface ICommandEx
    {
        /// <summary>Gets the command's label.</summary>
        string LabelTitle { get; }

        /// <summary>Gets the command's unique id.</summary>
        string UniqueId { get; }
    }

    /// <summary>A command that only groups or labels other commands.</summary>
    public class ShellRelayCommand : ICommandEx
    {
        /// <inheritdoc />
        public string LabelTitle { get; set; }

        /// <inheritdoc />
        public string UniqueId { get; set; }

        /// <summary>Gets or sets how the command is shown, such as "checkBox".</summary>
        public string UIType { get; set; }
    }

    /// <summary>A command executed on the selected view models.</summary>
    public sealed class ShellSelectionRelayCommand : ShellRelayCommand
    {
        private readonly Action<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite> _execute;
        private readonly Func<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite, bool> _canExecute;

        /// <summary>Creates the command.</summary>
        public ShellSelectionRelayCommand(
            Action<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite> execute,
            Func<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>Gets or sets whether the command applies to an empty selection.</summary>
        public bool SupportsEmptySelection { get; set; }

        /// <summary>Gets or sets whether the command applies to a selection of several view models.</summary>
        public bool SupportsMultipleSelection { get; set; }

        /// <summary>Queries the command for <paramref name="selection"/>; a checkable parameter gets the checked state.</summary>
        public bool CanExecute(ICommandParameter parameter, IReadOnlyCollection<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            if ((selection.Count == 0 && !SupportsEmptySelection) || (selection.Count > 1 && !SupportsMultipleSelection))
            {
                return false;
            }
            return _canExecute(parameter, selection, host, site);
        }

        /// <summary>Executes the command on <paramref name="selection"/> when it can be.</summary>
        public void Execute(ICommandParameter parameter, IReadOnlyCollection<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            if (CanExecute(parameter, selection, host, site))
            {
                _execute(parameter, selection, host, site);
            }
        }
    }

    /// <summary>Where commands add their content: the configuration pane, its groups and their commands.</summary>
    public interface ICommandPresentationContext
    {
        /// <summary>Opens the configuration pane's content until disposed.</summary>
        IDisposable AddConfigurationPaneContent();

        /// <summary>Opens a group until disposed.</summary>
        IDisposable AddGroup(ICommandEx command);

        /// <summary>Opens a group with a layout until disposed.</summary>
        IDisposable AddGroup(ICommandEx command, RadioGroupLayoutFactory layoutFactory);

        /// <summary>Adds a command to the open group.</summary>
        void Add(ICommandEx command);
    }

    /// <summary>One entry of presented command content.</summary>
    public sealed class CommandContent
    {
        /// <summary>Gets the command, or null for the configuration pane itself.</summary>
        public ICommandEx Command { get; init; }

        /// <summary>Gets the group's layout, if any.</summary>
        public RadioGroupLayoutFactory Layout { get; init; }

        /// <summary>Gets the entries inside this one.</summary>
        public List<CommandContent> Children { get; } = new List<CommandContent>();
    }

    /// <summary>The host's presentation context: records what the view models add.</summary>
    public sealed class CommandPresentationContext : ICommandPresentationContext
    {
        private readonly Stack<CommandContent> _open = new Stack<CommandContent>();

        /// <summary>Creates an empty context.</summary>
        public CommandPresentationContext()
        {
            _open.Push(Root);
        }

        /// <summary>Gets the recorded content.</summary>
        public CommandContent Root { get; } = new CommandContent();

        /// <inheritdoc />
        public IDisposable AddConfigurationPaneContent() => Open(new CommandContent());

        /// <inheritdoc />
        public IDisposable AddGroup(ICommandEx command) => Open(new CommandContent { Command = command });

        /// <inheritdoc />
        public IDisposable AddGroup(ICommandEx command, RadioGroupLayoutFactory layoutFactory) => Open(new CommandContent { Command = command, Layout = layoutFactory });

        /// <inheritdoc />
        public void Add(ICommandEx command) => _open.Peek().Children.Add(new CommandContent { Command = command });

        private IDisposable Open(CommandContent content)
        {
            _open.Peek().Children.Add(content);
            _open.Push(content);
            return new Closer(() => _open.Pop());
        }

        private sealed class Closer : IDisposable
        {
            private readonly Action _close;

            public Closer(Action close) => _close = close;

            public void Dispose() => _close();
        }
    }

    /// <summary>The editing site of a document: its selection and the commands executed on it.</summary>
    public sealed class DocumentEditSite
    {
        /// <summary>Creates the site of <paramref name="document"/>.</summary>
        public DocumentEditSite(VirtualInstrument document, ICompositionHost host)
        {
            Document = document;
            Host = host;
        }

        /// <summary>Gets the document.</summary>
        public VirtualInstrument Document { get; }

        /// <summary>Gets the composition host.</summary>
        public ICompositionHost Host { get; }

        /// <summary>Gets or sets the selected view models.</summary>
        public IReadOnlyCollection<IViewModel> Selection { get; set; } = Array.Empty<IViewModel>();

        /// <summary>
        /// Executes a menu choice on the selection as the shell does: in one transaction, every distinct command with the
        /// label <paramref name="labelTitle"/> that the selected nodes put into their context menus.
        /// </summary>
        public void ExecuteSelectionCommand(string labelTitle)
        {
            var commands = Selection.OfType<NodeViewModel>()
                .SelectMany(vm =>
                {
                    var menu = new CreateContextMenuRoutedEventArgs(vm);
                    vm.CreateContextMenu(menu);
                    return menu.Commands;
                })
                .OfType<ShellSelectionRelayCommand>()
                .Where(c => c.LabelTitle == labelTitle)
                .Distinct()
                .ToList();
            using (var transaction = Document.TransactionManager.BeginTransaction(labelTitle, TransactionPurpose.User))
            {
                foreach (var command in commands)
                {
                    command.Execute(null, Selection, Host, this);
                }
                transaction.Commit();
            }
        }
    }
}

namespace NationalInstruments.Controls.Shell
{
    /// <summary>Lays a group's commands out as radio buttons.</summary>
    public sealed class RadioGroupLayoutFactory
    {
        /// <summary>Gets the layout for the configuration pane.</summary>
        public static RadioGroupLayoutFactory ForConfigurationPane { get; } = new RadioGroupLayoutFactory();
    }
}
