// The host's part: composes the GPIB plug-in, opens a VI file, shows and compiles its nodes, and saves it.
// Usage: dotnet run --project example -- <vi-file> [--sync | --async] [--out <vi-file>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using NationalInstruments.Composition;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.Gpib.Design;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.VI.Design;
using NationalInstruments.VI.SourceModel;

// With no arguments, the program prints usage and exits with code 1 before any plug-in is loaded.
if (args.Length == 0)
{
    Console.Error.WriteLine("usage: example <vi-file> [--sync | --async] [--out <vi-file>]");
    return 1;
}
// The host is built from the plug-in assembly, and its string resources are looked up under the
// same name.
var host = new CompositionHost(Assembly.Load("NationalInstruments.Gpib.Plugin"));
var strings = host.GetResources("NationalInstruments.Gpib.Plugin");
var sourceFile = host.CreateSourceFile();
VirtualInstrument vi;
try
{
    // Only unreadable or malformed files are caught here and mapped to exit code 2; any other
    // exception still propagates.
    vi = sourceFile.Load(args[0]);
}
catch (Exception e) when (e is InvalidDataException || e is FormatException || e is XmlException || e is IOException)
{
    Console.Error.WriteLine($"Cannot open {args[0]}: {e.Message}");
    return 2;
}

// Single() throws unless exactly one provider is registered for the diagram control.
var provider = host.GetViewModelProviders(typeof(VIDiagramControl)).Single();
var viewModels = vi.Nodes.Select(provider.CreateViewModel).ToList();
var site = new DocumentEditSite(vi, host);
// If both flags are given, --sync wins; mode holds a resource key, not the displayed label.
string mode = args.Contains("--sync") ? "IoMode_Sync_Name" : args.Contains("--async") ? "IoMode_Async_Name" : null;
if (mode != null)
{
    // Only GPIB read and write view models are selected, so other nodes are left out of the
    // command.
    site.Selection = viewModels.Where(vm => vm is GpibReadViewModel || vm is GpibWriteViewModel).ToList();
    var raised = new List<string>();
    // Handlers are attached to every view model before the command runs, so any "AsyncIo" change
    // it triggers is recorded by the sender's type name.
    viewModels.ForEach(vm => vm.PropertyChanged += (sender, e) => { if (e.PropertyName == "AsyncIo") raised.Add(sender.GetType().Name); });
    // The command is found by its localized label, so the key from the resource file must match
    // the label the plug-in registered.
    site.ExecuteSelectionCommand(strings.GetString(mode));
    Console.WriteLine($"Executed {strings.GetString(mode)} on {site.Selection.Count} nodes; \"AsyncIo\" raised by: {(raised.Count > 0 ? string.Join(", ", raised) : "none")}");
}

Console.WriteLine($"{strings.GetString("IoMode_Command_Name")} labels: {strings.GetString("IoMode_Async_Name")}, {strings.GetString("IoMode_Sync_Name")}");
foreach (var viewModel in viewModels)
{
    var node = (Node)viewModel.Model;
    // The icon stream is opened only to report its byte length and is disposed at the end of each
    // iteration.
    using var icon = viewModel.Icon.Open();
    Console.WriteLine($"{node.XmlElementName.LocalName}: {viewModel.GetType().Name}, icon {viewModel.Icon} ({icon.Length} bytes), bounds {node.Bounds}");
    foreach (var terminal in node.Terminals)
    {
        // Only input terminals show the value they take when unwired, formatted by Show.
        string unwired = terminal.Direction == NationalInstruments.CommonModel.Direction.Input ? $" = {Show(node.GetDefaultValueForTerminal(terminal))}" : string.Empty;
        Console.WriteLine($"    {terminal.Direction,-6} {terminal.Name} at {terminal.Hotspot}{unwired}");
    }
    var pane = new CommandPresentationContext();
    // The view model fills the pane's tree, which ShowContent then walks from its root.
    viewModel.CreateCommandContent(pane);
    ShowContent(pane.Root, "    ", viewModel);
    var menu = new CreateContextMenuRoutedEventArgs(viewModel);
    viewModel.CreateContextMenu(menu);
    if (menu.Commands.Count > 0)
    {
        Console.WriteLine($"    context menu: {string.Join(", ", menu.Commands.Select(c => c.LabelTitle))}");
    }
    // Each node is compiled on its own, and its legacy primitive's attributes are appended as
    // key=value pairs.
    var compiled = DfirCompiler.Compile(node);
    var legacy = compiled.LegacyPrimitive;
    Console.WriteLine($"    DFIR {compiled.Primitive.GetType().Name} ({compiled.Strategy}) -> legacy primitive {legacy.ResourceId} \"{legacy.TypeSpecificData.FriendlyName}\" ({legacy.TypeSpecificData.PrimitiveGroup}), {legacy.Terminals.Count} terminals"
        + string.Concat(legacy.Attributes.Select(a => $", {a.Key}={a.Value}")));
}

int outIndex = Array.IndexOf(args, "--out");
// --out without a following path is ignored, and the file is not saved.
if (outIndex >= 0 && outIndex + 1 < args.Length)
{
    sourceFile.Save(vi, args[outIndex + 1]);
    Console.WriteLine($"Saved {args[outIndex + 1]}");
}
return 0;

// Prints the command content as the host lays it out: the configuration pane, its groups and their commands checked on the node.
void ShowContent(CommandContent content, string indent, IViewModel viewModel)
{
    foreach (var child in content.Children)
    {
        if (child.Command is ShellSelectionRelayCommand command)
        {
            var parameter = new CheckableCommandParameter();
            // IsChecked is read from the parameter after CanExecute, with the current view model
            // as the only selection.
            command.CanExecute(parameter, new[] { viewModel }, host, site);
            Console.WriteLine($"{indent}command {command.LabelTitle}: checked {parameter.IsChecked}");
        }
        else
        {
            // An entry with no command is reported as the configuration pane; a non-null layout
            // marks a radio group.
            Console.WriteLine(indent + (child.Command == null ? "configuration pane" : $"group {child.Command.LabelTitle}") + (child.Layout != null ? " (radio group)" : string.Empty));
        }
        // Children are printed two spaces deeper than their parent.
        ShowContent(child, indent + "  ", viewModel);
    }
}

// Arrays print bracketed, so new[] { 1, 2 } gives "[1, 2]"; strings are quoted, and anything else
// uses ToString.
static string Show(object value) => value switch
{
    Array array => $"[{string.Join(", ", array.Cast<object>())}]",
    string text => $"\"{text}\"",
    _ => value.ToString(),
};
