/*
 * Plugin entry point for the SR bridge relay switched output feature. It hands out the device
 * script, the view model and the data handler, which all work on the single relay behavior value
 * under FeatureSet.SrBridgeRelaySwitchedOutput.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayer;
using DeviceLayerInterface;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureSrBridgeRelaySwitchedOutput {
    public class FeatureSrBridgeRelaySwitchedOutput : IFeaturePlugin {
        public string FeatureId => FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId;
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null) {
            switch (scriptId) {
                // Only this script id is recognized, and any other id returns null, so callers
                // must check the result.
                case "FeatureSrBridgeRelaySwitchedOutputScript":
                    return new SrBridgeRelaySwitchedOutputScript(commManager);
                default:
                    return null;
            }
        }
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null) {
            // The featureId and readableName arguments are ignored: the id and name always come
            // from FeatureSet, and only featureVersion is passed on.
            return new SrBridgeRelaySwitchedOutputViewModel(FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId, FeatureSet.SrBridgeRelaySwitchedOutput.ShortName, featureVersion);
        }
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) {
            return;
        }
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null) {
            // Because of the as cast, the handler gets null when the view model is of another
            // type.
            return new SrBridgeRelaySwitchedOutputDataHandler(viewModel as SrBridgeRelaySwitchedOutputViewModel);
        }
    }

}
