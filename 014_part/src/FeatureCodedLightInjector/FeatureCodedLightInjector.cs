using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedLightInjector
{
    /// <summary>
    /// Plugin entry point for the coded light injector; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureCodedLightInjector : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CodedLightInjector.FeatureId;

        /// <summary>
        /// The part holds one script, so it is served for every script ID.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new CodedLightInjector2(commManager);
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CodedLightInjectorViewModel(FeatureSet.CodedLightInjector.FeatureId, FeatureSet.CodedLightInjector.ShortName, featureVersion);
        }

        /// <summary>
        /// The device properties hold nothing for this feature, so the view model keeps its defaults.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new CodedLightInjectorDataHandler(viewModel);
        }
    }
}
