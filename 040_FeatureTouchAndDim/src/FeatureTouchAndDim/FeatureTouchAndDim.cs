/*
 * Connects the touch-and-dim feature to a host that asks it for scripts, a view model,
 * device-driven initialization and a data handler. The view model built here is the one later
 * passed to InitializeViewModel and GetDataHandler.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Data;
using System.Runtime.CompilerServices;
using Utility;

namespace FeatureTouchAndDim
{
    public class FeatureTouchAndDim : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.TouchAndDim.FeatureId;

        /// <summary>
        /// Script ids are compared in order against resource-string lookups, and the first match
        /// picks the script built around the given communication manager.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == ResourceStrings.GetString(19178))
            {
                return new BrownOutLevelScript(commManager);
            }
            if (scriptId == ResourceStrings.GetString(18950))
            {
                return new IgnoreToggleLimitsScript(commManager);
            }
            if (scriptId == ResourceStrings.GetString(18962))
            {
                return new TouchAndDimFeature(commManager);
            }
            if (scriptId == ResourceStrings.GetString(18990))
            {
                return new TouchAndDimNetworkFeature(commManager);
            }
            // An id matching none of the four lookups yields null.
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The id and short name come from FeatureSet, so the featureId and readableName
            // arguments have no effect here.
            return new TouchAndDimViewModel(FeatureSet.TouchAndDim.FeatureId, FeatureSet.TouchAndDim.ShortName, featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            TouchAndDimDeviceSync.Apply(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast hands null to the handler when the view model is of any other type.
            return new TouchAndDimDataHandler(viewModel as TouchAndDimViewModel);
        }
    }
}
