namespace NationalInstruments.Gpib.Dfir
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using NationalInstruments.Compiler;
    using NationalInstruments.Compiler.SemanticAnalysis;
    using NationalInstruments.CommonModel;
    using NationalInstruments.Core;
    using NationalInstruments.Dfir;
    using NationalInstruments.Dfir.Plugin;
    using NationalInstruments.DataTypes;
    using NationalInstruments.VI.Dfir;
    using NationalInstruments.NativeTarget.Compiler.Dfir;
    
    /// <summary>
    /// Test SRQ Node.
    /// </summary>
    public sealed class TestSRQPrimitive : PluginNode
    {
        /// <summary>
        /// Must stay above _primitiveData. Static readonly fields are initialized in textual order,
        /// and this one reads 0 before its initializer runs.
        /// </summary>
        private static readonly int _staticResourceId = 1986;
        /// <summary>
        /// The order here is the index contract for BusTerminal (0) through ErrorOutTerminal (4)
        /// and for decomposition. WaitSRQPrimitive declares an identical list but holds its own
        /// copy, so editing one leaves the other unchanged.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
        {
            new CommonPluginNodeTerminalInfo() { Name = "bus", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Int32 },
            new CommonPluginNodeTerminalInfo() { Name = "error in", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "SRQ", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.Boolean },
            new CommonPluginNodeTerminalInfo() { Name = "status", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.BooleanArray1D },
            new CommonPluginNodeTerminalInfo() { Name = "error out", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.Error }
        };
        /// <summary>
        /// Named arguments make their order irrelevant, but the statement itself must stay after
        /// _terminalData and _staticResourceId. Otherwise it would capture null and 0.
        /// maxInputHandleCount is 2 here, while SetRWLS and SendLLO pass 0.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            primitiveGroup: PrimitiveGroup.Library,
            tagValue: 36,
            friendlyName: "TestSRQ",
            resourceId: _staticResourceId,
            stringResourceId: 5,
            descriptionResourceId: 2,
            iconResourceId: 3,
            groupIcon32ResourceId: 4807,
            groupIcon16ResourceId: 7,
            maxInputHandleCount: 2,
            hasErrorCase: false,
            terminals: _terminalData,
            isDynamic: false,
            isInterruptible: true,
            allowMultipleInstancesInReentrantClone: false);
    
        /// <summary>
        /// Terminals are built from _terminalData, so Terminals[i] matches entry i of that list.
        /// </summary>
        private TestSRQPrimitive(Diagram diagram)
            : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }
    
        /// <summary>
        /// Copy constructor, reached only through CopyNodeInto.
        /// </summary>
        private TestSRQPrimitive(Diagram newParentDiagram, TestSRQPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }
    
        /// <summary>
        /// Creates an instance of this node.
        /// </summary>
        /// <param name="diagram">Diagram object that will contain this node.</param>
        public static TestSRQPrimitive Create(Diagram diagram)
        {
            return new TestSRQPrimitive(diagram);
        }
    
        /// <summary>
        /// Gets the expected runtime behavior flags of this node.
        /// </summary>
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                // A fixed set, identical to the one in WaitSRQ, SetRWLS and SendLLO. Each class
                // returns its own copy, so a change here does not carry over to them.
                return RuntimeBehaviorFlags.ExitsOnInvalidHandle |
                    RuntimeBehaviorFlags.SuspendsExecution |
                    RuntimeBehaviorFlags.ClearsThreadExecutionContext |
                    RuntimeBehaviorFlags.HasSuspensionStates |
                    RuntimeBehaviorFlags.HasInterruptionStates;
            }
        }
    
        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="copyInfo">Information about the copy operation.</param>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The cast throws InvalidCastException when the new parent is not a Diagram.
            return new TestSRQPrimitive((Diagram)newParentNode, this, copyInfo);
        }
        
        /// <summary>
        /// bus input terminal.
        /// </summary>
        public Terminal BusTerminal
        {
            get { return Terminals[0]; }
        }
        
        /// <summary>
        /// error in input terminal.
        /// </summary>
        public Terminal ErrorInTerminal
        {
            get { return Terminals[1]; }
        }
        
        /// <summary>
        /// SRQ output terminal.
        /// </summary>
        public Terminal SRQTerminal
        {
            get { return Terminals[2]; }
        }
        
        /// <summary>
        /// status output terminal.
        /// </summary>
        public Terminal StatusTerminal
        {
            get { return Terminals[3]; }
        }
        
        /// <summary>
        /// error out output terminal.
        /// </summary>
        public Terminal ErrorOutTerminal
        {
            get { return Terminals[4]; }
        }
        
        /// <summary>
        /// Test SRQ node is always decomposed in order to circumvent the 
        /// native custom node compiler support.
        /// </summary>
        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // The same strategy is returned whatever targetInfo holds.
            return DecomposeStrategy.Always;
        }
        
        /// <summary>
        /// Test SRQ node.
        /// </summary>
        public override Task DecomposeAsync(
            Diagram diagram, 
            DecompositionTerminalAssociator terminalAssociator, 
            ISemanticAnalysisTargetInfo targetInfo, 
            CompileCancellationToken cancellationToken)
        {
            // Reuses _terminalData, so the decomposed terminals correspond to this node's
            // terminals by index.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
    
            // Completes synchronously, and cancellationToken is not checked.
            return AsyncHelpers.CompletedTask;
        }
    
        /// <summary>
        /// Gets the node's resource id.
        /// </summary>
        public int ResourceId
        {
            get { return _staticResourceId; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get { return _primitiveData; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get { return StaticTypeSpecificData; }
        }
        
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Only indexes 0 to 4 pass. Anything else is rejected before the list indexer is
            // reached.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            return _terminalData[index];
        }
    
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
    
    /// <summary>
    /// Wait SRQ Node.
    /// </summary>
    public sealed class WaitSRQPrimitive : PluginNode
    {
        /// <summary>
        /// Must stay above _primitiveData. Until its initializer runs, this readonly field reads 0.
        /// </summary>
        private static readonly int _staticResourceId = 1990;
        /// <summary>
        /// This list has the same content and order as the one in TestSRQPrimitive. Indexes 0 to 4
        /// back BusTerminal through ErrorOutTerminal below.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
        {
            new CommonPluginNodeTerminalInfo() { Name = "bus", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Int32 },
            new CommonPluginNodeTerminalInfo() { Name = "error in", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "SRQ", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.Boolean },
            new CommonPluginNodeTerminalInfo() { Name = "status", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.BooleanArray1D },
            new CommonPluginNodeTerminalInfo() { Name = "error out", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.Error }
        };
        /// <summary>
        /// This matches TestSRQPrimitive's data except for the tag value, the friendly name and the
        /// resource ID. It must follow _terminalData and _staticResourceId in the file.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            primitiveGroup: PrimitiveGroup.Library,
            tagValue: 40,
            friendlyName: "WaitSRQ",
            resourceId: _staticResourceId,
            stringResourceId: 5,
            descriptionResourceId: 2,
            iconResourceId: 3,
            groupIcon32ResourceId: 4807,
            groupIcon16ResourceId: 7,
            maxInputHandleCount: 2,
            hasErrorCase: false,
            terminals: _terminalData,
            isDynamic: false,
            isInterruptible: true,
            allowMultipleInstancesInReentrantClone: false);
    
        /// <summary>
        /// Terminals are built from _terminalData, so the accessor indexes follow that list's
        /// order.
        /// </summary>
        private WaitSRQPrimitive(Diagram diagram)
            : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }
    
        private WaitSRQPrimitive(Diagram newParentDiagram, WaitSRQPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }
    
        /// <summary>
        /// Creates an instance of this node.
        /// </summary>
        /// <param name="diagram">Diagram object that will contain this node.</param>
        public static WaitSRQPrimitive Create(Diagram diagram)
        {
            return new WaitSRQPrimitive(diagram);
        }
    
        /// <summary>
        /// Gets the expected runtime behavior flags of this node.
        /// </summary>
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                // A fixed flag set that does not depend on node state.
                return RuntimeBehaviorFlags.ExitsOnInvalidHandle |
                    RuntimeBehaviorFlags.SuspendsExecution |
                    RuntimeBehaviorFlags.ClearsThreadExecutionContext |
                    RuntimeBehaviorFlags.HasSuspensionStates |
                    RuntimeBehaviorFlags.HasInterruptionStates;
            }
        }
    
        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="copyInfo">Information about the copy operation.</param>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The cast throws InvalidCastException for a non-Diagram parent.
            return new WaitSRQPrimitive((Diagram)newParentNode, this, copyInfo);
        }
        
        /// <summary>
        /// bus input terminal.
        /// </summary>
        public Terminal BusTerminal
        {
            get { return Terminals[0]; }
        }
        
        /// <summary>
        /// error in input terminal.
        /// </summary>
        public Terminal ErrorInTerminal
        {
            get { return Terminals[1]; }
        }
        
        /// <summary>
        /// SRQ output terminal.
        /// </summary>
        public Terminal SRQTerminal
        {
            get { return Terminals[2]; }
        }
        
        /// <summary>
        /// status output terminal.
        /// </summary>
        public Terminal StatusTerminal
        {
            get { return Terminals[3]; }
        }
        
        /// <summary>
        /// error out output terminal.
        /// </summary>
        public Terminal ErrorOutTerminal
        {
            get { return Terminals[4]; }
        }
        
        /// <summary>
        /// Wait SRQ node is always decomposed in order to circumvent the 
        /// native custom node compiler support.
        /// </summary>
        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // targetInfo is ignored, so every target gets this strategy.
            return DecomposeStrategy.Always;
        }
        
        /// <summary>
        /// Wait SRQ node.
        /// </summary>
        public override Task DecomposeAsync(
            Diagram diagram, 
            DecompositionTerminalAssociator terminalAssociator, 
            ISemanticAnalysisTargetInfo targetInfo, 
            CompileCancellationToken cancellationToken)
        {
            // The same terminal list as construction keeps the decomposed terminals aligned by
            // index.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
    
            // Synchronous, and cancellationToken is never observed.
            return AsyncHelpers.CompletedTask;
        }
    
        /// <summary>
        /// Gets the node's resource id.
        /// </summary>
        public int ResourceId
        {
            get { return _staticResourceId; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get { return _primitiveData; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get { return StaticTypeSpecificData; }
        }
        
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Only indexes 0 to 4 are accepted.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            return _terminalData[index];
        }
    
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
    
    /// <summary>
    /// Set RWLS Node.
    /// </summary>
    public sealed class SetRWLSPrimitive : PluginNode
    {
        /// <summary>
        /// Must stay above _primitiveData because of textual initialization order.
        /// </summary>
        private static readonly int _staticResourceId = 1984;
        /// <summary>
        /// Outputs come first: error out at 0 and status at 1. The inputs follow: error in at 2,
        /// address list at 3 and bus at 4. This is the same layout as SendSetupPrimitive's list,
        /// but with Usage Normal instead of Standard.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
        {
            new CommonPluginNodeTerminalInfo() { Name = "error out", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "status", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.BooleanArray1D },
            new CommonPluginNodeTerminalInfo() { Name = "error in", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "address list", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Int16Array1D },
            new CommonPluginNodeTerminalInfo() { Name = "bus", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Int32 }
        };
        /// <summary>
        /// Must follow _terminalData and _staticResourceId. maxInputHandleCount is 0 here, whereas
        /// TestSRQ and WaitSRQ pass 2.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            primitiveGroup: PrimitiveGroup.Library,
            tagValue: 34,
            friendlyName: "SetRWLS",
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
        /// Terminals are built from _terminalData, which fixes the accessor indexes below.
        /// </summary>
        private SetRWLSPrimitive(Diagram diagram)
            : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }
    
        private SetRWLSPrimitive(Diagram newParentDiagram, SetRWLSPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }
    
        /// <summary>
        /// Creates an instance of this node.
        /// </summary>
        /// <param name="diagram">Diagram object that will contain this node.</param>
        public static SetRWLSPrimitive Create(Diagram diagram)
        {
            return new SetRWLSPrimitive(diagram);
        }
    
        /// <summary>
        /// Gets the expected runtime behavior flags of this node.
        /// </summary>
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                // A fixed set that is the same for every instance.
                return RuntimeBehaviorFlags.ExitsOnInvalidHandle |
                    RuntimeBehaviorFlags.SuspendsExecution |
                    RuntimeBehaviorFlags.ClearsThreadExecutionContext |
                    RuntimeBehaviorFlags.HasSuspensionStates |
                    RuntimeBehaviorFlags.HasInterruptionStates;
            }
        }
    
        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="copyInfo">Information about the copy operation.</param>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The explicit cast throws InvalidCastException when the new parent is not a Diagram.
            return new SetRWLSPrimitive((Diagram)newParentNode, this, copyInfo);
        }
        
        /// <summary>
        /// error out output terminal.
        /// </summary>
        public Terminal ErrorOutTerminal
        {
            get { return Terminals[0]; }
        }
        
        /// <summary>
        /// status output terminal.
        /// </summary>
        public Terminal StatusTerminal
        {
            get { return Terminals[1]; }
        }
        
        /// <summary>
        /// error in input terminal.
        /// </summary>
        public Terminal ErrorInTerminal
        {
            get { return Terminals[2]; }
        }
        
        /// <summary>
        /// address list input terminal.
        /// </summary>
        public Terminal AddressListTerminal
        {
            get { return Terminals[3]; }
        }
        
        /// <summary>
        /// bus input terminal.
        /// </summary>
        public Terminal BusTerminal
        {
            get { return Terminals[4]; }
        }
        
        /// <summary>
        /// Set RWLS node is always decomposed in order to circumvent the 
        /// native custom node compiler support.
        /// </summary>
        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // Chosen without reading targetInfo.
            return DecomposeStrategy.Always;
        }
        
        /// <summary>
        /// Set RWLS node.
        /// </summary>
        public override Task DecomposeAsync(
            Diagram diagram, 
            DecompositionTerminalAssociator terminalAssociator, 
            ISemanticAnalysisTargetInfo targetInfo, 
            CompileCancellationToken cancellationToken)
        {
            // Decomposes with the same _terminalData, so the new terminals line up by index with
            // this node's.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
    
            // Returns an already completed task and ignores cancellationToken.
            return AsyncHelpers.CompletedTask;
        }
    
        /// <summary>
        /// Gets the node's resource id.
        /// </summary>
        public int ResourceId
        {
            get { return _staticResourceId; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get { return _primitiveData; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get { return StaticTypeSpecificData; }
        }
        
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Only indexes 0 to 4 are accepted.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            return _terminalData[index];
        }
    
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
    
    /// <summary>
    /// Send LLO Node.
    /// </summary>
    public sealed class SendLLOPrimitive : PluginNode
    {
        /// <summary>
        /// Must stay above _primitiveData, since it reads 0 until its own initializer has run.
        /// </summary>
        private static readonly int _staticResourceId = 1982;
        /// <summary>
        /// There are only four entries. Without an address list, bus sits at index 3 rather than 4
        /// as in SetRWLSPrimitive, so accessor indexes cannot be copied between the two classes.
        /// </summary>
        private static readonly List<CommonPluginNodeTerminalInfo> _terminalData = new List<CommonPluginNodeTerminalInfo>()
        {
            new CommonPluginNodeTerminalInfo() { Name = "error out", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "status", Direction = Direction.Output, Usage = TerminalUsage.Normal, DataType = NITypes.BooleanArray1D },
            new CommonPluginNodeTerminalInfo() { Name = "error in", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Error },
            new CommonPluginNodeTerminalInfo() { Name = "bus", Direction = Direction.Input, Usage = TerminalUsage.Normal, DataType = NITypes.Int32 }
        };
        /// <summary>
        /// Must follow _terminalData and _staticResourceId in the file, or it would capture null
        /// and 0.
        /// </summary>
        private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(
            primitiveGroup: PrimitiveGroup.Library,
            tagValue: 32,
            friendlyName: "SendLLO",
            resourceId: _staticResourceId,
            stringResourceId: 4,
            descriptionResourceId: 2,
            iconResourceId: 2,
            groupIcon32ResourceId: 4805,
            groupIcon16ResourceId: 5,
            maxInputHandleCount: 0,
            hasErrorCase: false,
            terminals: _terminalData,
            isDynamic: false,
            isInterruptible: true,
            allowMultipleInstancesInReentrantClone: false);
    
        /// <summary>
        /// Terminals are built from _terminalData, so Terminals[i] matches entry i.
        /// </summary>
        private SendLLOPrimitive(Diagram diagram)
            : base(diagram, PluginPrimitiveNode.GetTerminalInfo(_terminalData))
        {
        }
    
        private SendLLOPrimitive(Diagram newParentDiagram, SendLLOPrimitive nodeToCopy, NodeCopyInfo copyInfo)
            : base(newParentDiagram, nodeToCopy, copyInfo)
        {
        }
    
        /// <summary>
        /// Creates an instance of this node.
        /// </summary>
        /// <param name="diagram">Diagram object that will contain this node.</param>
        public static SendLLOPrimitive Create(Diagram diagram)
        {
            return new SendLLOPrimitive(diagram);
        }
    
        /// <summary>
        /// Gets the expected runtime behavior flags of this node.
        /// </summary>
        public override RuntimeBehaviorFlags RuntimeBehavior
        {
            get
            {
                // A fixed flag set, independent of node state.
                return RuntimeBehaviorFlags.ExitsOnInvalidHandle |
                    RuntimeBehaviorFlags.SuspendsExecution |
                    RuntimeBehaviorFlags.ClearsThreadExecutionContext |
                    RuntimeBehaviorFlags.HasSuspensionStates |
                    RuntimeBehaviorFlags.HasInterruptionStates;
            }
        }
    
        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="copyInfo">Information about the copy operation.</param>
        protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
        {
            // The cast throws InvalidCastException for a non-Diagram parent.
            return new SendLLOPrimitive((Diagram)newParentNode, this, copyInfo);
        }
        
        /// <summary>
        /// error out output terminal.
        /// </summary>
        public Terminal ErrorOutTerminal
        {
            get { return Terminals[0]; }
        }
        
        /// <summary>
        /// status output terminal.
        /// </summary>
        public Terminal StatusTerminal
        {
            get { return Terminals[1]; }
        }
        
        /// <summary>
        /// error in input terminal.
        /// </summary>
        public Terminal ErrorInTerminal
        {
            get { return Terminals[2]; }
        }
        
        /// <summary>
        /// bus input terminal.
        /// </summary>
        public Terminal BusTerminal
        {
            // Index 3 is the last entry of this four-entry layout.
            get { return Terminals[3]; }
        }
        
        /// <summary>
        /// Send LLO node is always decomposed in order to circumvent the 
        /// native custom node compiler support.
        /// </summary>
        public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
        {
            // The same strategy is used for every target.
            return DecomposeStrategy.Always;
        }
        
        /// <summary>
        /// Send LLO node.
        /// </summary>
        public override Task DecomposeAsync(
            Diagram diagram, 
            DecompositionTerminalAssociator terminalAssociator, 
            ISemanticAnalysisTargetInfo targetInfo, 
            CompileCancellationToken cancellationToken)
        {
            // The same terminal list as construction keeps the decomposed terminals aligned by
            // index.
            this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
    
            // Synchronous, and cancellationToken is unused.
            return AsyncHelpers.CompletedTask;
        }
    
        /// <summary>
        /// Gets the node's resource id.
        /// </summary>
        public int ResourceId
        {
            get { return _staticResourceId; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public static TypeSpecificPrimitiveData StaticTypeSpecificData
        {
            get { return _primitiveData; }
        }
        
        /// <summary>
        /// Gets type specific primitive data.
        /// </summary>
        public TypeSpecificPrimitiveData TypeSpecificData
        {
            get { return StaticTypeSpecificData; }
        }
        
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
        {
            // Only indexes 0 to 3 pass for this four-terminal node.
            Verifier.VerifyArgumentInRange(index, _terminalData, "index");
            return _terminalData[index];
        }
    
        /// <summary>
        /// Gets type specific terminal data.
        /// </summary>
        public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
        {
            return GetStaticTypeSpecificTerminalData(index);
        }
    }
}
