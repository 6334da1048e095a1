using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.DataHandler;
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
    /// Plugin entry point for the settings of one ActiLume mode; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureActiLumeMode : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ActiLumeMode.FeatureId;

        /// <summary>
        /// The part holds one script for this feature, so it is served for every script ID; the
        /// special parameters object carries the full functionality flag.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            bool fullFunctionality = specialParametersObject is bool flag && flag;

            return new ActiLumeModeScript(commManager, fullFunctionality);
        }

        /// <summary>
        /// The special parameters object carries the mode number, which is also the feature id extension.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeModeViewModel(FeatureSet.ActiLumeMode.FeatureId, FeatureSet.ActiLumeMode.ShortName, (int)specialParametersObject, false, featureVersion, (int)specialParametersObject);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ActiLumeVersionUpdater.ApplyToViewModel(properties, viewModel, readNode);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeModeDataHandler(viewModel as ActiLumeModeViewModel);
        }
    }
}
