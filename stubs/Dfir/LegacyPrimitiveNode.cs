// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using NationalInstruments.CommonModel;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;

namespace NationalInstruments.NativeTarget.Compiler.Dfir
{
    /// <summary>A legacy primitive: the node that the runtime executes.</summary>
    public sealed class LegacyPrimitiveNode : Node
    {
        internal LegacyPrimitiveNode(Diagram diagram, int resourceId, TypeSpecificPrimitiveData typeSpecificData)
            : base(diagram)
        {
            ResourceId = resourceId;
            TypeSpecificData = typeSpecificData;
        }

        /// <summary>Gets the resource id of the primitive that the runtime executes.</summary>
        public int ResourceId { get; }

        /// <summary>Gets the primitive's type-specific data.</summary>
        public TypeSpecificPrimitiveData TypeSpecificData { get; }

        /// <summary>Gets the attributes handed to the runtime with the primitive.</summary>
        public IList<KeyValuePair<string, object>> Attributes { get; } = new List<KeyValuePair<string, object>>();

        internal Terminal AddTerminal(CommonPluginNodeTerminalInfo info) => AddTerminal(info.Name, info.Direction, info.DataType);

        /// <inheritdoc />
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            var copy = new LegacyPrimitiveNode((Diagram)newParentNode, ResourceId, TypeSpecificData);
            foreach (var terminal in Terminals)
            {
                copy.AddTerminal(terminal.Name, terminal.Direction, terminal.DataType);
            }
            foreach (var attribute in Attributes)
            {
                copy.Attributes.Add(attribute);
            }
            return copy;
        }
    }

    /// <summary>Decomposes plug-in primitives into legacy primitives.</summary>
    public static class LegacyPrimitiveDecomposition
    {
        /// <summary>
        /// Puts into <paramref name="diagram"/> the legacy primitive that <paramref name="pluginNode"/> stands for, with one
        /// terminal for each entry of <paramref name="terminalData"/>, each associated with the plug-in node's terminal at the same index.
        /// </summary>
        public static LegacyPrimitiveNode CreateLegacyPrimitiveFromPluginPrimitive(
            this PluginNode pluginNode,
            Diagram diagram,
            DecompositionTerminalAssociator terminalAssociator,
            TypeSpecificPrimitiveData typeSpecificData,
            IReadOnlyList<CommonPluginNodeTerminalInfo> terminalData,
            int resourceId)
        {
            if (terminalData.Count != pluginNode.Terminals.Count)
            {
                throw new InvalidOperationException(
                    $"Resource {resourceId}: {terminalData.Count} terminals for a node that has {pluginNode.Terminals.Count}.");
            }
            for (int i = 0; i < terminalData.Count; i++)
            {
                var terminal = pluginNode.Terminals[i];
                if (terminal.Direction != terminalData[i].Direction || terminal.DataType != terminalData[i].DataType)
                {
                    throw new InvalidOperationException(
                        $"Resource {resourceId}: terminal {i} is {terminalData[i].Direction} {terminalData[i].DataType}, the node's is {terminal}.");
                }
            }

            var legacyPrimitive = new LegacyPrimitiveNode(diagram, resourceId, typeSpecificData);
            for (int i = 0; i < terminalData.Count; i++)
            {
                terminalAssociator.AssociateTerminals(pluginNode.Terminals[i], legacyPrimitive.AddTerminal(terminalData[i]));
            }
            return legacyPrimitive;
        }
    }
}
