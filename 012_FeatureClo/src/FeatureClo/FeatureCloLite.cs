/*
 * Plugin entry point for the Lite variant of CLO. It creates a CloLiteViewModel and its data
 * handler, and for writing it uses CloMemoryScript, which FeatureClo offers for Execute instead.
 * Device properties are not loaded into the model.
 */
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using Utility.Extensions;

namespace FeatureClo
{
    public class FeatureCloLite : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.CloLite.FeatureId;
            }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, FeatureGenerics.DataHandler.PrivilegesData privilegesData = null)
        {
            // The as cast passes null to the handler when the model is of another type.
            return new CloLiteDataHandler(viewModel as CloLiteViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Write gets CloMemoryScript; other ids, Execute included, return null.
            if (scriptId == FeatureGenerics.ScriptTypes.Scripts.Write)
            {
                return new CloMemoryScript(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; FeatureSet.CloLite supplies
            // both.
            return new CloLiteViewModel(FeatureSet.CloLite.FeatureId, FeatureSet.CloLite.ShortName, featureVersion);
        }

        /// <summary>
        /// Empty body: unlike FeatureClo, nothing is read from properties into the model.
        /// </summary>
        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
        }
    }
}
