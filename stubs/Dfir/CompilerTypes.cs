// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using NationalInstruments.Dfir.Plugin;

namespace NationalInstruments.Compiler
{
    /// <summary>Lets a compile be cancelled.</summary>
    public readonly struct CompileCancellationToken
    {
    }

    /// <summary>Help that the compiler gives a source-model node that builds its DFIR node.</summary>
    public interface IPluginNodeDfirBuilderHelper
    {
    }

    /// <summary>A source-model node that builds its own DFIR node.</summary>
    public interface IDfirBuilderNodeProvider
    {
        /// <summary>Builds the node's DFIR node.</summary>
        NationalInstruments.Dfir.Node BuildDfirNode(PluginNodeTerminalInfo terminalInfo, IPluginNodeDfirBuilderHelper helper);
    }
}

namespace NationalInstruments.Compiler.SemanticAnalysis
{
    /// <summary>The target a compile is for.</summary>
    public interface ISemanticAnalysisTargetInfo
    {
    }
}
