using System.Collections.Generic;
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
    /// Plugin entry point for the general wireless ActiLume settings; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureActiLumeWirelessGeneral : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ActiLumeWirelessGeneral.FeatureId;

        /// <summary>
        /// The part holds one script for this feature, so it is served for every script ID.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new WirelessGeneralFeature(commManager);
        }

        /// <summary>
        /// The special parameters object carries the list of the device's mode numbers.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeWirelessGeneralViewModel(FeatureSet.ActiLumeWirelessGeneral.FeatureId, FeatureSet.ActiLumeWirelessGeneral.ShortName, (List<int>)specialParametersObject, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            NetworkDeviceBinder.ApplyToModel(properties, viewModel, readNode);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeWirelessGeneralDataHandler(viewModel as ActiLumeWirelessGeneralViewModel);
        }
    }
}
