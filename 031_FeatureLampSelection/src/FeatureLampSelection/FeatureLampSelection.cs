using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLampSelection
{
    /// <summary>
    /// Plug-in entry point of the lamp selection feature: the lamp selection script, view model and
    /// data handler, all under the feature's id.
    /// </summary>
    public class FeatureLampSelection : IFeaturePlugin
    {
        /// <summary>
        /// The feature this plug-in serves; its keys name the data handler's items.
        /// </summary>
        protected virtual IFeatures Feature => FeatureSet.LampSelection;

        public string FeatureId => Feature.FeatureId;

        /// <summary>
        /// The feature has one script, so every script id yields it.
        /// </summary>
        public virtual FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new LampSelectionFeature(commManager);
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new LampSelectionViewModel(Feature.FeatureId, Feature.ShortName, featureVersion);
        }

        /// <summary>
        /// The lamps come from the device, not from its properties, so nothing is taken over here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new LampSelectionDataHandler(viewModel as LampSelectionViewModel, Feature);
        }
    }

    /// <summary>
    /// Plug-in entry point of the generic lamp selection feature, which reads the lamp tables
    /// through the generic lamp selection script.
    /// </summary>
    public class FeatureGenericLampSelection : FeatureLampSelection
    {
        protected override IFeatures Feature => FeatureSet.GenericLampSelection;

        public override FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new LampSelectionFeature2(commManager);
        }
    }
}
