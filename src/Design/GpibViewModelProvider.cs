/*
 * Registers how the VI diagram turns Gpib source-model elements into their view models. The export
 * attribute makes the provider available for VIDiagramControl. AddSupportedModels, an override of
 * the ViewModelProvider base, records one factory per element type through AddSupportedModel. Each
 * factory is a lambda that takes the element and constructs the matching view model. The provider
 * holds no state of its own beyond these registrations.
 */
using NationalInstruments.Design;
using NationalInstruments.Gpib.Design;
using NationalInstruments.Gpib.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.VI.Design;

namespace NationalInstruments.Gpib.Design
{
    /// <summary>
    /// Provides view models for the Gpib diagram.
    /// </summary>
    [ExportProvideViewModels(typeof(VIDiagramControl))]
    public sealed class GpibViewModelProvider : ViewModelProvider
    {
        /// <inheritdoc />
        protected override void AddSupportedModels()
        {
            // Each call pairs a model type with the view model built around it. The lambda
            // receives the element already typed as the generic argument, so the view model's
            // constructor must accept that same model type. A new Gpib node needs a line of this
            // form before the diagram can build a view model for it.
            base.AddSupportedModel<GpibRead>(e => new GpibReadViewModel(e));
            base.AddSupportedModel<GpibWrite>(e => new GpibWriteViewModel(e));
            base.AddSupportedModel<WaitForGpibRqs>(e => new WaitForGpibRqsViewModel(e));
            base.AddSupportedModel<GpibTrigger>(e => new GpibTriggerViewModel(e));
            base.AddSupportedModel<GpibClear>(e => new GpibClearViewModel(e));
            base.AddSupportedModel<GpibSerialPoll>(e => new GpibSerialPollViewModel(e));
            base.AddSupportedModel<GpibInitialization>(e => new GpibInitializationViewModel(e));
            base.AddSupportedModel<GpibStatus>(e => new GpibStatusViewModel(e));
            base.AddSupportedModel<GpibWait>(e => new GpibWaitViewModel(e));
            base.AddSupportedModel<GpibMisc>(e => new GpibMiscViewModel(e));

            // The second group covers elements whose names carry no Gpib prefix. They are
            // registered in the same way, one lambda per type, and the blank line that separates
            // the groups has no effect on behavior.
            base.AddSupportedModel<Send>(e => new SendViewModel(e));
            base.AddSupportedModel<Receive>(e => new ReceiveViewModel(e));
            base.AddSupportedModel<Trigger>(e => new TriggerViewModel(e));
            base.AddSupportedModel<DevClear>(e => new DevClearViewModel(e));
            base.AddSupportedModel<ReadStatus>(e => new ReadStatusViewModel(e));
            base.AddSupportedModel<PPollConfig>(e => new PPollConfigViewModel(e));
            base.AddSupportedModel<PPollUnconfig>(e => new PPollUnconfigViewModel(e));
            base.AddSupportedModel<PassControl>(e => new PassControlViewModel(e));
            base.AddSupportedModel<SendList>(e => new SendListViewModel(e));
            base.AddSupportedModel<FindRQS>(e => new FindRQSViewModel(e));
            base.AddSupportedModel<TriggerList>(e => new TriggerListViewModel(e));
            base.AddSupportedModel<DevClearList>(e => new DevClearListViewModel(e));
            base.AddSupportedModel<AllSpoll>(e => new AllSpollViewModel(e));
            base.AddSupportedModel<PPoll>(e => new PPollViewModel(e));
            base.AddSupportedModel<EnableRemote>(e => new EnableRemoteViewModel(e));
            base.AddSupportedModel<EnableLocal>(e => new EnableLocalViewModel(e));
            base.AddSupportedModel<FindLstn>(e => new FindLstnViewModel(e));
            base.AddSupportedModel<TestSys>(e => new TestSysViewModel(e));
            base.AddSupportedModel<ResetSys>(e => new ResetSysViewModel(e));
            base.AddSupportedModel<SendIFC>(e => new SendIFCViewModel(e));
            base.AddSupportedModel<TestSRQ>(e => new TestSRQViewModel(e));
            base.AddSupportedModel<WaitSRQ>(e => new WaitSRQViewModel(e));
            base.AddSupportedModel<SetRWLS>(e => new SetRWLSViewModel(e));
            base.AddSupportedModel<SendLLO>(e => new SendLLOViewModel(e));
            base.AddSupportedModel<SendDataBytes>(e => new SendDataBytesViewModel(e));
            base.AddSupportedModel<SendSetup>(e => new SendSetupViewModel(e));
            base.AddSupportedModel<SendCmds>(e => new SendCmdsViewModel(e));
            base.AddSupportedModel<RcvRespMsg>(e => new RcvRespMsgViewModel(e));
            base.AddSupportedModel<ReceiveSetup>(e => new ReceiveSetupViewModel(e));
            base.AddSupportedModel<SetTimeOut>(e => new SetTimeOutViewModel(e));
            // This method does no checking of its own, so a type left out or listed twice must be
            // caught by comparing this list with the source-model element types.
            base.AddSupportedModel<MakeAddr>(e => new MakeAddrViewModel(e));
        }
    }
}
