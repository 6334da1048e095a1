using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedMains
{
    /// <summary>
    /// Plugin of the coded mains feature: detection, fade times, override, fallback and scenes.
    /// </summary>
    public class FeatureCodedMains : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CodedMains.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return scriptId == "CodedMainsFeature2" ? new CodedMainsFeature2(commManager) : null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CodedMainsViewModel(FeatureSet.CodedMains.FeatureId, FeatureSet.CodedMains.ShortName, featureVersion);
        }

        /// <summary>
        /// Nothing is taken from the device properties.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new CodedMainsDataHandler(viewModel);
        }
    }
}
