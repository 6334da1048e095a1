/*
 * Plugs the reset-modules-values feature into the host. It names the feature, builds its view
 * model from the feature set's id and short name, and pairs that model with a data handler. It
 * returns a MemoryBankController as the script for the one recognized script id.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureResetModulesValuesCommand;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureResetModulesValuesCommand
{
    public class FeatureResetModulesValuesCommand : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ResetModulesValuesCommand.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any other script id yields null, so callers must handle a missing script.
            return scriptId switch
            {
                _ when scriptId == FeatureSet.ResetModulesValuesCommand.ScriptId => new MemoryBankController(commManager),
                _ => null,
            };
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the feature set's own values are
        /// always used.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ResetModulesValuesCommandViewModel(
                FeatureSet.ResetModulesValuesCommand.FeatureId,
                FeatureSet.ResetModulesValuesCommand.ShortName,
                featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
                                                PrivilegesData privilegesData = null)
        {
            // If a view model of another type is passed, the as cast hands the handler a null
            // model.
            return new ResetModulesValuesDataHandler(viewModel as ResetModulesValuesCommandViewModel);
        }
    }
}
