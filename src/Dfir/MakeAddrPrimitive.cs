using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Compiler.SemanticAnalysis;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using Dfir=NationalInstruments.Dfir;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using NationalInstruments.VI.Dfir;

namespace NationalInstruments.Gpib.Dfir
{
	/// <summary>
	/// Represents the Gpib Make Addr primitive in dfir
	/// </summary>
	public sealed class MakeAddrPrimitive : PluginNode
	{
		/// <summary>
		/// Constructor for the Gpib Make Addr primitive dfir node.
		/// </summary>
		/// <param name="diagram">The Diagram to which the MakeAddrPrimitive should be added.</param>
		private MakeAddrPrimitive(Diagram diagram) : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
		{
		}

		/// <summary>
		/// Constructor for the Gpib Make Addr primitive dfir node copy.
		/// </summary>
		/// <param name="newParentDiagram">The Diagram, which is the parent of newly copied node.</param>
		/// <param name="nodeToCopy">The MakeAddrPrimitive node being copied.</param>
		/// <param name="copyInfo">The object supplying the information about the copy.</param>
		private MakeAddrPrimitive(Diagram newParentDiagram, MakeAddrPrimitive nodeToCopy, NodeCopyInfo copyInfo)
			: base(newParentDiagram, nodeToCopy, copyInfo)
		{
		}

		/// <summary>
		/// This must stay above _primitiveData, because static initializers run in textual order.
		/// Moved below it, the primitive data would capture 0 instead of this id.
		/// </summary>
		private static readonly int _staticResourceId = 1967;

		/// <summary>
		/// Creates a new Gpib Make Addr primitive dfir node.
		/// </summary>
		/// <param name="diagram">The Diagram to which the MakeAddrPrimitive should be added.</param>
		/// <returns>The new dfir node</returns>
		public static MakeAddrPrimitive Create(Diagram diagram)
		{
			return new MakeAddrPrimitive(diagram);
		}

		/// <summary>
		/// Indicates the DFIR behavior of primitive instances.
		/// </summary>
		public override RuntimeBehaviorFlags RuntimeBehavior
		{
		   get
			{
				return RuntimeBehaviorFlags.HasErrorInput | RuntimeBehaviorFlags.HasStatusOutput | 
					   RuntimeBehaviorFlags.ErrorSource | RuntimeBehaviorFlags.CanHaltWhenExecuted |
					   RuntimeBehaviorFlags.HasSynchronization;
			}
		}

		/// <summary>
		/// Creates a copy of this node.
		/// </summary>
		/// <param name="newParentNode">The node that is the parent of the copied primitive.</param>
		/// <param name="copyInfo">Information about the copy operation.</param>
		/// <returns>A copy of this node.</returns>
		protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
		{
			// The 'as' cast yields null rather than throwing when the new parent is not a Diagram,
			// and that null is passed on to the base constructor.
			return new MakeAddrPrimitive(newParentNode as Diagram, this, copyInfo);
		}

		/// <summary>
		/// Gets the error out terminal.
		/// </summary>
		public Terminal ErrorOutTerminal { get { return Terminals[0]; } }

		/// <summary>
		/// Gets the packed address terminal.
		/// </summary>
		public Terminal PackedAddressTerminal { get { return Terminals[1]; } }

		/// <summary>
		/// Gets the error in terminal.
		/// </summary>
		public Terminal ErrorInTerminal { get { return Terminals[2]; } }

		/// <summary>
		/// Gets the secondary address terminal.
		/// </summary>
		public Terminal SecondaryAddressTerminal { get { return Terminals[3]; } }

		/// <summary>
		/// Gets the primary address terminal.
		/// </summary>
		public Terminal PrimaryAddressTerminal { get { return Terminals[4]; } }

		/// <summary>
		/// Static list containing the terminals provided by the Make Addr primitive.
		/// </summary>
		private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
			{
				//Output terminals
				new CommonPluginNodeTerminalInfo()
					{
						// List order fixes the Terminals indices used by the accessors above.
						// Outputs come first here: error out is 0 and packed address is 1. Inputs
						// follow: error in is 2, secondary address is 3, primary address is 4.
						Name = @"error out", 
						Direction = Direction.Output,
						Usage = TerminalUsage.RequiredCreatedWhenMissing, 
						DataType = NITypes.Error
					},

				new CommonPluginNodeTerminalInfo()
					{
						Name = @"packed address", 
						Direction = Direction.Output,
						Usage = TerminalUsage.RequiredCreatedWhenMissing, 
						DataType = NITypes.Int16
					},
		
				//Input Terminals.
				new CommonPluginNodeTerminalInfo()
					{
						Name = @"error in", 
						Direction = Direction.Input,
						Usage = TerminalUsage.RequiredCreatedWhenMissing, 
						DataType = NITypes.Error
					},

				new CommonPluginNodeTerminalInfo()
					{
						Name = @"secondary address", 
						Direction = Direction.Input,
						Usage = TerminalUsage.RequiredCreatedWhenMissing, 
						DataType = NITypes.Int16
					},

				new CommonPluginNodeTerminalInfo()
					{
						Name = @"primary address", 
						Direction = Direction.Input,
						Usage = TerminalUsage.RequiredCreatedWhenMissing, 
						DataType = NITypes.Int16
				    }
			};

		/// <summary>
		/// Positional arguments, in the order primitiveGroup, tagValue, friendlyName, resourceId,
		/// stringResourceId, descriptionResourceId, iconResourceId, groupIcon32ResourceId,
		/// groupIcon16ResourceId, maxInputHandleCount, hasErrorCase, terminals, isDynamic,
		/// isInterruptible, allowMultipleInstancesInReentrantClone. Inserting or swapping one
		/// shifts every later value. _terminalData and _staticResourceId are declared above so they
		/// are initialized before this runs.
		/// </summary>
		private static readonly TypeSpecificPrimitiveData _primitiveData =
			new TypeSpecificPrimitiveData(
				PrimitiveGroup.Builtin,
				17,
				@"MakeAddr",
				_staticResourceId,
				5,
				3,
				2,
				4807,
				7,
				0,
				false,
				_terminalData,
				false,
				true,
				false);

		/// <summary>
		/// Returns the type specific primitive data for the node.
		/// </summary>
		public static TypeSpecificPrimitiveData StaticTypeSpecificData
		{
			get
			{
				return _primitiveData;
			}
		}

		/// <summary>
		/// Returns the type specific primitive data for the node.
		/// </summary>
		public TypeSpecificPrimitiveData TypeSpecificData
		{
			get
			{
				return StaticTypeSpecificData;
			}
		} 

		/// <summary>
		/// Returns the type specific terminal data for the node.
		/// </summary>
		/// <param name="index">Index of the terminal required.</param>
		public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
		{
			// Checks the index against the static list before reading it.
			Verifier.VerifyArgumentInRange(index, _terminalData, "index"); 
			return _terminalData[index];
		}

		/// <summary>
		/// Returns the type specific terminal data for the node.
		/// </summary>
		/// <param name="index">Index of the terminal required.</param>
		public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
		{
			return GetStaticTypeSpecificTerminalData(index);
		}

		/// <summary>
		/// Gets a value indicating the strategy which the compiler should use when
		/// selecting when to decompose this node.
		/// </summary>
		/// <param name="targetInfo">The ISemanticAnalysisTargetInfo of the target.</param>
		/// <returns>Returns a DecomposeStrategy value.</returns>
		public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
		{
			// This node is always decomposed; its legacy primitive replaces it whatever the
			// target.
			return DecomposeStrategy.Always;
		}

		/// <summary>
		/// Decompose method for compiling.
		/// </summary>
		/// <param name="diagram">The diagram in which to decompose.</param>
		/// <param name="terminalAssociator">The DecompositionTerminalAssociator to assist with mapping of terminals.</param>
		/// <param name="targetInfo">Contains information about the build target.</param>
		/// <param name="cancellationToken">The token through which cancellation may be determined.</param>
		/// <returns>A task that represents the async decomposition compile method.</returns>
		public override Task DecomposeAsync(
			Diagram diagram,
			DecompositionTerminalAssociator terminalAssociator,
			ISemanticAnalysisTargetInfo targetInfo,
			CompileCancellationToken cancellationToken)
		{
			// The created legacy primitive is not kept, and no attributes are attached to it. It
			// carries only the static data, the terminal list and ResourceId.
			this.CreateLegacyPrimitiveFromPluginPrimitive(diagram,
				terminalAssociator,
				TypeSpecificData,
				_terminalData,
				ResourceId);

			return AsyncHelpers.CompletedTask;
		}
		/// <summary>
		/// Resource id of a node. 
		/// </summary>
		public int ResourceId
		{
			get
			{
				return _staticResourceId;
			}
		}
	}
}
