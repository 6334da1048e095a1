using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureActiLume
{
    /// <summary>
    /// Plugin entry point for the settings of one wired ActiLume mode; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureActiLumeWiredMode : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ActiLumeWiredMode.FeatureId;

        /// <summary>
        /// The part holds one script for this feature, so it is served for every script ID; the
        /// special parameters object carries the full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            bool fullFunctionality = specialParametersObject is bool flag && flag;

            return new ActiLumeWiredModeFeature(commManager, fullFunctionality);
        }

        /// <summary>
        /// The special parameters object carries the mode number, which is also the feature id extension.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeWiredModeViewModel(FeatureSet.ActiLumeWiredMode.FeatureId, FeatureSet.ActiLumeWiredMode.ShortName, (int)specialParametersObject, 0, false, featureVersion, (int)specialParametersObject);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DefaultsApplier.ApplyDefaults(properties, viewModel, readNode);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new WiredModeDataHandler(viewModel as ActiLumeWiredModeViewModel);
        }
    }
}
