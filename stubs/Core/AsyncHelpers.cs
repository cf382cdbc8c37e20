// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Threading.Tasks;

namespace NationalInstruments.Core
{
    /// <summary>Task helpers.</summary>
    public static class AsyncHelpers
    {
        /// <summary>Gets a task that has already completed.</summary>
        public static Task CompletedTask => Task.CompletedTask;
    }
}
