/*
 * Plugin entry point that hands the framework the factory link pieces. It offers no feature
 * scripts and creates a view model with this feature's id, short name and version 1.
 * Initialization is delegated to ViewModelInitializer, and the data handler is bound to the view
 * model.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureEcoFactoryLink
{
    public class FeatureEcoFactoryLink : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.EcoFactoryLink.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null) =>
            null;

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null) =>
            new FactoryLinkViewModel(
                FeatureSet.EcoFactoryLink.FeatureId,
                FeatureSet.EcoFactoryLink.ShortName,
                featureVersion: 1);

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) =>
            ViewModelInitializer.Initialize(properties, viewModel);

        /// <summary>
        /// The as cast passes null to the handler when the view model is not a
        /// FactoryLinkViewModel.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null) =>
            new FactoryLinkDataHandler(viewModel as FactoryLinkViewModel);
    }
}
