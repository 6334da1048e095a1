/*
 * Plugs the dipswitch feature into the generic feature framework by creating its view model, data
 * handler and script, and delegates view model initialization to DipswitchInitializer.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDipswitch
{
    public class FeatureDipswitch : IFeaturePlugin
    {
        public string FeatureId => Utility.FeatureSet.Dipswitch.FeatureId;

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model that is not a DipswitchViewModel reaches the handler as null.
            DipswitchDataHandler dataHandler = new DipswitchDataHandler(viewModel as DipswitchViewModel);

            return dataHandler;
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            FeatureScript testScript;

            // Only the output config parameters script id is recognised; any other id returns
            // null, so callers must check the result.
            if(scriptId == DipswitchScriptNames.scriptOutputConfigParameters)
            {
                testScript = new SettingsBankHandler(commManager);
            }
            else
            {
                testScript = null;
            }

            return testScript;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The view model always carries the fixed dipswitch feature id and short name,
            // together with the given version.
            DipswitchViewModel viewModel = new DipswitchViewModel(Utility.FeatureSet.Dipswitch.FeatureId, Utility.FeatureSet.Dipswitch.ShortName, featureVersion, null);

            return viewModel;
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            DipswitchInitializer.InitializeFromDevice(properties, viewModel);
        }
    }
}
