// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.NativeTarget.Compiler.Dfir;

namespace NationalInstruments.Compiler
{
    /// <summary>What the compile of one source-model node gives.</summary>
    public sealed record CompiledNode(
        SourceModel.Node Node,
        PluginNode Primitive,
        DecomposeStrategy Strategy,
        LegacyPrimitiveNode LegacyPrimitive,
        DecompositionTerminalAssociator TerminalAssociator);

    /// <summary>The host's compiler: source-model node, then its DFIR primitive, then the legacy primitive.</summary>
    public static class DfirCompiler
    {
        /// <summary>
        /// Builds the node's DFIR primitive into a diagram, checks that its terminals agree with the node's in order,
        /// direction and type (a mismatch is a compile error), and decomposes it.
        /// </summary>
        public static CompiledNode Compile(SourceModel.Node node)
        {
            var provider = node as IDfirBuilderNodeProvider
                ?? throw new InvalidOperationException($"Compile error: {node.GetType().Name} builds no DFIR node.");
            var sourceTerminals = node.Terminals.ToList();
            var terminalInfo = new PluginNodeTerminalInfo(sourceTerminals
                .Select(t => new CommonPluginNodeTerminalInfo { Name = t.Name, Direction = t.Direction, DataType = t.DataType })
                .ToList());

            var dfirDiagram = new Diagram();
            var primitive = (PluginNode)provider.BuildDfirNode(terminalInfo, null).Copy(dfirDiagram, new NodeCopyInfo());
            var name = node.GetType().Name;
            if (primitive.Terminals.Count != sourceTerminals.Count)
            {
                throw new InvalidOperationException(
                    $"Compile error: {name} has {sourceTerminals.Count} terminals, its primitive {primitive.Terminals.Count}.");
            }
            for (int i = 0; i < sourceTerminals.Count; i++)
            {
                var source = sourceTerminals[i];
                var target = primitive.Terminals[i];
                if (source.Direction != target.Direction || source.DataType != target.DataType)
                {
                    throw new InvalidOperationException(
                        $"Compile error: {name} terminal {i} \"{source.Name}\" is {source.Direction} {source.DataType}, its primitive's is {target}.");
                }
            }

            var strategy = primitive.DecomposeWhen(null);
            var decomposed = new Diagram();
            var associator = new DecompositionTerminalAssociator();
            primitive.DecomposeAsync(decomposed, associator, null, default).GetAwaiter().GetResult();
            var legacy = decomposed.Nodes.OfType<LegacyPrimitiveNode>().Single();
            return new CompiledNode(node, primitive, strategy, legacy, associator);
        }
    }
}
