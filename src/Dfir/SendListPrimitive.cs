using System;
using System.Collections.Generic;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.Compiler.SemanticAnalysis;
using System.Threading.Tasks;

namespace NationalInstruments.Gpib.Dfir
{
    /// <summary>
    /// Represents an SendList node in the DFIR.
    /// </summary>
    public sealed class SendListPrimitive : PluginNode
    {
        /// <summary>
        /// Declared before _primitiveData so that its initializer reads 1981 rather than the
        /// default 0.
        /// </summary>
        private static readonly int _staticResourceId = 1981;

        /// <summary>
        /// Unlike the other Gpib primitives, inputs come first here, bus at 0 through data string
        /// at 4, and outputs follow, status at 5 through error out at 7. Every accessor below
        /// depends on exactly this order, and DecomposeAsync hands the same list on. Data string is
        /// the only entry with ConstantConfiguration usage.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
        {
            new CommonPluginNodeTerminalInfo()
            {
                Name = "bus",
                Direction = Direction.Input,
                Usage = TerminalUsage.Data,
                DataType = NITypes.Int32,
            },
            new CommonPluginNodeTerminalInfo()
            {
                Name = "address list",
                Direction = Direction.Input,
                Usage = TerminalUsage.Data,
                DataType = NITypes.Int16Array1D,
            },
            new CommonPluginNodeTerminalInfo()
            {
                Name = "mode",
                Direction = Direction.Input,
                Usage = TerminalUsage.Data,
                DataType = NITypes.Int16,
            },
            new CommonPluginNodeTerminalInfo()
            {
                Name = "error in",
                Direction = Direction.Input,
                Usage = TerminalUsage.Data,
                DataType = NITypes.Error,
            },
            new CommonPluginNodeTerminalInfo()
            {
                Name = "data string",
                Direction = Direction.Input,
                Usage = TerminalUsage.ConstantConfiguration,
                DataType = NITypes.String,
            },
            new CommonPluginNodeTerminalInfo()
            {
                Name = "status",
                Direction = Direction.Output,
                Usage = TerminalUsage.Data,
                DataType = NITypes.BooleanArray1D,
            },
            new CommonPluginNodeTerminalInfo()
            {
                Name = "byte count",
                Direction = Direction.Output,
                Usage = TerminalUsage.Data,
                DataType = NITypes.Int32,
            },
            new CommonPluginNodeTerminalInfo()
            {
                Name = "error out",
                Direction = Direction.Output,
                Usage = TerminalUsage.Data,
                DataType = NITypes.Error,
            },
        };

        /// <summary>
        /// Written in hex: 0x8, 0x5 and 0x3 are 8, 5 and 3, equal to the terminal, input and output
        /// counts of _terminalData. This must stay below both fields it reads, since static
        /// initializers run in textual order.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            (PrimitiveGroup)0x8, 0x1f, "SendList", _staticResourceId, 0x8, 0x5, 0x3, 0x12d6, 0x16, (FunctionalityImplementation)0, false, _terminalData, false, true, false);

        /// <summary>
        /// Terminals come from the static list, which is initialized before the first instance, so
        /// their order follows the list.
        /// </summary>
        private SendListPrimitive(Diagram diagram)
            :
            base(diagram, VI.Dfir.PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }

        private SendListPrimitive(Diagram newParentDiagram, SendListPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            :
            base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }

        /// <summary>
        /// Creates a new SendList node and adds it to the given diagram.
        /// </summary>
        /// <param name="diagram">The diagram to add the SendList node to.</param>
        /// <returns>Returns the new SendList node.</returns>
        public static SendListPrimitive Create(Diagram diagram)
        {
            // Both constructors are private, so this and CopyNodeInto are the only ways to make a
            // node.
            return new SendListPrimitive(diagram);
        }

        /// <summary>
        /// Gets the runtime behavior of the node.
        /// </summary>
        public override RuntimeBehaviorFlags RuntimeBehavior => RuntimeBehaviorFlags.AllowInlineEliminateStaticUsesOf |
            RuntimeBehaviorFlags.AllowModularization | RuntimeBehaviorFlags.AllowInlineAndSplice |
            RuntimeBehaviorFlags.Atomic | RuntimeBehaviorFlags.ConsumesRuntimeArguments | RuntimeBehaviorFlags.ProducesRuntimeResults;

        /// <summary>
        /// Returns a deep copy of this node.
        /// </summary>
        /// <param name="newParentNode">The parent for the copied node.</param>
        /// <param name="copyInfo">The NodeCopyInfo to use while copying.</param>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The cast assumes the new parent is a Diagram; any other Node type throws
            // InvalidCastException here.
            return new SendListPrimitive((Diagram)newParentNode, this, copyInfo);
        }

        /// <summary>
        /// Gets the bus input terminal of this node, which is always the first terminal.
        /// </summary>
        public Terminal BusTerminal
        {
            // These fixed indices must match the positions in _terminalData; reordering that list
            // silently rebinds every accessor.
            get { return Terminals[0]; }
        }

        /// <summary>
        /// Gets the address list input terminal of this node, which is always the second terminal.
        /// </summary>
        public Terminal AddressListTerminal
        {
            get { return Terminals[1]; }
        }

        /// <summary>
        /// Gets the mode input terminal of this node, which is always the third terminal.
        /// </summary>
        public Terminal ModeTerminal
        {
            get { return Terminals[2]; }
        }

        /// <summary>
        /// Gets the error in input terminal of this node, which is always the fourth terminal.
        /// </summary>
        public Terminal ErrorInTerminal
        {
            get { return Terminals[3]; }
        }

        /// <summary>
        /// Gets the data string input terminal of this node, which is always the fifth terminal.
        /// </summary>
        public Terminal DataStringTerminal
        {
            get { return Terminals[4]; }
        }

        /// <summary>
        /// Gets the status output terminal of this node, which is always the sixth terminal.
        /// </summary>
        public Terminal StatusTerminal
        {
            get { return Terminals[5]; }
        }

        /// <summary>
        /// Gets the byte count output terminal of this node, which is always the seventh terminal.
        /// </summary>
        public Terminal ByteCountTerminal
        {
            get { return Terminals[6]; }
        }

        /// <summary>
        /// Gets the error out output terminal of this node, which is always the eighth terminal.
        /// </summary>
        public Terminal ErrorOutTerminal
        {
            get { return Terminals[7]; }
        }

        /// <inheritdoc />
        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // Returned for every target; targetInfo is not read.
            return DecomposeStrategy.DecomposeAlways;
        }

        /// <inheritdoc />
        public override Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, ISemanticAnalysisTargetInfo targetInfo, CompileCancellationToken cancellationToken)
        {
            // Uses the same list and resource id that built this node, so the decomposition sees
            // this node's inputs-first terminal order.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
            // Work finishes synchronously and cancellationToken is never checked.
            return NationalInstruments.Core.AsyncHelpers.CompletedTask;
        }

        /// <summary>
        /// Gets a value indicating the built-in resource id of the
        /// primitive.
        /// </summary>
        public int ResourceId => _staticResourceId;

        /// <summary>
        /// Gets the type-specific data associated with this primitive.
        /// </summary>
        public static TypeSpecificPrimitiveData StaticTypeSpecificData => _primitiveData;

        /// <summary>
        /// Gets the type-specific data associated with this primitive.
        /// </summary>
        public TypeSpecificPrimitiveData TypeSpecificData => StaticTypeSpecificData;

        /// <summary>
        /// Gets the non-type-specific information about the terminal at the given index.
        /// </summary>
        /// <param name="index">Must be the zero-based index of the node's terminals</param>
        /// <returns>The requested data for the given index.</returns>
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Valid indices are 0 to 7, matching the eight entries of _terminalData.
            NationalInstruments.Verifier.VerifyArgumentInRange(index, _terminalData, nameof(index));
            return _terminalData[index];
        }

        /// <summary>
        /// Gets the non-type-specific information about the terminal at the given index.
        /// </summary>
        /// <param name="index">Must be the zero-based index of the node's terminals</param>
        /// <returns>The requested data for the given index.</returns>
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index) =>
            GetStaticTypeSpecificTerminalData(index);
    }
}
