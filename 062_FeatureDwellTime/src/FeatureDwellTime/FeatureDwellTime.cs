using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDwellTime
{
    /// <summary>
    /// Plugin of the dwell-time feature: the active and enabled flags in their memory banks.
    /// </summary>
    public class FeatureDwellTime : IFeaturePlugin
    {
        /// <summary>
        /// The script id the device's feature list names for the memory bank script.
        /// </summary>
        public const string ScriptId = "DwellTimeBankFeature";

        public string FeatureId
        {
            get { return FeatureSet.DwellTime.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case ScriptId:
                    return new DwellTimeBankFeature(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            return new DwellTimeViewModel(FeatureSet.DwellTime.FeatureId, FeatureSet.DwellTime.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // The flags have no device limits.
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            return new DwellTimeFeatureHandler(viewModel);
        }
    }
}
