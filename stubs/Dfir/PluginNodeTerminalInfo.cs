// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.Generic;
using NationalInstruments.CommonModel;

namespace NationalInstruments.Dfir.Plugin
{
    /// <summary>The terminals of a plug-in node, in order.</summary>
    public sealed class PluginNodeTerminalInfo
    {
        /// <summary>Creates the information.</summary>
        public PluginNodeTerminalInfo(IReadOnlyList<CommonPluginNodeTerminalInfo> terminals)
        {
            Terminals = terminals;
        }

        /// <summary>Gets the terminals.</summary>
        public IReadOnlyList<CommonPluginNodeTerminalInfo> Terminals { get; }
    }
}
