/*
 * Plugin entry point that hands the host the power supply feature's script, view model and data
 * handler. View models are always created with the feature's own id and short name. The data
 * handler expects the DaliPowerSupplyViewModel that GetViewModel produces.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDaliPowerSupply
{
    public class FeatureDaliPowerSupply : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DaliPowerSupply.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // Only this script id is recognised, and any other returns null.
                case "CommandedPowersDaliPowerSupplySettingsScript":
                    return new PowerAndMemoryBankController(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and special parameter arguments are ignored.
            return new DaliPowerSupplyViewModel(FeatureSet.DaliPowerSupply.FeatureId, FeatureSet.DaliPowerSupply.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast passes null to the handler when the view model is of another type.
            return new DaliPowerSupplyDataHandler(viewModel as DaliPowerSupplyViewModel);
        }
    }
}
