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
    /// ViewModel for MakeAddr
    /// </summary>
    public sealed class MakeAddrViewModel : NodeViewModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">The model we are configuring.</param>
        public MakeAddrViewModel(MakeAddr element)
            : base(element)
        {
        }
        
        /// <summary>
        /// Gets a uri to the connector pane background image
        /// </summary>
        protected override ResourceUri ForegroundUri => new ResourceUri(typeof(MakeAddrViewModel), "resources/makeaddr");
    }
}
