namespace NationalInstruments.Gpib.Dfir
{
using System;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.DataTypes;
using NationalInstruments.VI.Dfir;
using NationalInstruments.VI.Dfir.Plugin;
using NationalInstruments.VI.Semantics.Dfir;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Compiler.SemanticAnalysis;
using NationalInstruments.Dfir.ExecutionAnalysis;
using NationalInstruments.NativeTarget.Compiler.Dfir;

/// <summary>
/// This is the Dataflow IR node associated with the FindLstn primitive in the <code>LabVIEWPrimitiveAPIs</code> API.
/// It has all of the control terminals associated with the polymorphic primitive method(s) and it also stores the
/// resource identifiers in its type-specific data.
/// It will decompose to a <see cref="NationalInstruments.NativeTarget.Compiler.Dfir.FindLstnNode"/>, which is the legacy equivalent.
/// If legacy support is ever dropped, the decomposition will need to be manually filled in.
/// </summary>
public sealed class FindLstnPrimitive : PluginNode
{
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="diagram">The diagram to create this node in.</param>
    private FindLstnPrimitive(Diagram diagram)
        : base(diagram, VI.Dfir.PluginPrimitiveNode.GetTerminalInfo(_terminalData))
    {
    }


    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="newParentDiagram">The diagram to create this node in.</param>
    /// <param name="nodeToCopy">The node to copy.</param>
    /// <param name="copyInfo">Copy information relative to other nodes being copied.</param>
    private FindLstnPrimitive(Diagram newParentDiagram, FindLstnPrimitive nodeToCopy, NodeCopyInfo copyInfo)
        : base(newParentDiagram, nodeToCopy, copyInfo)
    {
    }

    /// <summary>
    /// Creates a FindLstnPrimitive in the specified diagram.
    /// </summary>
    /// <param name="diagram">The diagram to create this node in.</param>
    /// <returns>The newly created node.</returns>
    public static FindLstnPrimitive Create(Diagram diagram)
    {
        // The only way to build a new node, since both constructors are private.
        return new FindLstnPrimitive(diagram);
    }
    #endregion

    #region Node Members

    /// <inheritdoc/>
    public override RuntimeBehaviorFlags RuntimeBehavior =>
        RuntimeBehaviorFlags.CanThrowSoftware |
        RuntimeBehaviorFlags.CanRequestUIThread |
        RuntimeBehaviorFlags.CanUseDebugger |
        RuntimeBehaviorFlags.IsClusterFriendly |
        RuntimeBehaviorFlags.IsNotArrayFriendly;

    /// <inheritdoc/>
    protected override Node CopyNodeInto(Node newParentNode, NodeCopyInfo copyInfo)
    {
        // A non-Diagram newParentNode makes this cast throw InvalidCastException.
        return new FindLstnPrimitive((Diagram)newParentNode, this, copyInfo);
    }

    #endregion node members

    #region Accessors

    /// <summary>
    /// Returns the Error Out terminal.
    /// </summary>
    public Terminal ErrorOutTerminal => Terminals[0];

    /// <summary>
    /// Returns the Number of Listeners terminal.
    /// </summary>
    public Terminal NumberOfListenersTerminal => Terminals[1];

    /// <summary>
    /// Returns the Status terminal.
    /// </summary>
    public Terminal StatusTerminal => Terminals[2];

    /// <summary>
    /// Returns the Listener Address List terminal.
    /// </summary>
    public Terminal ListenerAddressListTerminal => Terminals[3];

    /// <summary>
    /// Returns the Error In terminal.
    /// </summary>
    public Terminal ErrorInTerminal => Terminals[4];

    /// <summary>
    /// Returns the Limit terminal.
    /// </summary>
    public Terminal LimitTerminal => Terminals[5];

    /// <summary>
    /// Returns the Address List terminal.
    /// </summary>
    public Terminal AddressListTerminal => Terminals[6];

    /// <summary>
    /// Returns the Bus terminal.
    /// </summary>
    public Terminal BusTerminal => Terminals[7];

    #endregion

    #region Decomposition

    /// <inheritdoc/>
    public override DecomposeStrategy DecomposeWhen(ISemanticAnalysisTargetInfo targetInfo)
    {
        // Chosen without regard to targetInfo.
        return DecomposeStrategy.DuringDecomposition;
    }

    /// <inheritdoc/>
    public override System.Threading.Tasks.Task DecomposeAsync(Diagram diagram,
                                             DecompositionTerminalAssociator terminalAssociator,
                                             ISemanticAnalysisTargetInfo targetInfo,
                                             CompileCancellationToken cancellationToken)
    {
        // Hands the shared metadata, terminal list and resource id to the legacy builder. The work
        // is synchronous, so a completed task is returned.
        this.CreateLegacyPrimitiveFromPluginPrimitive(diagram, terminalAssociator, TypeSpecificData, _terminalData, ResourceId);
        return Core.AsyncHelpers.CompletedTask;
    }

    #endregion

    #region Primitive Metadata

    /// <summary>
    /// Gets the primitive's identifier for use in the VIA service. Used to distinguish primitives within a primitive group.
    /// </summary>
    public int ResourceId => _staticResourceId;

    /// <summary>
    /// Gets the static <see cref="TypeSpecificPrimitiveData"/> of this primitive.
    /// </summary>
    public static TypeSpecificPrimitiveData StaticTypeSpecificData => _primitiveData;
    
    /// <inheritdoc/>
    public TypeSpecificPrimitiveData TypeSpecificData => _primitiveData;

    /// <summary>
    /// Gets the <see cref="CommonPluginNodeTerminalInfo"/> at the specified index.
    /// </summary>
    /// <param name="index">The index of the type specific terminal data to obtain.</param>
    /// <returns>The type specific terminal data of the requested terminal.</returns>
    public static CommonPluginNodeTerminalInfo GetStaticTypeSpecificTerminalData(int index)
    {
        // Valid indices are 0..7, one per entry in _terminalData. Anything else is rejected before
        // the list is read.
        Verifier.VerifyArgumentInRange(index, _terminalData, nameof(index));
        return _terminalData[index];
    }

    /// <summary>
    /// Gets the <see cref="CommonPluginNodeTerminalInfo"/> at the specified index.
    /// </summary>
    /// <param name="index">The index of the type specific terminal data to obtain.</param>
    /// <returns>The type specific terminal data of the requested terminal.</returns>
    public CommonPluginNodeTerminalInfo GetTypeSpecificTerminalData(int index)
    {
        return GetStaticTypeSpecificTerminalData(index);
    }

    /// <summary>
    /// Declared after the members that use it, but static initializers still complete before any of
    /// them run. What matters is that it precedes _primitiveData in the text, or _primitiveData
    /// would record resource id 0.
    /// </summary>
    private static readonly int _staticResourceId = 1965;

    /// <summary>
    /// Outputs come first (0..3), then inputs (4..7). The accessors above read Terminals by these
    /// positions, so reordering entries changes what each accessor returns.
    /// </summary>
    private static readonly System.Collections.Generic.List<CommonPluginNodeTerminalInfo> _terminalData = new System.Collections.Generic.List<CommonPluginNodeTerminalInfo>
    {
        new CommonPluginNodeTerminalInfo() { Name = "error out", Direction = Direction.Output, Usage = TerminalUsage.Data, DataType = NITypes.Error },
        new CommonPluginNodeTerminalInfo() { Name = "number of listeners", Direction = Direction.Output, Usage = TerminalUsage.Data, DataType = NITypes.Int32 },
        new CommonPluginNodeTerminalInfo() { Name = "status", Direction = Direction.Output, Usage = TerminalUsage.Data, DataType = NITypes.BooleanArray1D },
        new CommonPluginNodeTerminalInfo() { Name = "listener address list", Direction = Direction.Output, Usage = TerminalUsage.Data, DataType = NITypes.Int16Array1D },
        new CommonPluginNodeTerminalInfo() { Name = "error in", Direction = Direction.Input, Usage = TerminalUsage.Data, DataType = NITypes.Error },
        new CommonPluginNodeTerminalInfo() { Name = "limit", Direction = Direction.Input, Usage = TerminalUsage.Data, DataType = NITypes.Int16 },
        new CommonPluginNodeTerminalInfo() { Name = "address list", Direction = Direction.Input, Usage = TerminalUsage.Data, DataType = NITypes.Int16Array1D },
        new CommonPluginNodeTerminalInfo() { Name = "bus", Direction = Direction.Input, Usage = TerminalUsage.Data, DataType = NITypes.Int32 }
    };

    /// <summary>
    /// Positional arguments bind by position only, and several neighbouring parameters are ints, so
    /// swapping two literals still compiles but changes the metadata. This must remain below
    /// _terminalData so the list is not null when captured.
    /// </summary>
    private static readonly TypeSpecificPrimitiveData _primitiveData = new TypeSpecificPrimitiveData(PrimitiveGroup.Gpib, 15, "FindLstn", _staticResourceId, 8, 4, 4, 4812, 12, 0, false, _terminalData, false, true, false);

    #endregion Primitive Metadata

}

}
