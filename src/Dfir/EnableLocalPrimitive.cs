/*
 * Describes the EnableLocal primitive to the compiler as a sealed plugin node with five terminals
 * taken from one static list, which puts the outputs first: error out and status, then error in,
 * address list and bus. That list and a static resource id build one TypeSpecificPrimitiveData
 * that every instance shares. Nodes are made through Create or by copying. Each node is swapped in
 * place for a legacy primitive at decomposition.
 */
using NationalInstruments.Compiler.SemanticAnalysis;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.DataTypes;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using NationalInstruments.VI;
using NationalInstruments.VI.Dfir;
namespace NationalInstruments.Gpib.Dfir
{
    /// <summary>
    /// (GPIB only) Returns the GPIB interface and any addressed devices to LOCAL programming.
    /// </summary>
    public sealed class EnableLocalPrimitive : PluginNode
    {
        /// <summary>
        /// Not a const, so it takes its value in textual order among the static initializers and
        /// must stay above _primitiveData, which reads it.
        /// </summary>
        private static readonly int _staticResourceId = 1963;
        /// <summary>
        /// Outputs precede inputs in this list, and the accessors below follow exactly this order,
        /// so error out sits at 0 and bus at 4; code must not assume bus is terminal 0.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>
        {
              new CommonPluginNodeTerminalInfo()
              {
                  Name = "error out",
                  Direction = Direction.Output,
                  Usage = TerminalUsage.Required,
                  DataType = NITypes.Error,
              },
              new CommonPluginNodeTerminalInfo()
              {
                  Name = "status",
                  Direction = Direction.Output,
                  Usage = TerminalUsage.Required,
                  DataType = NITypes.BooleanArray1D,
              },
              new CommonPluginNodeTerminalInfo()
              {
                  Name = "error in",
                  Direction = Direction.Input,
                  Usage = TerminalUsage.Required,
                  DataType = NITypes.Error,
              },
              new CommonPluginNodeTerminalInfo()
              {
                  Name = "address list",
                  Direction = Direction.Input,
                  Usage = TerminalUsage.Required,
                  DataType = NITypes.Int16Array1D,
              },
              new CommonPluginNodeTerminalInfo()
              {
                  Name = "bus",
                  Direction = Direction.Input,
                  Usage = TerminalUsage.Required,
                  DataType = NITypes.Int32,
              },
        };

        /// <summary>
        /// Declared after _terminalData because static initializers run top to bottom; an earlier
        /// position would pass null as terminals.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            primitiveGroup: PrimitiveGroup.LVInternal,
            tagValue: 13,
            friendlyName: "EnableLocal",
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
        /// Only Create calls this, so the terminal set always comes from _terminalData.
        /// </summary>
        private EnableLocalPrimitive(Diagram diagram) :
            base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }

        /// <summary>
        /// Used by CopyNodeInto; all of this class's data is static, so only the base needs the
        /// source node and copy info.
        /// </summary>
        private EnableLocalPrimitive(Diagram newParentDiagram, EnableLocalPrimitive nodeToCopy, NodeCopyInfo copyInfo) :
            base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }

        /// <summary>
        /// Create a new EnableLocalPrimitive.
        /// </summary>
        public static EnableLocalPrimitive Create(Diagram diagram)
        {
            return new EnableLocalPrimitive(diagram);
        }

        /// <inheritdoc/>
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                // A fixed OR of flags, the same for every instance regardless of wiring or target.
                return RuntimeBehaviorFlags.Executable | RuntimeBehaviorFlags.Persistent | RuntimeBehaviorFlags.UIIndependent | RuntimeBehaviorFlags.Interactive | RuntimeBehaviorFlags.Timeable | RuntimeBehaviorFlags.RuntimeLocationPreferenceDefault;
            }
        }

        /// <inheritdoc/>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // Throws InvalidCastException if the new parent is any Node other than a Diagram.
            return new EnableLocalPrimitive((Diagram)newParentNode, this, copyInfo);
        }

        /// <summary>
        /// Indices mirror _terminalData positions, so reordering that list requires changing each
        /// index here; e.g. moving bus to the front would make ErrorOutTerminal, still reading
        /// index 0, return bus.
        /// </summary>
        public Terminal ErrorOutTerminal { get { return Terminals[0]; } }
        public Terminal StatusTerminal { get { return Terminals[1]; } }
        public Terminal ErrorInTerminal { get { return Terminals[2]; } }
        public Terminal AddressListTerminal { get { return Terminals[3]; } }
        public Terminal BusTerminal { get { return Terminals[4]; } }

        /// <inheritdoc/>
        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // Chosen for every target without looking at targetInfo.
            return DecomposeStrategy.CreateLowerLevelNodesInPlace;
        }

        /// <inheritdoc/>
        public override Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, ISemanticAnalysisTargetInfo targetInfo, CompileCancellationToken cancellationToken)
        {
            // Builds the replacement only from static state, so every instance of this primitive
            // decomposes identically.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
            // Nothing is awaited, so a finished task is returned and the cancellation token is
            // ignored.
            return AsyncHelpers.CompletedTask;
        }

        /// <summary>
        /// Gets the resource id.
        /// </summary>
        public int ResourceId
        {
            // Matches the resourceId stored in _primitiveData, keeping decomposition and the data
            // in agreement.
            get { return _staticResourceId; }
        }

        /// <summary>
        /// Gets the type specific primitive data.
        /// </summary>
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get { return _primitiveData; }
        }

        /// <summary>
        /// Gets the type specific primitive data.
        /// </summary>
        public TypeSpecificPrimitiveData TypeSpecificData
        {
            // Every node returns the same shared object.
            get { return StaticTypeSpecificData; }
        }

        /// <summary>
        /// Get the property value at the given index.
        /// </summary>
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Valid indices are 0 through 4; e.g. index 3 returns the address list entry, and 5 is
            // past the end.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            return _terminalData[index];
        }

        /// <summary>
        /// Get the property value at the given index.
        /// </summary>
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
}
