/*
 * Tests the plug-in's design-time behavior as the host composes it: the exported namespace schema
 * and strings, per-node view models and icons, the I/O mode commands with their checked state,
 * context menu and configuration pane. Most tests open the sample VI through Host and make view
 * models with Host.ViewModels; the others build lone nodes with Create(null). CheckedState runs a
 * command's CanExecute over a selection and reads back the checked state it reports.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NationalInstruments.Compiler;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.Gpib.Design;
using NationalInstruments.Gpib.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel.Persistence;
using Xunit;

namespace Gpib.Plugin.Tests
{
    public class DesignTests
    {
        [Fact]
        public void Composition_GivesTheSchemaTheStringsAndTheDiagramsViewModelProvider()
        {
            var schema = Assert.Single(Host.Composition.GetExportedValues<NamespaceSchema>());
            Assert.Equal("http://www.ni.com/Gpib", schema.NamespaceName);
            // With this schema, XmlSourceFile.Load accepts stamps from 17.0.0f0 through 19.5.0f0;
            // a stamp of 16.0.0f0 compares lower at the first part, 16 against 17, so loading
            // throws.
            Assert.Equal("19.5.0f0", schema.Version.ToString());
            Assert.Equal("17.0.0f0", schema.OldestCompatibleVersion.ToString());
            Assert.IsType<GpibViewModelProvider>(Host.ViewModels);

            var strings = Host.Composition.GetResources("NationalInstruments.Gpib.Plugin");
            Assert.Equal("I/O Mode", strings.GetString("IoMode_Command_Name"));
            Assert.Equal("Asynchronous", strings.GetString("IoMode_Async_Name"));
            Assert.Equal("Synchronous", strings.GetString("IoMode_Sync_Name"));
        }

        [Fact]
        public void EachNode_GetsItsOwnViewModel_WithAnIconThatResolves()
        {
            var vi = Host.OpenSample();
            var provider = Host.ViewModels;

            // Each node gets a fresh view model whose type name is the node's type name plus
            // ViewModel and whose Model is that same node.
            var icons = vi.Nodes.Select(node =>
            {
                var viewModel = provider.CreateViewModel(node);
                Assert.Equal(node.GetType().Name + "ViewModel", viewModel.GetType().Name);
                Assert.Same(node, viewModel.Model);
                using var image = viewModel.Icon.Open();
                Assert.True(image.Length > 0);
                return viewModel.Icon.Path;
            }).ToList();
            // Nodes that share an icon path count once, so this is a count of distinct paths, not
            // of nodes.
            Assert.Equal(41, icons.Distinct().Count());
        }

        [Fact]
        public void SynchronousCommand_OnReadAndWrite_SetsBothInOneTransaction()
        {
            var vi = Host.OpenSample();
            var read = (GpibReadViewModel)Host.ViewModels.CreateViewModel(vi.Node<GpibRead>());
            var write = (GpibWriteViewModel)Host.ViewModels.CreateViewModel(vi.Node<GpibWrite>());
            var raised = new List<object>();
            // Only AsyncIo changes are recorded, in raise order, so the later assertion also
            // checks that read was updated before write.
            PropertyChangedEventHandler record = (sender, e) => { if (e.PropertyName == "AsyncIo") raised.Add(sender); };
            read.PropertyChanged += record;
            write.PropertyChanged += record;
            var site = new DocumentEditSite(vi, Host.Composition) { Selection = new IViewModel[] { read, write } };

            site.ExecuteSelectionCommand("Synchronous");

            Assert.False(read.AsyncIo);
            Assert.False(write.AsyncIo);
            // TransactionManager commits a transaction begun inside another only through the outer
            // one, so one committed transaction means both changes were grouped.
            var transaction = Assert.Single(vi.TransactionManager.CommittedTransactions);
            // Items hold the model nodes, not their view models, because elements record their own
            // property changes.
            Assert.Equal(new object[] { vi.Node<GpibRead>(), vi.Node<GpibWrite>() }, transaction.Items.Select(i => i.Element));
            Assert.Equal(new object[] { read, write }, raised);
            // The new mode must also reach the compiled primitive's attribute, not just the model.
            Assert.Equal(false, DfirCompiler.Compile(vi.Node<GpibRead>()).LegacyPrimitive.Attributes.Single(a => a.Key == "aIO").Value);
            Assert.True(CheckedState(GpibReadViewModel.SetSyncIoCommand, read));
            Assert.False(CheckedState(GpibWriteViewModel.SetAsyncIoCommand, write));
        }

        [Fact]
        public void CheckedState_FollowsTheSelection()
        {
            var first = new GpibReadViewModel(GpibRead.Create(null));
            var second = new GpibReadViewModel(GpibRead.Create(null));
            // Fresh nodes are asynchronous: both report the async command as checked.
            Assert.True(CheckedState(GpibReadViewModel.SetAsyncIoCommand, first, second));

            second.AsyncIo = false;

            // With the selection disagreeing, both commands report null, the mixed state, rather
            // than true or false.
            Assert.Null(CheckedState(GpibReadViewModel.SetAsyncIoCommand, first, second));
            Assert.Null(CheckedState(GpibReadViewModel.SetSyncIoCommand, first, second));
            Assert.True(CheckedState(GpibReadViewModel.SetSyncIoCommand, second));
        }

        [Fact]
        public void ContextMenu_GetsTheIoModeCommands_OnlyWhenOpenedOnTheNodeItself()
        {
            var write = new GpibWriteViewModel(GpibWrite.Create(null));
            var other = new GpibReadViewModel(GpibRead.Create(null));

            var onNode = new CreateContextMenuRoutedEventArgs(write);
            write.CreateContextMenu(onNode);
            var elsewhere = new CreateContextMenuRoutedEventArgs(other);
            // Here the menu is opened on another node's view model, so write must add nothing.
            write.CreateContextMenu(elsewhere);

            Assert.Equal(new[] { GpibWriteViewModel.SetAsyncIoCommand, GpibWriteViewModel.SetSyncIoCommand }, onNode.Commands);
            Assert.Empty(elsewhere.Commands);
        }

        [Fact]
        public void ConfigurationPane_HoldsTheBehaviorGroup_WithTheIoModeRadioGroup()
        {
            var context = new CommandPresentationContext();
            new GpibReadViewModel(GpibRead.Create(null)).CreateCommandContent(context);

            var pane = Assert.Single(context.Root.Children);
            var behavior = Assert.Single(pane.Children);
            Assert.Same(ConfigurationPaneCommands.BehaviorGroupCommand, behavior.Command);
            var ioMode = Assert.Single(behavior.Children);
            Assert.Equal("I/O Mode", ioMode.Command.LabelTitle);
            Assert.Same(RadioGroupLayoutFactory.ForConfigurationPane, ioMode.Layout);
            Assert.Equal(new[] { "Asynchronous", "Synchronous" }, ioMode.Children.Select(c => c.Command.LabelTitle));
        }

        private static bool? CheckedState(ICommandEx command, params IViewModel[] selection)
        {
            // CanExecute writes the checked state into this parameter; IsChecked stays a nullable
            // bool so a mixed selection can give null.
            var parameter = new CheckableCommandParameter();
            Assert.True(((ShellSelectionRelayCommand)command).CanExecute(parameter, selection, Host.Composition, null));
            return parameter.IsChecked;
        }
    }
}
