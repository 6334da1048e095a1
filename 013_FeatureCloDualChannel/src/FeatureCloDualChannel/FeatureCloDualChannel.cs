using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCloDualChannel
{
    /// <summary>
    /// Plugin entry point that supplies the script, view model and data handler for the dual channel CLO.
    /// </summary>
    public class FeatureCloDualChannel : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CloDualChannel.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // As for the other multi channel features: only the script ids "V1" and "V2" are known.
            if (scriptId == "V1")
            {
                return new CloDualChannelScriptV1(commManager);
            }
            else if (scriptId == "V2")
            {
                return new CloDualChannelScriptV2(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CloDualChannelViewModel(FeatureSet.CloDualChannel.FeatureId, FeatureSet.CloDualChannel.ShortName, featureVersion);
        }

        /// <summary>
        /// Takes the step and the maximum power level the device gives over, as for the single channel CLO.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (properties is IPropertiesClo clo && viewModel is CloDualChannelViewModelData model)
            {
                model.StepValue = clo.BurninHoursClipInterval ?? model.StepValue;
                model.MaxDimLevel = clo.MaxPowerLevel ?? model.MaxDimLevel;
            }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new CloDualChannelDataHandler(viewModel);
        }
    }
}
