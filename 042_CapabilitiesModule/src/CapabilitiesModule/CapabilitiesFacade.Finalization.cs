using CommLayerInterface;

namespace CapabilitiesModule
{
    public partial class CapabilitiesFacade
    {
        /// <summary>
        /// Ends the run once the proxy has closed communication, reporting the proxy's result.
        /// </summary>
        private void FinalizeCommunicationDone(object sender, StatusEventArgs eventArgs)
        {
            _commInitializationProxy.CommFinalizationDone -= FinalizeCommunicationDone;
            ReportResult(eventArgs.Result);
        }
    }
}
