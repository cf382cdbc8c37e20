// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections;

namespace NationalInstruments
{
    /// <summary>Argument checks.</summary>
    public static class Verifier
    {
        /// <summary>Throws <see cref="ArgumentOutOfRangeException"/> when <paramref name="index"/> is not an index of <paramref name="list"/>.</summary>
        public static void VerifyArgumentInRange(int index, ICollection list, string argumentName)
        {
            if (index < 0 || index >= list.Count)
            {
                throw new ArgumentOutOfRangeException(argumentName, index, $"Index must be between 0 and {list.Count - 1}.");
            }
        }
    }
}
