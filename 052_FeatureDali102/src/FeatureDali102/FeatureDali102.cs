using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali102
{
    /// <summary>
    /// Plugin entry point for the DALI 102 control gear settings; hands out the memory bank script,
    /// the view model and the data handler.
    /// </summary>
    public class FeatureDali102 : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Dali102.FeatureId;

        /// <summary>
        /// The part holds one script, so it is served for every script ID.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new DaliMemoryBankHandler(commManager);
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali102ViewModel(FeatureSet.Dali102.FeatureId, FeatureSet.Dali102.ShortName, featureVersion);
        }

        /// <summary>
        /// The part applies no device limits, so the view model keeps its own.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new Dali102FeatureHandler(viewModel);
        }
    }
}
