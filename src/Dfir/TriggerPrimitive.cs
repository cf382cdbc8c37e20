using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using NationalInstruments.SemanticModel;
using NationalInstruments.VI.Dfir;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace NationalInstruments.Gpib.Dfir
{
    /// <summary>
    /// Represents the DFIR node for the plugin primitive Trigger.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class TriggerPrimitive : PluginNode
    {
        /// <summary>
        /// Shared by ResourceId, the primitive data and DecomposeAsync.
        /// </summary>
        private static readonly int _staticResourceId = 1988;
        /// <summary>
        /// The list order fixes the indices read by the terminal properties: error out 0, status 1,
        /// error in 2, address 3, bus 4. Every terminal here is marked Required.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>
        {
            new CommonPluginNodeTerminalInfo
            {
                Name= "error out",
                Direction = Direction.Output,
                Usage = TerminalUsage.Required,
                DataType = NITypes.Error
            },
            new CommonPluginNodeTerminalInfo
            {
                Name= "status",
                Direction = Direction.Output,
                Usage = TerminalUsage.Required,
                DataType = NITypes.BooleanArray1D
            },
            new CommonPluginNodeTerminalInfo
            {
                Name= "error in",
                Direction = Direction.Input,
                Usage = TerminalUsage.Required,
                DataType = NITypes.Error
            },
            new CommonPluginNodeTerminalInfo
            {
                Name= "address",
                Direction = Direction.Input,
                Usage = TerminalUsage.Required,
                DataType = NITypes.Int16
            },
            new CommonPluginNodeTerminalInfo
            {
                Name= "bus",
                Direction = Direction.Input,
                Usage = TerminalUsage.Required,
                DataType = NITypes.Int32
            }
        };

        /// <summary>
        /// Static initializers run in textual order, so this must follow _terminalData and
        /// _staticResourceId. Otherwise terminals would be null and resourceId 0. The named
        /// arguments show the parameter order that the positional calls in the other primitives
        /// follow.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            primitiveGroup: PrimitiveGroup.Network,
            tagValue: 38,
            friendlyName: "Trigger",
            resourceId: _staticResourceId,
            stringResourceId: 5,
            descriptionResourceId: 3,
            iconResourceId: 2,
            groupIcon32ResourceId: 4807,
            groupIcon16ResourceId: 7,
            maxInputHandleCount: 0,
            hasErrorCase: false,
            terminals: _terminalData,
            isDynamic: false,
            isInterruptible: true,
            allowMultipleInstancesInReentrantClone: false);

        /// <summary>
        /// The node's Terminals are created from _terminalData, in the same order as that list.
        /// </summary>
        private TriggerPrimitive(Diagram diagram) : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }

        /// <summary>
        /// Used only by CopyNodeInto.
        /// </summary>
        private TriggerPrimitive(Diagram newParentDiagram, TriggerPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }

        /// <summary>
        /// Creates a new instance of a TriggerPrimitive without connecting the terminals.
        /// </summary>
        /// <param name="diagram">The target <see cref="Diagram"/></param>
        /// <returns>TriggerPrimitive</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static TriggerPrimitive Create(Diagram diagram)
        {
            return new TriggerPrimitive(diagram);
        }

        /// <summary>
        /// Gets the RuntimeBehaviorFlags indicating the capabilities of the Node.
        /// </summary>
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                return RuntimeBehaviorFlags.SupportsCompilation
                     | RuntimeBehaviorFlags.SupportsSimulation
                     | RuntimeBehaviorFlags.IsDecomposable
                     | RuntimeBehaviorFlags.RequiresActivationDuringExecutionAnalysis
                     | RuntimeBehaviorFlags.SupportsLoopActivationFusing
                    ;
            }
        }

        ///<inheritdoc cref="Node.CopyNodeInto"/>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The cast assumes the new parent is a Diagram; any other node type throws
            // InvalidCastException.
            return new TriggerPrimitive((Diagram)newParentNode, this, copyInfo);
        }

        /// <summary>
        /// Gets the error out <see cref="Terminal"/>.
        /// </summary>
        public Terminal ErrorOutTerminal { get { return Terminals[0]; } }
        /// <summary>
        /// Gets the status <see cref="Terminal"/>.
        /// </summary>
        public Terminal StatusTerminal { get { return Terminals[1]; } }
        /// <summary>
        /// Gets the error in <see cref="Terminal"/>.
        /// </summary>
        public Terminal ErrorInTerminal { get { return Terminals[2]; } }
        /// <summary>
        /// Gets the address <see cref="Terminal"/>.
        /// </summary>
        public Terminal AddressTerminal { get { return Terminals[3]; } }
        /// <summary>
        /// Gets the bus <see cref="Terminal"/>.
        /// </summary>
        public Terminal BusTerminal { get { return Terminals[4]; } }

        /// <inheritdoc/>
        public override DecomposeStrategy DecomposeWhen(Compiler.SemanticAnalysis.ISemanticAnalysisTargetInfo targetInfo)
        {
            // Returns OnSimulation whatever the target; targetInfo is not consulted.
            return DecomposeStrategy.OnSimulation;
        }

        ///<inheritdoc cref="PluginNode.DecomposeAsync"/>
        public override Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, Compiler.SemanticAnalysis.ISemanticAnalysisTargetInfo targetInfo, CompileCancellationToken cancellationToken)
        {
            // Uses the same terminal list and resource id as construction, so the legacy
            // primitive's terminals correspond to this node's by index.
            this.CreateLegacyPrimitiveFromPluginPrimitive(
                diagram,
                terminalAssociator,
                TypeSpecificData,
                _terminalData,
                ResourceId);
            // Nothing asynchronous happens here, so a completed task is returned.
            return Core.AsyncHelpers.CompletedTask;
        }

        /// <summary>
        /// Gets the resource ID for the node where the default icon can be found.
        /// </summary>
        /// <seealso cref="VI.Dfir.PluginPrimitiveNode.StaticTypeSpecificData"/>
        /// <seealso cref="VI.Dfir.PluginPrimitiveNode.GetStaticTypeSpecificTerminalData"/>
        /// <value>
        /// Resource ID.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ResourceId
        {
            get { return _staticResourceId; }
        }

        /// <summary>
        /// Gets the type specific primitive data.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get { return _primitiveData; }
        }

        /// <summary>
        /// Gets the type specific primitive data.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get { return StaticTypeSpecificData; }
        }

        /// <summary>
        /// Gets the type specific terminal data.
        /// </summary>
        /// <value>
        /// The static terminal data.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // The parameter name is passed as a literal, so renaming the parameter will not update
            // it the way nameof would. Valid indices are 0 to 4.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            return _terminalData[index];
        }

        /// <summary>
        /// Gets the type specific terminal data.
        /// </summary>
        /// <value>
        /// The terminal data.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            // Delegates to the static lookup, so instance and static callers get the same entry
            // for the same index.
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
}
