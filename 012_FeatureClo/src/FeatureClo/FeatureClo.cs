/*
 * Plugin entry point for the CLO feature. It reports the feature id, creates a CLOViewModel, wraps
 * a model in a CloDataHandler, maps script ids to script objects, and fills a model from device
 * properties through CloPropertiesLoader.
 */
using CommLayer;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility.Extensions;

namespace FeatureClo
{
    public class FeatureClo : IFeaturePlugin
    {
        /// <inheritdoc/>
        public string FeatureId => FeatureSet.Clo.FeatureId;
        
        /// <inheritdoc/>
        public FeatureGenerics.DataHandler.FeatureDataHandlerBase GetDataHandler(
            FeatureViewModel viewModel,
            IFeatures featureSet,
            FeatureGenerics.DataHandler.PrivilegesData privilegesData = null)
        {
            // A model of another type becomes null through the as cast and is passed to the
            // handler as null.
            return new CloDataHandler(viewModel as CLOViewModel);
        }

        /// <inheritdoc/>
        public FeatureScript GetScript(
            string scriptId,
            ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            // Write maps to LightSceneScript and Execute to CloMemoryScript. Any other id gets
            // null.
            if (scriptId == FeatureGenerics.ScriptTypes.Scripts.Write)
            {
                return new LightSceneScript(commManager);
            }
            
            if (scriptId == FeatureGenerics.ScriptTypes.Scripts.Execute)
            {
                return new CloMemoryScript(commManager);
            }
            
            return null;
        }

        /// <inheritdoc/>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the id and short name always
            // come from FeatureSet.Clo.
            return new CLOViewModel(
                                    FeatureSet.Clo.FeatureId,
                                    FeatureSet.Clo.ShortName,
                                    featureVersion);
        }

        /// <inheritdoc/>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // LoadProperties throws when viewModel is null or not a CLOViewModelData.
            CloPropertiesLoader.LoadProperties(properties, viewModel);
        }
    }
}
