namespace FeatureAuxPowerSupply
{
    using CommLayer;
    using DeviceLayerInterface;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;
    using NetworkLayout;
    using Utility;

    /// <summary>
    /// Plugin entry point for the auxiliary power supply; hands out its script, view model and data handler.
    /// </summary>
    public class FeatureAuxPowerSupply : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.AuxPowerSupply.FeatureId;

        /// <summary>
        /// The part holds one script, so it is served for every script ID.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new AuxPowerSupplyDriver(commManager);
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new AuxPowerSupplyViewModel(FeatureSet.AuxPowerSupply.FeatureId, FeatureSet.AuxPowerSupply.ShortName, featureVersion);
        }

        /// <summary>
        /// The device properties hold nothing for this feature, so the view model keeps its defaults.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new AuxPowerSupplyDataHandler(viewModel);
        }
    }
}
