// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Threading.Tasks;
using NationalInstruments.Compiler;
using NationalInstruments.Compiler.SemanticAnalysis;

namespace NationalInstruments.Dfir.Plugin
{
    /// <summary>When the compiler decomposes a plug-in node.</summary>
    public enum DecomposeStrategy
    {
#pragma warning disable CS1591
        Always,
        DecomposeAlways,
        BeforeDiagramResolution,
        CreateLowerLevelNodesInPlace,
        DuringCompilation,
        DuringDecomposition,
        EditTime,
        LegacyPrimitive,
        OnSimulation,
        PlatformIndependent,
#pragma warning restore CS1591
    }

    /// <summary>A DFIR node that a plug-in provides and that the compiler decomposes into lower-level nodes.</summary>
    public abstract class PluginNode : Node
    {
        /// <summary>Creates the node with the terminals that <paramref name="terminalInfo"/> describes, in order.</summary>
        protected PluginNode(Diagram diagram, PluginNodeTerminalInfo terminalInfo)
            : base(diagram)
        {
            foreach (var terminal in terminalInfo.Terminals)
            {
                AddTerminal(terminal.Name, terminal.Direction, terminal.DataType);
            }
        }

        /// <summary>Creates a copy of <paramref name="nodeToCopy"/> in <paramref name="newParentDiagram"/>.</summary>
        protected PluginNode(Diagram newParentDiagram, PluginNode nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram)
        {
            foreach (var terminal in nodeToCopy.Terminals)
            {
                AddTerminal(terminal.Name, terminal.Direction, terminal.DataType);
            }
        }

        /// <summary>Tells when the node is decomposed.</summary>
        public abstract DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo);

        /// <summary>Puts the node's lower-level equivalent into <paramref name="diagram"/>.</summary>
        public abstract Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, ISemanticAnalysisTargetInfo targetInfo, CompileCancellationToken cancellationToken);
    }
}
