/*
 * Defines the compiler diagram node for a GPIB read. Its eight terminals (five inputs, then data,
 * status and error out) come from the static _terminalData table, and each entry's position in
 * that list is the index its Terminal accessor reads. The per-node AsyncIo flag starts true and is
 * copied when the node is duplicated. DecomposeAsync builds a legacy primitive from the shared
 * static primitive data and resource id 1951, then attaches AsyncIo to it under the key "aIO".
 * ResourceId, TypeSpecificData and GetTypeSpecificTerminalData only forward to static members, so
 * every instance answers from the same table.
 */
using System.Collections.Generic;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Compiler.Diagnostics;
using NationalInstruments.Compiler.SemanticAnalysis;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.DiagramAlgorithms;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using NationalInstruments.VI.Dfir;
using System.Threading.Tasks;

namespace NationalInstruments.Gpib.Dfir
{
    /// <summary>
    /// Gpib Read DFIR primitive
    /// </summary>
    public sealed class GpibReadPrimitive : PluginNode
    {
        /// <summary>
        /// Backing value for AsyncIo. It starts as the C# default false, but both constructors
        /// overwrite it. A new node therefore reports true, and a copy reports its source's value.
        /// </summary>
        private bool _asyncIo;
		
        /// <summary>
        /// Use async I/O.
        /// </summary>
        public bool AsyncIo
        {
            get { return _asyncIo; }
            set
            {
                // The equality guard means NotifyPropertyChange fires only on a real change;
                // assigning the current value is silent.
                if (_asyncIo != value)
                {
                    _asyncIo = value;
                    NotifyPropertyChange(nameof(AsyncIo));
                }
            }
        }

		/// <summary>
		/// Initializes a new instance of the GpibReadPrimitive class.
		/// </summary>
		/// <param name="diagram">The diagram.</param>
		private GpibReadPrimitive(Diagram diagram)
		  : base(diagram,PluginPrimitiveNode.GetTerminalInfo(_terminalData))
		{
            // The field starts false, so this assignment passes the guard and raises a
            // property-change notification during construction.
            AsyncIo = true;
		}

        private GpibReadPrimitive(Diagram newParentDiagram, GpibReadPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
            // The copy constructor does not chain to the diagram constructor. Without this line
            // the copy would keep the field default false instead of the source's setting.
            AsyncIo = nodeToCopy.AsyncIo;
        }

        /// <summary>
        /// Creates a DFIR Gpib Read Primitive.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        public static GpibReadPrimitive Create(Diagram diagram)
        {
            return new GpibReadPrimitive(diagram);
        }

        /// <inheritdoc />
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            // Five runtime behaviour flags are OR-ed into one constant value that does not depend
            // on AsyncIo or on how terminals are wired.
            get { return RuntimeBehaviorFlags.ObservesData | RuntimeBehaviorFlags.ResumesExecutionAfterCompletion | RuntimeBehaviorFlags.InitiatesExecutionFromDataWhenUnsuspended | RuntimeBehaviorFlags.DecomposeToAST | RuntimeBehaviorFlags.ModifiesData; }
        }

        /// <inheritdoc />
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The direct cast throws InvalidCastException if the new parent is not a Diagram.
            return new GpibReadPrimitive((Diagram)newParentNode, this, copyInfo);
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the address string terminal.</summary>
        public Terminal AddressStringTerminal
        {
            // Index 0 matches the first entry of _terminalData. Every accessor below relies on
            // that list order, so reordering the list silently rebinds these properties.
            get { return Terminals[0]; }
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the byte count terminal.</summary>
        public Terminal ByteCountTerminal
        {
            get { return Terminals[1]; }
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the mode (0) terminal.</summary>
        public Terminal ModeTerminal
        {
            get { return Terminals[2]; }
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the error in terminal.</summary>
        public Terminal ErrorInTerminal
        {
            get { return Terminals[3]; }
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the timeout ms (488.2 global) terminal.</summary>
        public Terminal TimeoutMsTerminal
        {
            get { return Terminals[4]; }
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the data terminal.</summary>
        public Terminal DataTerminal
        {
            get { return Terminals[5]; }
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the status terminal.</summary>
        public Terminal StatusTerminal
        {
            get { return Terminals[6]; }
        }

        /// <summary>Gets the <see cref="T:NationalInstruments.Dfir.Terminal" /> that corresponds to the error out terminal.</summary>
        public Terminal ErrorOutTerminal
        {
            get { return Terminals[7]; }
        }

        /// <inheritdoc />
        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // This is unconditional: whatever the target, the node is lowered through the
            // legacy-primitive path in DecomposeAsync.
            return DecomposeStrategy.LegacyPrimitive;
        }

        /// <inheritdoc />
        public override Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, ISemanticAnalysisTargetInfo targetInfo, CompileCancellationToken cancellationToken)
        {
            // The replacement primitive is built from the same static primitive data, terminal
            // table and resource id that define this node, so both are described by one table.
            var legacyPrimitive = this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, _staticResourceId);
            // The current AsyncIo value is boxed and stored under the key "aIO" after the
            // primitive is created. A later change to AsyncIo does not reach this primitive.
            legacyPrimitive.Attributes.Add(new KeyValuePair<string, object>("aIO", AsyncIo));
            // All work here is synchronous, so an already-completed task is returned.
            return AsyncHelpers.CompletedTask;
        }

        /// <inheritdoc />
        public int ResourceId
        {
            get
            {
                // This is the same value passed as resourceId into _primitiveData and into the
                // legacy primitive during decomposition.
                return _staticResourceId;
            }
        }

        /// <inheritdoc />
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get
            {
                return _primitiveData;
            }
        }

        /// <inheritdoc />
        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get
            {
                // Forwards to the static property, so every instance shares one
                // TypeSpecificPrimitiveData object.
                return StaticTypeSpecificData;
            }
        }

        /// <inheritdoc />
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // The index is checked against _terminalData's range before the lookup; valid values
            // here are 0 through 7.
            Verifier.VerifyArgumentInRange(index, _terminalData, nameof(index));
            return _terminalData[index];
        }

        /// <inheritdoc />
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            // Instance wrapper with the same range check, for callers that hold a node rather than
            // the type.
            return GetStaticTypeSpecificTerminalData(index);
        }

        /// <summary>
        /// Declared before _primitiveData because static field initializers run in textual order.
        /// If it were moved below, _primitiveData would capture 0.
        /// </summary>
        private static readonly int _staticResourceId = 1951;

        /// <summary>
        /// The list order defines terminal indexes: inputs at 0 to 4, outputs at 5 to 7. It feeds
        /// the constructor, the range checks, decomposition and _primitiveData. It must stay above
        /// _primitiveData, or that initializer would capture null.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>
        {
            new CommonPluginNodeTerminalInfo
            {
                Name = "address string",
                Direction = Direction.Input,
                Usage = TerminalUsage.StringTerminal,
                DataType = NITypes.String,
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = "byte count",
                Direction = Direction.Input,
                Usage = TerminalUsage.Int32Terminal,
                DataType = NITypes.Int32,
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = "mode (0)",
                Direction = Direction.Input,
                Usage = TerminalUsage.StringTerminal,
                DataType = NITypes.Int16,
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = "error in",
                Direction = Direction.Input,
                Usage = TerminalUsage.StringTerminal,
                DataType = NITypes.Error,
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = "timeout ms (488.2 global)",
                Direction = Direction.Input,
                Usage = TerminalUsage.StringTerminal,
                DataType = NITypes.Int32,
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = "data",
                Direction = Direction.Output,
                Usage = TerminalUsage.StringTerminal,
                DataType = NITypes.String,
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = "status",
                Direction = Direction.Output,
                Usage = TerminalUsage.StringTerminal,
                DataType = NITypes.BooleanArray1D,
            },
            new CommonPluginNodeTerminalInfo
            {
                Name = "error out",
                Direction = Direction.Output,
                Usage = TerminalUsage.StringTerminal,
                DataType = NITypes.Error,
            },
        };

        /// <summary>
        /// Shared descriptor for every read node. tagValue 1 and resource id 1951 distinguish it
        /// from the write node, which uses 0 and 1950.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            primitiveGroup: PrimitiveGroup.Gpib,
            tagValue: 1,
            friendlyName: "Gpib Read",
            resourceId: _staticResourceId,
            stringResourceId: 8,
            descriptionResourceId: 5,
            iconResourceId: 3,
            groupIcon32ResourceId: 4825,
            groupIcon16ResourceId: 25,
            maxInputHandleCount: 0,
            hasErrorCase: false,
            terminals: _terminalData,
            isDynamic: false,
            isInterruptible: true,
            allowMultipleInstancesInReentrantClone: false);
    }
}
