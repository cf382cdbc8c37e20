using System.Collections.Generic;
using NationalInstruments.CommonModel;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using NationalInstruments.VI.Dfir;

namespace NationalInstruments.Gpib.Dfir
{
    /// <summary>
    /// Represents the Gpib Clear plugin primitive.
    /// </summary>
    public sealed class GpibClearPrimitive : PluginNode
    {
        /// <summary>
        /// Shared by ResourceId, the type-specific data and decomposition, so all three always
        /// report the same id. Keep it declared above _primitiveData, because static initializers
        /// run in textual order.
        /// </summary>
        private static readonly int _staticResourceId = 1954;
        /// <summary>
        /// Terminals are built from _terminalData in list order, which is what lets the accessors
        /// below read fixed indices.
        /// </summary>
        private GpibClearPrimitive(Diagram diagram) : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }
        /// <summary>
        /// Used only by CopyNodeInto. This class holds no state of its own beyond what the base
        /// copies.
        /// </summary>
        private GpibClearPrimitive(Diagram newParentDiagram, GpibClearPrimitive nodeToCopy, NodeCopyInfo copyInfo) : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GpibClearPrimitive"/>.
        /// </summary>
        public static GpibClearPrimitive Create(Diagram diagram)
        {
            // Both constructors are private, so this and CopyNodeInto are the only ways to get an
            // instance.
            return new GpibClearPrimitive(diagram);
        }

        /// <summary>
        /// This plugin node's <see cref="RuntimeBehaviorFlags"/>
        /// </summary>
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                // The same fixed flag set for every instance; no node state changes it.
                return (RuntimeBehaviorFlags.RunsOnExecutionSystem
                    | RuntimeBehaviorFlags.HasSideEffects
                    | RuntimeBehaviorFlags.ReportsStatus
                    | RuntimeBehaviorFlags.HasResourceDependency
                    | RuntimeBehaviorFlags.DimmedWithoutConnection);
            }
        }

        /// <summary>
        /// Copies the node into a new <see cref="Diagram"/> and replaces all terminal references with the given new
        /// terminals.
        /// </summary>
        /// <param name="newParentNode">The <see cref="Node"/> to paste this node into.</param>
        /// <param name="copyInfo">Information on how the node should be copied and what references should be maintained.</param>
        /// <returns>The newly created <see cref="GpibClearPrimitive"/></returns>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // newParentNode must be a Diagram; any other node type makes this cast throw
            // InvalidCastException.
            return new GpibClearPrimitive((Diagram)newParentNode, this, copyInfo);
        }

        #region Terminals

        /// <summary>
        /// The Error Out <see cref="Terminal"/>
        /// </summary>
        public Terminal ErrorOutTerminal
        {
            get
            {
                // The index must match the position of "error out" in _terminalData. Reordering
                // that list without updating all four accessors silently returns the wrong
                // terminal.
                return Terminals[0];
            }
        }

        /// <summary>
        /// The Status <see cref="Terminal"/>
        /// </summary>
        public Terminal StatusTerminal
        {
            get
            {
                return Terminals[1];
            }
        }

        /// <summary>
        /// The Error In <see cref="Terminal"/>
        /// </summary>
        public Terminal ErrorInTerminal
        {
            get
            {
                return Terminals[2];
            }
        }

        /// <summary>
        /// The Address String <see cref="Terminal"/>
        /// </summary>
        public Terminal AddressStringTerminal
        {
            get
            {
                return Terminals[3];
            }
        }

        #endregion

        #region PluginNode

        /// <summary>
        /// Determines how and when this node should be decomposed to a lower level of abstraction.
        /// </summary>
        /// <param name="targetInfo">The <see cref="TargetInfo"/> that will be used to analyze the semantics of this node.</param>
        /// <returns>The <see cref="DecomposeStrategy"/> that should be applied to this node.</returns>
        public override DecomposeStrategy DecomposeWhen(NationalInstruments.Compiler.SemanticAnalysis.ISemanticAnalysisTargetInfo targetInfo)
        {
            // targetInfo is not consulted, so every target decomposes this node at the same stage.
            return DecomposeStrategy.DuringCompilation;
        }

        /// <summary>
        /// Decomposes this node to a <see cref="Diagram"/> containing legacy primitives.
        /// </summary>
        /// <param name="diagram">The diagram to create new nodes in.</param>
        /// <param name="terminalAssociator">Used to convert an old terminal on the node to new terminals.</param>
        /// <param name="targetInfo">The <see cref="TargetInfo"/> that will be used to analyze the semantics of this node.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to interrupt the operation.</param>
        public override System.Threading.Tasks.Task DecomposeAsync(
            Diagram diagram,
            DecompositionTerminalAssociator terminalAssociator,
            NationalInstruments.Compiler.SemanticAnalysis.ISemanticAnalysisTargetInfo targetInfo,
            NationalInstruments.Compiler.CompileCancellationToken cancellationToken)
        {
            // Passes the same _terminalData the node was built from, so old and new terminals pair
            // up by position.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
            // All work is synchronous and the token is never checked, so cancellation cannot
            // interrupt this call.
            return NationalInstruments.Core.AsyncHelpers.CompletedTask;
        }

        #endregion

        #region ITypeSpecificData

        /// <summary>
        /// The typespecific resource id
        /// </summary>
        public int ResourceId => _staticResourceId;

        #endregion

        #region TypeSpecificPrimitiveData

        /// <summary>
        /// Gets the static type specific data.
        /// </summary>
        /// <value>The static type specific data.</value>
        public static TypeSpecificPrimitiveData StaticTypeSpecificData => _primitiveData;

        /// <summary>
        /// Type Specific Primitive Data for this primitive
        /// </summary>
        public TypeSpecificPrimitiveData TypeSpecificData => StaticTypeSpecificData;

        /// <summary>
        /// Position is the terminal index: error out 0, status 1, error in 2, address string 3.
        /// Outputs come first here, so an index cannot be assumed to follow an inputs-then-outputs
        /// order.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
        {
            new CommonPluginNodeTerminalInfo() { Name = "error out", Direction = Direction.Output, Usage = TerminalUsage.Optional, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "status", Direction = Direction.Output, Usage = TerminalUsage.Optional, DataType = NITypes.BooleanArray1D },
            new CommonPluginNodeTerminalInfo() { Name = "error in", Direction = Direction.Input, Usage = TerminalUsage.Optional, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "address string", Direction = Direction.Input, Usage = TerminalUsage.Optional, DataType = NITypes.String },
        };

        /// <summary>
        /// Must stay below _terminalData and _staticResourceId. Moved above them, it would capture
        /// null and 0, because static initializers run in textual order.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            PrimitiveGroup.Gpib, 4, "Gpib Clear", _staticResourceId, 4, 2, 2, 4805, 5, 0, false, _terminalData, false, true, false);

        /// <summary>
        /// Gets the static type specific terminal data for a given terminal index.
        /// </summary>
        /// <param name="index">The index of the type specific terminal data.</param>
        /// <returns>The <see cref="CommonModel.CommonPluginNodeTerminalInfo"/> for the given index.</returns>
        public static CommonModel.CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // The range check uses the same list that is indexed, so valid values are 0 through 3.
            Verifier.VerifyArgumentInRange(index, _terminalData, nameof(index));
            return _terminalData[index];
        }

        /// <summary>
        /// Gets the type specific terminal data for a given terminal index.
        /// </summary>
        /// <param name="index">The index of the type specific terminal data.</param>
        /// <returns>The <see cref="CommonModel.CommonPluginNodeTerminalInfo"/> for the given index.</returns>
        public CommonModel.CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            return GetStaticTypeSpecificTerminalData(index);
        }

        #endregion
    }
}
