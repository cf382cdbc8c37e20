/*
 * Defines a GPIB initialization node for the dataflow compiler whose shape comes entirely from
 * static tables: an ordered terminal list, a resource id, and the primitive data built from both.
 * Create calls the private constructor, which derives the node's terminals from that list, so each
 * positional terminal property reads the terminal at the matching list index. CopyNodeInto
 * rebuilds a node inside another diagram through the copy constructor. The compiler decomposes the
 * node before diagram resolution, and DecomposeAsync replaces it with a legacy primitive described
 * by the same table, terminal list and resource id.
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
    public sealed class GpibInitializationPrimitive : PluginNode
    {
        /// <summary>
        /// Reached only through Create. The terminals are derived from the static list, and the
        /// positional properties below assume they keep that list's order. The static list is
        /// already initialized here because C# runs static initializers before the first instance
        /// is built.
        /// </summary>
        private GpibInitializationPrimitive (Diagram diagram)
            : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }

        /// <summary>
        /// Copy path used by CopyNodeInto. Unlike the other constructor, this one does not pass the
        /// static terminal list. The base receives the source node and copy info instead.
        /// </summary>
        private GpibInitializationPrimitive (Diagram newParentDiagram, GpibInitializationPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }

        public static GpibInitializationPrimitive Create(Diagram diagram)
        {
            return new GpibInitializationPrimitive (diagram);
        }
        
        
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            // Constant for every instance. HasStatusOutput is left out here but set on the Misc,
            // Status and Wait nodes, which matches this node having no status terminal.
            get { return RuntimeBehaviorFlags.ParallelMask | RuntimeBehaviorFlags.LoopRelated | RuntimeBehaviorFlags.HasSideEffects | RuntimeBehaviorFlags.HasErrorInput | RuntimeBehaviorFlags.ReferenceStatus | RuntimeBehaviorFlags.DestructorInvariantMask; }
        }

        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The cast requires newParentNode to be a Diagram. Any other Node type throws
            // InvalidCastException at this line.
            return new GpibInitializationPrimitive((Diagram)newParentNode, this, copyInfo);
        }

        /// <summary>Gets the Error Out terminal on this node.</summary>
        public Terminal ErrorOutTerminal { get { return Terminals[0]; } }
        /// <summary>Gets the require re-addressing (T) terminal on this node.</summary>
        public Terminal RequireReaddressingTerminal { get { return Terminals[1]; } }
        /// <summary>Gets the disallow DMA (F) terminal on this node.</summary>
        public Terminal DisallowDMATerminal { get { return Terminals[2]; } }
        /// <summary>Gets the assert REN with IFC (T) terminal on this node.</summary>
        public Terminal AssertRENWithIFCTerminal { get { return Terminals[3]; } }
        /// <summary>Gets the error in terminal on this node.</summary>
        public Terminal ErrorInTerminal { get { return Terminals[4]; } }
        /// <summary>Gets the IST bit sense (T) terminal on this node.</summary>
        public Terminal ISTBitSenseTerminal { get { return Terminals[5]; } }
        /// <summary>Gets the address string terminal on this node.</summary>
        public Terminal AddressStringTerminal { get { return Terminals[6]; } }
        /// <summary>Gets the system controller (T) terminal on this node.</summary>
        public Terminal SystemControllerTerminal { get { return Terminals[7]; } }

        /// <summary>
        /// Read by ResourceId, the primitive data below and DecomposeAsync. Static field
        /// initializers run in textual order, so this field must stay above _primitiveData for the
        /// id to be set when that data is built.
        /// </summary>
        private static readonly int _staticResourceId = 1957;
        

        /// <summary>
        /// Order matters: entry i is Terminals[i] on the node and is also the index
        /// GetStaticTypeSpecificTerminalData accepts, so inserting or reordering an entry shifts
        /// every positional property. Directions are not grouped.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>
        {
            new CommonPluginNodeTerminalInfo
            {
                // Index 0 is the only output. All seven later entries are inputs.
                Name = @"error out",
                Direction = Direction.Output,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Error
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"require re-addressing (T)",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Boolean
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"disallow DMA (F)",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Boolean
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"assert REN with IFC (T)",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Boolean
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
                Name = @"IST bit sense (T)",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Boolean
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"address string",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.String
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = @"system controller (T)",
                Direction = Direction.Input,
                Usage = TerminalUsage.Value,
                DataType = NITypes.Boolean
            }
        };

        /// <summary>
        /// Built once from the resource id and the terminal list. If this field moved above
        /// _terminalData, textual initialization order would hand the constructor a null list. The
        /// remaining literal arguments are passed through as written.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData =
            new TypeSpecificPrimitiveData(PrimitiveGroup.File, 7, "Gpib Initialization", _staticResourceId, 8, 7, 1, 4828, 28, 0
                , false, _terminalData, false, true, false);


        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // targetInfo is not consulted, so every target decomposes this node before diagram
            // resolution.
            return DecomposeStrategy.BeforeDiagramResolution;
        }

        public override Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, ISemanticAnalysisTargetInfo targetInfo, CompileCancellationToken cancellationToken)
        {
            // Swaps this node in diagram for a legacy primitive described by the same static data,
            // terminal list and resource id that define the node, passing terminalAssociator
            // through. The work is done synchronously before the method returns.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
            
            // Already completed, so awaiting callers resume at once. The cancellation token plays
            // no part.
            return AsyncHelpers.CompletedTask;
        }
        /// <summary>
        /// The Resource Id for this node.
        /// </summary>
        public int ResourceId
        {
            get
            {
                // Every instance returns the same static id.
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
                // One shared object for the whole type, built once when the static fields are
                // initialized.
                return _primitiveData;
            }
        }

        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get
            {
                // Forwards to the static data, so every node of this type returns the same
                // instance.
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
            // Valid indices are 0 through 7, one per list entry. Any other value is rejected by
            // the verifier before the list is indexed.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            
            return _terminalData[index];
        }

        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            // Instance form of the static lookup, with the same range check and the same shared
            // entries.
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
}
