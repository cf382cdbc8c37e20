/*
 * Defines a GPIB wait node with inputs for a timeout in milliseconds, error in, a Boolean wait
 * state vector and an address string, and outputs for error out and a Boolean status array. Its
 * terminals, resource id and primitive data come from static tables, and Create builds nodes whose
 * positional terminal properties index into the terminal list's order. CopyNodeInto re-creates the
 * node in another diagram. DecomposeAsync replaces the node, before diagram resolution, with a
 * legacy primitive built from the same static description.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.Core;
using NationalInstruments.Dfir;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler.SemanticAnalysis;
using NationalInstruments.Compiler;
using NationalInstruments.DataTypes;
using NationalInstruments.VI.Dfir;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using NationalInstruments.Dfir.Plugin;

namespace NationalInstruments.Gpib.Dfir
{
    public sealed class GpibWaitPrimitive : PluginNode
    {
        /// <summary>
        /// Reached only through Create. The terminals are derived from the static list, so the
        /// positional properties below assume that list's order.
        /// </summary>
        private GpibWaitPrimitive (Diagram diagram)
            : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }

        /// <summary>
        /// Called from CopyNodeInto. The base gets the source node and copy info rather than the
        /// static list.
        /// </summary>
        private GpibWaitPrimitive (Diagram newParentDiagram, GpibWaitPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }

        public static GpibWaitPrimitive Create(Diagram diagram)
        {
            return new GpibWaitPrimitive (diagram);
        }
        
        
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            // Constant flag set. HasStatusOutput is included, matching the status output at index
            // 1.
            get { return RuntimeBehaviorFlags.ParallelMask | RuntimeBehaviorFlags.LoopRelated | RuntimeBehaviorFlags.HasSideEffects | RuntimeBehaviorFlags.HasErrorInput | RuntimeBehaviorFlags.HasStatusOutput | RuntimeBehaviorFlags.ReferenceStatus | RuntimeBehaviorFlags.DestructorInvariantMask; }
        }

        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // Throws InvalidCastException unless newParentNode is a Diagram.
            return new GpibWaitPrimitive((Diagram)newParentNode, this, copyInfo);
        }

        /// <summary>Gets the error out terminal on this node.</summary>
        public Terminal ErrorOutTerminal { get { return Terminals[0]; } }
        /// <summary>Gets the status terminal on this node.</summary>
        public Terminal StatusTerminal { get { return Terminals[1]; } }
        /// <summary>Gets the timeout ms (488.2 global) terminal on this node.</summary>
        public Terminal TimeoutMsTerminal { get { return Terminals[2]; } }
        /// <summary>Gets the error in terminal on this node.</summary>
        public Terminal ErrorInTerminal { get { return Terminals[3]; } }
        /// <summary>Gets the wait state vector terminal on this node.</summary>
        public Terminal WaitStateVectorTerminal { get { return Terminals[4]; } }
        /// <summary>Gets the address string terminal on this node.</summary>
        public Terminal AddressStringTerminal { get { return Terminals[5]; } }

        /// <summary>
        /// Used by ResourceId, DecomposeAsync and _primitiveData. It must remain above
        /// _primitiveData because static initializers run in textual order.
        /// </summary>
        private static readonly int _staticResourceId = 1958;
        

        /// <summary>
        /// List order defines terminal indices: the two outputs come first at 0 and 1, and the four
        /// inputs follow at 2 through 5. Any reordering changes what every positional property
        /// returns.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>
        {
            new CommonPluginNodeTerminalInfo
            {
                // Index 0, one of the two outputs that lead the list.
                Name = @"error out",
                Direction = Direction.Output,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Error
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"status",
                Direction = Direction.Output,
                Usage = TerminalUsage.Value,
                DataType = NITypes.BooleanArray1D
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"timeout ms (488.2 global)",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Int32
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"error in",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Error
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"wait state vector",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.BooleanArray1D
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"address string",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.String
            }
        };

        /// <summary>
        /// Built once after the list and id it takes. If this field moved above _terminalData, the
        /// list would still be null when the data is constructed. The other literal arguments are
        /// passed through unchanged.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData =
            new TypeSpecificPrimitiveData(PrimitiveGroup.File, 8, "Gpib Wait", _staticResourceId, 6, 4, 2, 4832, 32, 0
                , false, _terminalData, false, true, false);


        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // Chosen regardless of targetInfo, so every target decomposes this node before diagram
            // resolution.
            return DecomposeStrategy.BeforeDiagramResolution;
        }

        public override Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, ISemanticAnalysisTargetInfo targetInfo, CompileCancellationToken cancellationToken)
        {
            // Replaces the node with a legacy primitive based on the same static data, terminal
            // list and resource id. All of the work happens synchronously in this call.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
            
            // Already completed when returned. The cancellation token is not involved.
            return AsyncHelpers.CompletedTask;
        }
        /// <summary>
        /// The Resource Id for this node.
        /// </summary>
        public int ResourceId
        {
            get
            {
                // The static id, the same for every instance.
                return _staticResourceId;
            }
        }

        /// <summary>
        /// TypeSpecificData for this node.
        /// </summary>
        
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get
            {
                // Shared instance set once during static initialization.
                return _primitiveData;
            }
        }

        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get
            {
                // Delegates to the static property, so every node of this type returns the same
                // object.
                return StaticTypeSpecificData;
            }
        }

        /// <summary>
        /// TypeSpecificTerminalData for this node terminal.
        /// </summary>
        /// <param name="index">Index of the terminal.</param>
        /// <returns>Terminal data for the specified terminal.</returns>
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Accepts 0 through 5, one per terminal entry. Other values are rejected by the
            // verifier before indexing.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            
            return _terminalData[index];
        }

        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            // Instance wrapper around the static lookup, carrying the same range check.
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
}
