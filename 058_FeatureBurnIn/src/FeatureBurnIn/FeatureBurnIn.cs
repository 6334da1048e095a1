using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureBurnIn
{
    /// <summary>
    /// Plugin entry point for the burn-in feature; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureBurnIn : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.BurnIn.FeatureId;

        /// <summary>
        /// The part holds one script, so it is served for every script ID.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new PanelCommands(commManager);
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new BurnInViewModel(FeatureSet.BurnIn.FeatureId, FeatureSet.BurnIn.ShortName, featureVersion);
        }

        /// <summary>
        /// The device properties hold no burn-in limits, so the view model keeps its own.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new BurnInDataHandler(viewModel as BurnInViewModel);
        }
    }
}
