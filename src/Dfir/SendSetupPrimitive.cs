namespace NationalInstruments.Gpib.Dfir
{
    using System;
    using System.Collections.Generic;
    using global::NationalInstruments.Core;
    using global::NationalInstruments.Dfir;
    using global::NationalInstruments.NativeTarget.Compiler.Dfir;
    using global::NationalInstruments.VI.Dfir;
    using Common = global::NationalInstruments.CommonModel;
    using Dfir = global::NationalInstruments.Dfir;
    using SemanticAnalysis = global::NationalInstruments.Compiler.SemanticAnalysis;

    /// <summary>
    /// Representation of the Send Setup primitive in dataflow intermediate form
    /// </summary>
    public sealed class SendSetupPrimitive : Dfir.Plugin.PluginNode
    {
        #region Constructors
        /// <summary>
        /// Terminals are built from _terminalData, so Terminals[i] matches entry i of that list.
        /// The accessors below depend on this.
        /// </summary>
        private SendSetupPrimitive (Dfir.Diagram diagram)
            : base (diagram, PluginPrimitiveNode.GetTerminalInfo (_terminalData))
        {
        }

        /// <summary>
        /// Copy constructor, reached only through CopyNodeInto.
        /// </summary>
        private SendSetupPrimitive(Dfir.Diagram newParentDiagram, SendSetupPrimitive nodeToCopy, Dfir.NodeCopyInfo copyInfo) :
            base (newParentDiagram, nodeToCopy, copyInfo)
        {
        }

        /// <summary>
        /// Creates the primitive in the specified diagram
        /// </summary>
        /// <param name="diagram">The diagram that is to contain the new node.</param>
        /// <returns>A reference to the newly created SendSetupPrimitive instance.</returns>
        public static SendSetupPrimitive Create (Dfir.Diagram diagram)
        {
            // The constructors are private and the class is sealed, so new nodes come only from
            // here or from copying.
            return new SendSetupPrimitive (diagram);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the value of the RuntimeBehavior property
        /// </summary>
        /// <value>
        /// The value of RuntimeBehavior
        /// </value>
        public override Dfir.RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                // A fixed flag set, identical for every instance and independent of node state.
                return Dfir.RuntimeBehaviorFlags.Enabled | Dfir.RuntimeBehaviorFlags.CanJitEmit | Dfir.RuntimeBehaviorFlags.CanTrackDataAccess | Dfir.RuntimeBehaviorFlags.CanScalarize
                        | Dfir.RuntimeBehaviorFlags.HasSideEffects | Dfir.RuntimeBehaviorFlags.PerformsIO;
            }
            set
            {
                // The behavior is fixed for this primitive type, so an assignment is rejected with
                // InvalidOperationException rather than being silently ignored.
                throw new InvalidOperationException ("The set operation is not supported");
            }
        }
        
        /// <summary>
        /// Copies the node into the given parent diagram.
        /// </summary>
        /// <remarks>
        /// This method should only be used by the CopyNodeInto method of a parent diagram.
        /// </remarks>
        /// <param name="newParentNode">The diagram to receive the copy.</param>
        /// <param name="copyInfo">The node copy helper containing the mapping from original nodes to
        /// its copies.</param>
        /// <returns>A reference to the new copied Node instance.</returns>
        /// <exclude />
        protected override Dfir.Node CopyNodeInto (Dfir.Node newParentNode, Dfir.NodeCopyInfo copyInfo)
        {
            // The explicit cast throws InvalidCastException when the new parent is not a Diagram.
            return new SendSetupPrimitive ((Dfir.Diagram) newParentNode, this, copyInfo);
        }
        #endregion

        #region Node Accessors
        /// <summary>
        /// Gets the ErrorOutTerminal Terminal
        /// </summary>
        /// <value>
        /// The value of ErrorOutTerminal
        /// </value>
        public Dfir.Terminal ErrorOutTerminal { get { return Terminals[0]; } }

        /// <summary>
        /// Gets the StatusTerminal Terminal
        /// </summary>
        /// <value>
        /// The value of StatusTerminal
        /// </value>
        public Dfir.Terminal StatusTerminal { get { return Terminals[1]; } }

        /// <summary>
        /// Gets the ErrorInTerminal Terminal
        /// </summary>
        /// <value>
        /// The value of ErrorInTerminal
        /// </value>
        public Dfir.Terminal ErrorInTerminal { get { return Terminals[2]; } }

        /// <summary>
        /// Gets the AddressListTerminal Terminal
        /// </summary>
        /// <value>
        /// The value of AddressListTerminal
        /// </value>
        public Dfir.Terminal AddressListTerminal { get { return Terminals[3]; } }

        /// <summary>
        /// Gets the BusTerminal Terminal
        /// </summary>
        /// <value>
        /// The value of BusTerminal
        /// </value>
        public Dfir.Terminal BusTerminal { get { return Terminals[4]; } }
        #endregion

        #region Decompose functionality
        /// <summary>
        /// Returns when the node should be decomposed.
        /// </summary>
        /// <remarks>
        /// This method will be called before a pass through a diagram, before a visit to each
        /// node in the diagram. Passes are conducted at each phase of the compilation/linking
        /// process. This reports whether the node should be decomposed for this pass. 
        /// </remarks>
        /// <param name="targetInfo">Information concerning the compilation target.</param>
        /// <returns>The strategy that tells when the node should be decomposed.</returns>
        public override Dfir.Plugin.DecomposeStrategy DecomposeWhen (SemanticAnalysis.ISemanticAnalysisTargetInfo targetInfo)
        {
            // Returned for every target, because targetInfo is not read.
            return Dfir.Plugin.DecomposeStrategy.PlatformIndependent;
        }

        /// <summary>
        /// Decomposes the node into primitives of a lower level.
        /// </summary>
        /// <remarks>
        /// This method defines what happens for processes with the node decomposed during compilation.
        /// </remarks>
        /// <param name="diagram">The diagram that should receive the decomposed nodes.</param>
        /// <param name="terminalAssociator">Maps terminals of the current primitive to terminals of the new decomposed
        /// nodes.</param>
        /// <param name="targetInfo">Information concerning the compilation target.</param>
        /// <param name="cancellationToken">Token used to indicate that clients wish to quit early.</param>
        public override System.Threading.Tasks.Task DecomposeAsync(Dfir.Diagram diagram, Dfir.DecompositionTerminalAssociator terminalAssociator, SemanticAnalysis.ISemanticAnalysisTargetInfo targetInfo, Compiler.CompileCancellationToken cancellationToken)
        {
            // Uses the same _terminalData that built this node's terminals, so the decomposed
            // terminals map to these by index.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
            // Completes synchronously and never observes cancellationToken.
            return AsyncHelpers.CompletedTask;
        }
        #endregion

        #region Public static interface

        /// <summary>
        /// Must stay textually above _primitiveData. Static initializers run in order, and this
        /// readonly field reads as 0 until its own initializer has run.
        /// </summary>
        static readonly int _staticResourceId = 1983;
        /// <summary>
        ///  Gets the resource ID to use with JIT generation
        /// </summary>
        public int ResourceId
        { 
            // The same value is passed into _primitiveData, so the two cannot disagree.
            get { return _staticResourceId; } 
        }

        /// <summary>
        ///  Gets the type specific primitive data
        /// </summary>
        public static Dfir.TypeSpecificPrimitiveData StaticTypeSpecificData => _primitiveData;

        /// <summary>
        ///  Gets the typeSpecific data for the node represented by this instance
        /// </summary>
        public Dfir.TypeSpecificPrimitiveData TypeSpecificData => StaticTypeSpecificData;

        /// <summary>
        /// Outputs come first: error out at 0 and status at 1. The inputs follow: error in at 2,
        /// address list at 3 and bus at 4. These positions are the indexes hard-coded in the
        /// accessors above, so any reordering needs matching accessor changes. The list is static
        /// and mutable, so every instance shares it.
        /// </summary>
        static readonly List<Common.CommonPluginNodeTerminalInfo> _terminalData = new List<Common.CommonPluginNodeTerminalInfo>(){new Common.CommonPluginNodeTerminalInfo() { Name = "error out", Direction = Common.Direction.Output, Usage = Common.TerminalUsage.Standard, DataType = DataTypes.NITypes.Error }, new Common.CommonPluginNodeTerminalInfo() { Name = "status", Direction = Common.Direction.Output, Usage = Common.TerminalUsage.Standard, DataType = DataTypes.NITypes.BooleanArray1D }, new Common.CommonPluginNodeTerminalInfo() { Name = "error in", Direction = Common.Direction.Input, Usage = Common.TerminalUsage.Standard, DataType = DataTypes.NITypes.Error }, new Common.CommonPluginNodeTerminalInfo() { Name = "address list", Direction = Common.Direction.Input, Usage = Common.TerminalUsage.Standard, DataType = DataTypes.NITypes.Int16Array1D }, new Common.CommonPluginNodeTerminalInfo() { Name = "bus", Direction = Common.Direction.Input, Usage = Common.TerminalUsage.Standard, DataType = DataTypes.NITypes.Int32 }};
        /// <summary>
        ///  Gets the pluginNodeTerminalInfo data for the node at the given index by the given type. The index corresponds to the index of the terminal as stored by the Dfir.Closure this node is contained within.
        /// </summary>
        /// <param name="index">The zero-based index of the terminal. This corresponds to the index of the terminal as stored by the Dfir.ICloseableNode this node is contained within</param>
        /// <returns>Returns the Common.CommonPluginNodeTerminalInfo struct corresponding to the terminal at the given index position</returns>
        /// <exception cref="ArgumentOutOfRangeException ">The given index is outside of the valid range</exception>
        public static Common.CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Only indexes 0 to 4 pass. Anything else is rejected before the list indexer is
            // reached.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            return _terminalData[index];
        }

        /// <summary>
        ///  Gets the pluginNodeTerminalInfo data for the node at the given index by the given type. The index corresponds to the index of the terminal as stored by the Dfir.Closure this node is contained within.
        /// </summary>
        /// <param name="index">The zero-based index of the terminal. This corresponds to the index of the terminal as stored by the Dfir.ICloseableNode this node is contained within</param>
        /// <returns>Returns the Common.CommonPluginNodeTerminalInfo struct corresponding to the terminal at the given index position</returns>
        /// <exception cref="ArgumentOutOfRangeException ">The given index is outside of the valid range</exception>
        public Common.CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            // Delegates to the static overload, so every instance sees the same entries.
            return GetStaticTypeSpecificTerminalData(index);
        }

        /// <summary>
        /// The arguments are positional and most are int or bool. Swapping two of them still
        /// compiles but changes which setting each value configures. This must remain below
        /// _terminalData and _staticResourceId, or it would receive null and 0.
        /// </summary>
        static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(PrimitiveGroup.Instrument, 33, "SendSetup", _staticResourceId, 5, 3, 2, 4807, 7, 0, false, _terminalData, false, true, false);
        #endregion
    }
}
