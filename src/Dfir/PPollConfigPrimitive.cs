using NationalInstruments.CommonModel;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.VI.Dfir;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.Compiler;
using NationalInstruments.Compiler.SemanticAnalysis;
using NationalInstruments.Core;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using Diagram = NationalInstruments.Dfir.Diagram;
using NodeCopyInfo = NationalInstruments.Dfir.NodeCopyInfo;

namespace NationalInstruments.Gpib.Dfir
{
	/// <summary>
	/// Dataflow intermediate representation node of class PPollConfigPrimitive.
	/// </summary>
	public sealed class PPollConfigPrimitive : PluginNode
	{
	    /// <summary>
		/// Initializes a new instance of <see cref="PPollConfigPrimitive"/>.
		/// </summary>
		/// <param name="diagram">Dfir diagram to contain the node</param>
		private PPollConfigPrimitive(Diagram diagram)
            : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="PPollConfigPrimitive"/>.
		/// </summary>
		private PPollConfigPrimitive(Diagram newParentDiagram, PPollConfigPrimitive nodeToCopy, NodeCopyInfo copyInfo)
			: base(newParentDiagram, nodeToCopy, copyInfo)
		{
		}

		/// <summary>
		/// Create a new instance of PPollConfigPrimitive
		/// </summary>
		/// <param name="diagram">Diagram to contain the node</param>
		/// <returns>New PPollConfigPrimitive instance</returns>
		public static PPollConfigPrimitive Create(Diagram diagram)
		{
			return new PPollConfigPrimitive(diagram);
		}

		/// <summary>
		/// Declares the runtime behavior of the PPollConfig primitive node.
		/// </summary>
		public override RuntimeBehaviorFlags RuntimeBehavior => RuntimeBehaviorFlags.Disableable |
            RuntimeBehaviorFlags.DisableableDuringEditTimeDeployment |
            RuntimeBehaviorFlags.DataflowNode |
            RuntimeBehaviorFlags.MultipleInstancesPerDiagram |
            RuntimeBehaviorFlags.RunTimeSystemSequence;

	    /// <summary>
        /// Overrides the Node.CopyNodeInto method and call a PPollConfigPrimitive private constructor.
        /// By default, the copied node will be parented by the target diagram
        /// </summary>
        /// <param name="newParentNode">Target node that would hold the newly copied node</param>
        /// <param name="copyInfo">Describes the info of node being copied from source diagram</param>
        /// <returns>New PPollConfigPrimitive instance</returns>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The cast requires the new parent to be a Diagram; any other node type throws
            // InvalidCastException.
            return new PPollConfigPrimitive((Diagram)newParentNode, this, copyInfo);
        }

	    /// <summary>
	    /// Convenience getter for the Error Out Terminal
	    /// </summary>
	    public Terminal ErrorOutTerminal => Terminals[0];

	    /// <summary>
	    /// Convenience getter for the Status Terminal
	    /// </summary>
	    public Terminal StatusTerminal => Terminals[1];

	    /// <summary>
	    /// Convenience getter for the Error In Terminal
	    /// </summary>
	    public Terminal ErrorInTerminal => Terminals[2];

	    /// <summary>
	    /// Convenience getter for the Sense Terminal
	    /// </summary>
	    public Terminal SenseTerminal => Terminals[3];

	    /// <summary>
	    /// Convenience getter for the Dataline Terminal
	    /// </summary>
	    public Terminal DatalineTerminal => Terminals[4];

	    /// <summary>
	    /// Convenience getter for the Address Terminal
	    /// </summary>
	    public Terminal AddressTerminal => Terminals[5];

	    /// <summary>
	    /// Convenience getter for the Bus Terminal
	    /// </summary>
	    public Terminal BusTerminal => Terminals[6];

        /// <summary>
		/// Determine when the plugin primitive should be decomposed.
		/// </summary>
		/// <param name="targetInfo">Provides information about the target performing the decomposition.</param>
		/// <remarks>Decomposition always occurs at edit time.</remarks>
		public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // Decomposition happens at edit time, whatever the target, so targetInfo is not
            // consulted.
            return DecomposeStrategy.EditTime;
        }

		/// <summary>
		/// Decompose the PPoll Config primitive pre-compile to its associated legacy primitive on the block diagram.
		/// </summary>
		/// <param name="diagram">The diagram in which the textual code has to be generated</param>
		/// <param name="terminalAssociator">DecompositionTerminalAssociator. This is how to map the current primitives Dfir terminals to the newly
		/// created legacy dfir nodes.</param>
		/// <param name="targetInfo">This interface has getter methods which can be used to logically describe the platform where the node is being decomposed.</param>
		/// <param name="cancellationToken">This is implicitly cancelled when a user presses the kill switch.  Code calling into this method should be co-operative 
		/// when seeing cancellationRequested and throw an exception if performing a long running operation while this call is in progress.</param>
		public override Task DecomposeAsync(Diagram diagram, DecompositionTerminalAssociator terminalAssociator, ISemanticAnalysisTargetInfo targetInfo,
			CompileCancellationToken cancellationToken)
		{
			// The legacy primitive is built from the same terminal list that created this node's
			// terminals, so the terminal positions line up during mapping. The returned primitive
			// is not kept.
			this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
            return AsyncHelpers.CompletedTask;
        }

	    /// <summary>Gets the Legacy Resource ID for the PPoll Config primitive.</summary>
	    public int ResourceId => _staticResourceId;

	    /// <summary>Legacy Resource ID for the PPoll Config primitive.</summary>
	    private static readonly int _staticResourceId = 1970;

	    /// <summary>TypeSpecificData defines the palette icon.</summary>
	    public static TypeSpecificPrimitiveData StaticTypeSpecificData => _primitiveData;

        /// <summary>
        /// Entry order fixes the Terminals indices the accessors read. The outputs, error out and
        /// status, are at 0 and 1. The inputs are error in at 2, sense at 3, dataline at 4, address
        /// at 5 and bus at 6. Reordering entries silently rebinds every accessor.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
            {
                new CommonPluginNodeTerminalInfo()
                {
                    // Usage differs per entry: dataline and address use ErrorOutMultiSource, and
                    // every other entry uses ErrorOut.
                    Name = "error out",
                    Direction = Direction.Output,
                    Usage = TerminalUsage.ErrorOut,
                    DataType = NationalInstruments.DataTypes.NITypes.Error
                },
                new CommonPluginNodeTerminalInfo()
                {
                    Name = "status",
                    Direction = Direction.Output,
                    Usage = TerminalUsage.ErrorOut,
                    DataType = NationalInstruments.DataTypes.NITypes.BooleanArray1D
                },
                new CommonPluginNodeTerminalInfo()
                {
                    Name = "error in",
                    Direction = Direction.Input,
                    Usage = TerminalUsage.ErrorOut,
                    DataType = NationalInstruments.DataTypes.NITypes.Error
                },
                new CommonPluginNodeTerminalInfo()
                {
                    Name = "sense",
                    Direction = Direction.Input,
                    Usage = TerminalUsage.ErrorOut,
                    DataType = NationalInstruments.DataTypes.NITypes.Boolean
                },
                new CommonPluginNodeTerminalInfo()
                {
                    Name = "dataline",
                    Direction = Direction.Input,
                    Usage = TerminalUsage.ErrorOutMultiSource,
                    DataType = NationalInstruments.DataTypes.NITypes.Int16
                },
                new CommonPluginNodeTerminalInfo()
                {
                    Name = "address",
                    Direction = Direction.Input,
                    Usage = TerminalUsage.ErrorOutMultiSource,
                    DataType = NationalInstruments.DataTypes.NITypes.Int16
                },
                new CommonPluginNodeTerminalInfo()
                {
                    Name = "bus",
                    Direction = Direction.Input,
                    Usage = TerminalUsage.ErrorOut,
                    DataType = NationalInstruments.DataTypes.NITypes.Int32
                }
            };

        /// <summary>
        /// _staticResourceId and _terminalData are declared above this field, so they are
        /// initialized first, because static initializers run in textual order. Moving either below
        /// would give a resource id of 0 or a null terminal list. The first two positional
        /// arguments are primitiveGroup and tagValue; friendlyName follows.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData
           = new TypeSpecificPrimitiveData(PrimitiveGroup.Function,
                               20,
                               "PPollConfig",
                               resourceId: _staticResourceId,
                               stringResourceId: 7,
                               descriptionResourceId: 5,
                               iconResourceId: 2,
                               groupIcon32ResourceId: 4828,
                               groupIcon16ResourceId: 28,
                               maxInputHandleCount: 0,
                               hasErrorCase: false,
                               terminals: _terminalData,
                               isDynamic: false,
                               isInterruptible: true,
                               allowMultipleInstancesInReentrantClone: false);

		/// <summary>
		/// Returns the type specific data for this node - the same as the static data.
		/// </summary>
		public TypeSpecificPrimitiveData TypeSpecificData => StaticTypeSpecificData;

	    /// <summary>Returns the CommonPluginNodeTerminalInfo for the specified index</summary>
	    public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
	    {
	        // Indices outside _terminalData are rejected here before the list is read.
	        Verifier.VerifyArgumentInRange(index, _terminalData, nameof(index));
	        // The same list instance is returned for every node, so entries must not be modified
	        // through the result.
	        return _terminalData[index];
	    }

	    /// <summary>Returns the CommonPluginNodeTerminalInfo for the specified terminal in this node</summary>
	    public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index) => GetStaticTypeSpecificTerminalData(index);
	}
}
