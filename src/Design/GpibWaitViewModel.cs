using Microsoft.Win32;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.Gpib.SourceModel;
using NationalInstruments.Models;
using NationalInstruments.NETModel;
using NationalInstruments.Restricted;
using NationalInstruments.SourceModel;
using NationalInstruments.VI.SourceModel;

namespace NationalInstruments.Gpib.Design
{
    /// <summary>
    /// ViewModel for GpibWait
    /// </summary>
    public sealed class GpibWaitViewModel : NodeViewModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">The model we are configuring.</param>
        public GpibWaitViewModel(GpibWait element)
            : base(element)
        {
        }
        
        /// <summary>
        /// Gets a uri to the connector pane background image
        /// </summary>
        protected override ResourceUri ForegroundUri => new ResourceUri(typeof(GpibWaitViewModel), "resources/gpibwait");
    }
}
