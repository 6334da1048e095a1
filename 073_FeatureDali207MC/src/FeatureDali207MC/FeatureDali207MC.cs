/*
 * Connects the DALI 207 multi-channel feature to the plugin framework. It maps a script id to a
 * new script bound to the communication manager, and it builds the view model from
 * FeatureSet.Dali207MC's id and short name. It hands view-model initialization to
 * Dali207MCViewModelInitializer and data handling to Dali207McDataHandler.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali207MC
{
    /// <summary>
    /// Plugin of the DALI 207 multi-channel feature: script versions V1 (three channels) and V2 (four).
    /// </summary>
    public class FeatureDali207MC : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.Dali207MC.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Ids are compared exactly and case-sensitively, so "v1" matches nothing. Any id other
            // than "V1" or "V2", null included, returns null, which callers must check.
            if (scriptId == "V1")
            {
                return new Dali207MCScriptV1(commManager);
            }
            if (scriptId == "V2")
            {
                return new Dali207MCScriptV2(commManager);
            }
            return null;
        }

        /// <summary>
        /// The featureId, readableName and specialParametersObject arguments are ignored, so the id
        /// and name always come from FeatureSet.Dali207MC.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali207MCViewModel(FeatureSet.Dali207MC.FeatureId, FeatureSet.Dali207MC.ShortName, featureVersion);
        }

        /// <summary>
        /// The readNode argument is not used.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            Dali207MCViewModelInitializer.Init(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new Dali207McDataHandler(viewModel);
        }
    }
}
