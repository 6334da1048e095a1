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
    /// Plugin entry point for the settings of one wireless ActiLume mode; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureActiLumeWirelessMode : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ActiLumeWirelessMode.FeatureId;

        /// <summary>
        /// The part holds one script for this feature, so it is served for every script ID.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeWirelessModeScript(commManager);
        }

        /// <summary>
        /// The special parameters object carries the mode number, which is also the feature id extension.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeWirelessModeViewModel(FeatureSet.ActiLumeWirelessMode.FeatureId, FeatureSet.ActiLumeWirelessMode.ShortName, (int)specialParametersObject, featureVersion, (int)specialParametersObject);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            WirelessNodeBinder.ApplyFromProperties(properties, viewModel, readNode);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeWirelessModeDataHandler(viewModel as ActiLumeWirelessModeViewModel);
        }
    }
}
