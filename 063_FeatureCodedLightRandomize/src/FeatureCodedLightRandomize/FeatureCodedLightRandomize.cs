/*
 * Plugin entry point through which the host obtains this feature's script, view model and data
 * handler. GetScript maps only the id "CodedLightRandomizeScript" to the memory-bank script, which
 * writes 1 or 0 at address 8 of bank 0x6417 between unlock and lock; any other id yields null.
 * GetViewModel ignores its name, id and special parameters, always using the feature set's id and
 * short name with the given version. InitializeViewModel does nothing.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using Utility;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

namespace FeatureCodedLightRandomize
{
    public class FeatureCodedLightRandomize : IFeaturePlugin
    {
        #region Properties
        public string FeatureId
        {
            get { return FeatureSet.CodedLightRandomize.FeatureId; }
        }
        #endregion

        #region Functions
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case "CodedLightRandomizeScript":
                    return new CodedLightMemoryScript(commManager);
                default:
                    // Callers must handle null for unknown script ids.
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            return new CodedLightRandomizeViewModel(FeatureSet.CodedLightRandomize.FeatureId,
                FeatureSet.CodedLightRandomize.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel,
            IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The feature set and privileges arguments are ignored.
            return new CodedLightRandomizeDataHandler(viewModel);
        }
        #endregion
    }
}
