/*
 * Connects the self-contained emergency feature to the plugin host by building its view model,
 * filling it from device properties, wrapping it in a data handler and supplying a battery script
 * for one script id.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureSelfContainedEmergency
{
    public class FeatureSelfContainedEmergency : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.SelfContainedEmergency.FeatureId;
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The `as` cast gives null when the view model is of another type, so the handler then
            // receives null.
            return new SelfContainedEmergencyDataHandler(viewModel as SelfContainedEmergencyViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == ResourceStrings.GetString(8553))
            {
                return new EmergencyBatteryHandler(commManager);
            }
            // Any script id other than resource string 8553 gets no script.
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The feature id and name always come from the feature set, so the featureId and
            // readableName arguments have no effect.
            return new SelfContainedEmergencyViewModel(FeatureSet.SelfContainedEmergency.FeatureId, FeatureSet.SelfContainedEmergency.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ViewModelInitializer.InitializeViewModel(properties, viewModel);
        }
    }
}
