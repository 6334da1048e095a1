using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureOemTraceability
{
    /// <summary>
    /// Plugin entry point for the OEM traceability feature; hands out its script, view model and
    /// data handler.
    /// </summary>
    public class FeatureOemTraceability : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.OemTraceability.FeatureId;

        /// <summary>
        /// The part holds one script, so it is served for every script ID.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new OemMemoryTag(commManager);
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new OemTraceabilityViewModel(FeatureSet.OemTraceability.FeatureId, FeatureSet.OemTraceability.ShortName, featureVersion);
        }

        /// <summary>
        /// The device properties hold no OEM traceability limits, so the view model keeps its own.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new OemTraceabilityDataHandler(viewModel as OemTraceabilityViewModel);
        }
    }
}
