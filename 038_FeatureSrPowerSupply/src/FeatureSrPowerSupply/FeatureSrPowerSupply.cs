/*
 * Connects the SR power-supply feature to the host framework. GetViewModel builds the view model,
 * InitializeViewModel fills it from device properties, and GetDataHandler wraps that same view
 * model. GetScript hands out scripts on its own, using only the communication manager.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using CommLayer;

namespace FeatureSrPowerSupply
{
    public class FeatureSrPowerSupply : IFeaturePlugin
    {
        private static SrPowerSupplyFeatures FeatureSet => Utility.FeatureSet.SrPowerSupply;

        public string FeatureId => FeatureSet.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the debug and blank ids are recognized; any other id returns null, so callers
            // must check the result.
            if (scriptId == ScriptId.DebugScript)
            {
                return new SrPowerSupplyScript2(commManager);
            }
            if (scriptId == ScriptId.BlankScript)
            {
                return new SrPowerSupplyConfigScript(commManager);
            }
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The optional featureId, readableName and special parameters are ignored; the id and
            // short name always come from the feature set.
            return new SrPowerSupplyViewModel(FeatureSet.FeatureId, FeatureSet.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            SrPowerSupplyPropertyMapper.ApplyDeviceProperties(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast passes null to the handler when viewModel is of another type.
            return new SrPowerSupplyDataHandler(viewModel as SrPowerSupplyViewModel);
        }

    }
}
