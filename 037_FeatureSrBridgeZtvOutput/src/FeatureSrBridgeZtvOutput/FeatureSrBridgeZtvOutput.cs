/*
 * Registers the SR bridge ZTV output feature with the plugin framework. It reports the feature id
 * and returns a curve script for one recognised script id. It also builds the view model and a
 * data handler that wraps that view model.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureSrBridgeZtvOutput
{
    public class FeatureSrBridgeZtvOutput : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.SrBridgeZtvOutput.FeatureId;
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            // Any other script id yields null, so callers must check the result.
            if (scriptId == "FeatureSrBridgeZtvOutputScript")
            {
                return new ZtvCurveFeature(commManager);
            }
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the id and short name come
            // from FeatureSet.
            return new SrBridgeZtvOutputViewModel(FeatureSet.SrBridgeZtvOutput.FeatureId, FeatureSet.SrBridgeZtvOutput.ShortName, featureVersion);
        }
        /// <summary>
        /// Intentionally empty: no device properties are copied into the view model.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
    NetworkNode readNode = null)
        {

        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
    PrivilegesData privilegesData = null)
        {
            // The "as" cast yields null for any other view model type, and the handler is then
            // built with that null.
            return new SrBridgeZtvOutputDataHandler(viewModel as SrBridgeZtvOutputViewModel);
        }

    }
}
