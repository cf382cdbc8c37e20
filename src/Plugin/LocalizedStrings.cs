using System.Globalization;
using System.Resources;

namespace NationalInstruments.Gpib.Plugin
{
    /// <summary>
    /// The plug-in's localized strings, from LocalizedStrings.resx.
    /// </summary>
    internal static class LocalizedStrings
    {
        /// <summary>
        /// Created lazily on first access. The ??= assignment is not synchronized, so concurrent
        /// first calls may each build a manager, and the last one stored is kept.
        /// </summary>
        private static ResourceManager _resourceManager;

        /// <summary>
        /// Gets the resource manager of the strings.
        /// </summary>
        internal static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("NationalInstruments.Gpib.Plugin.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        /// <summary>
        /// Gets or sets the culture the strings are looked up in.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets the label of the I/O mode group: "I/O Mode".
        /// </summary>
        internal static string IoMode_Command_Name => ResourceManager.GetString(nameof(IoMode_Command_Name), Culture);

        /// <summary>
        /// Gets the label of the asynchronous I/O mode: "Asynchronous".
        /// </summary>
        internal static string IoMode_Async_Name => ResourceManager.GetString(nameof(IoMode_Async_Name), Culture);

        /// <summary>
        /// Gets the label of the synchronous I/O mode: "Synchronous".
        /// </summary>
        internal static string IoMode_Sync_Name => ResourceManager.GetString(nameof(IoMode_Sync_Name), Culture);
    }
}
