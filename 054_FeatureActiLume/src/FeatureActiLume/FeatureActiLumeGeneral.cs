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
    /// Plugin entry point for the general ActiLume settings; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureActiLumeGeneral : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ActiLumeGeneral.FeatureId;

        /// <summary>
        /// The part holds one script for this feature, so it is served for every script ID; the
        /// special parameters object carries the full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            bool fullFunctionality = specialParametersObject is bool flag && flag;

            return new ActiLumeGeneralScript(commManager, fullFunctionality);
        }

        /// <summary>
        /// The special parameters object carries the full functionality flag.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeGeneralViewModel(FeatureSet.ActiLumeGeneral.FeatureId, FeatureSet.ActiLumeGeneral.ShortName, specialParametersObject is bool fullFunctionality && fullFunctionality, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DeviceConfigurator.ApplyToDevice(properties, viewModel, readNode);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeGeneralDataHandler(viewModel as ActiLumeGeneralViewModel);
        }
    }
}
