// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.Generic;
using NationalInstruments.CommonModel;
using NationalInstruments.Dfir.Plugin;

namespace NationalInstruments.VI.Dfir
{
    /// <summary>Helpers for plug-in primitives.</summary>
    public static class PluginPrimitiveNode
    {
        /// <summary>Gets the terminal information of a primitive from its terminal data.</summary>
        public static PluginNodeTerminalInfo GetTerminalInfo(IReadOnlyList<CommonPluginNodeTerminalInfo> terminalData)
        {
            return new PluginNodeTerminalInfo(terminalData);
        }
    }
}
