using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLumiStep
{
    /// <summary>
    /// Plugin to handle lumi step feature
    /// </summary>
    public class FeatureLumiStep : IFeaturePlugin
    {
        /// <summary>
        /// FeatureId property required by plugin interface
        /// </summary>
        public string FeatureId { get { return FeatureSet.LumiStep.FeatureId; } }

        /// <summary>
        /// Function to return script requested
        /// </summary>
        /// <param name="scriptId">Requested script id</param>
        /// <param name="commManager">Communication manager</param>
        /// <returns>Script if script id valid otherwise it returns null</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Each recognised script id maps to its own script class; the data handler later casts
            // Script to SceneScheduleFeature, so only the first id gives it a script it can use.
            if (scriptId == LumiStepScriptUsageIdentifiers.LumiStepScriptV1)
            {
                return new SceneScheduleFeature(commManager);
            }
            else if (scriptId == LumiStepScriptUsageIdentifiers.LumiStepScriptTcmV3)
            {
                return new SceneScriptCache(commManager);
            }
            else if (scriptId == LumiStepScriptUsageIdentifiers.LumiStepScriptV2)
            {
                return new DynadimmerFeature(commManager);
            }
            // An unknown script id returns null rather than throwing, so callers must check for
            // null.
            return null;
        }

        /// <summary>
        /// Function to return view model needed for feature
        /// </summary>
        /// <param name="featureVersion">Requested feature version</param>
        /// <param name="featureId">Requested feature id</param>
        /// <param name="readableName">Set to NULL, used where feature can have multiple releases with different names</param>
        /// <param name="specialParametersObject">Set to NULL, used where some special parameters are needed to be sent</param>
        /// <returns>Feature view model</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The id and short name always come from FeatureSet.LumiStep, whatever featureId or
            // readableName are passed; only featureVersion reaches the view model.
            return new LumiStepViewModel(FeatureSet.LumiStep.FeatureId, FeatureSet.LumiStep.ShortName, featureVersion);
        }

        /// <summary>
        /// Function to initialize feature specific settings in view model
        /// </summary>
        /// <param name="properties">Device properties</param>
        /// <param name="viewModel">View model created for feature</param>
        /// <param name="readNode">Node where data was read from</param>
        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode)
        {
            // Copying from the device properties is left to LumiStepPropertiesApplier, which also
            // receives the node the data was read from.
            LumiStepPropertiesApplier.ApplyProperties(properties, viewModel, readNode);
        }

        /// <summary>
        /// Function to return data handler which handles data save/load for feature
        /// </summary>
        /// <param name="viewModel">View model created for feature</param>
        /// <param name="privilegesData">Privileges for this feature</param>
        /// <returns>Data handler for feature</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The feature set and privileges are ignored; the handler is built from the view model
            // alone.
            return new LumiStepDataHandler(viewModel);
        }
    }
}
