// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.Generic;

namespace NationalInstruments.Dfir
{
    /// <summary>Records which terminal of a decomposed node stands for which terminal of the original node.</summary>
    public sealed class DecompositionTerminalAssociator
    {
        private readonly Dictionary<Terminal, Terminal> _associations = new Dictionary<Terminal, Terminal>();

        /// <summary>Associates <paramref name="original"/> with <paramref name="decomposed"/>.</summary>
        public void AssociateTerminals(Terminal original, Terminal decomposed)
        {
            _associations[original] = decomposed;
        }

        /// <summary>Gets the terminal associated with <paramref name="original"/>, or null.</summary>
        public Terminal GetAssociatedTerminal(Terminal original)
        {
            return _associations.TryGetValue(original, out var decomposed) ? decomposed : null;
        }
    }
}
