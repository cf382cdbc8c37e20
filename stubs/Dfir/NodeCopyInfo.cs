// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
namespace NationalInstruments.Dfir
{
    /// <summary>Information about a copy of nodes.</summary>
    public sealed class NodeCopyInfo
    {
    }
}
