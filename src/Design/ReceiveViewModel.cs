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
    /// ViewModel for Receive
    /// </summary>
    public sealed class ReceiveViewModel : NodeViewModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">The model we are configuring.</param>
        public ReceiveViewModel(Receive element)
            : base(element)
        {
        }
        
        /// <summary>
        /// Gets a uri to the connector pane background image
        /// </summary>
        protected override ResourceUri ForegroundUri => new ResourceUri(typeof(ReceiveViewModel), "resources/receive");
    }
}
