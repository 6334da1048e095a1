/*
 * Plugin entry point for the corridor feature: it reports the CorridorMode feature id and creates
 * the corridor view model, data handler and scripts on request. InitializeViewModel hands
 * enabled-state setup to CorridorPropertySync.
 */
namespace FeatureCorridor
{
    using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
    using Utility;
    using CommLayer;

    public class FeatureCorridor : IFeaturePlugin
    {
		public string FeatureId
        {
            get {return FeatureSet.CorridorMode.FeatureId;}
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast gives null for any view model that is not a CorridorViewModel, and the
            // handler receives that null; featureSet and privilegesData are not used.
            return new CorridorDataHandler(viewModel as CorridorViewModel);
        }


		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The id is matched in turn against three script names, and an unknown id returns
            // null.
            if (scriptId == LightingController.FEATURE_NAME)
            {
                return new LightingController(commManager);
            }
            else if (scriptId == CorridorLightingController.FEATURE_NAME)
            {
                return new CorridorLightingController(commManager);
            }
            else if (scriptId == CorridorFeature.FEATURE_NAME)
            {
                return new CorridorFeature(commManager);
            }
            return null;
        }


        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored, and the id and name come from
            // FeatureSet.CorridorMode.
            return new CorridorViewModel(FeatureSet.CorridorMode.FeatureId, FeatureSet.CorridorMode.ShortName, featureVersion);
        }
		
		
		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			CorridorPropertySync.ApplyEnabledState(properties, viewModel);
		}
		
	}
}
