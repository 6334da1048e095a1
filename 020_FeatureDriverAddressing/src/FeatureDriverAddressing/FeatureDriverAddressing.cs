/*
 * Plugin entry point for driver addressing, which the host uses to obtain this feature's parts.
 * The registers script id gives a GroupingLayer and the attributes script id gives a
 * PersonalityLayer. Device properties are applied to the view model by DriverAddressingHelper. The
 * data handler wraps the same view model.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using CommLayer;
using FeatureGenerics.Scripts;
using Utility;

namespace FeatureDriverAddressing
{
    public class FeatureDriverAddressing: IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DriverAddressing.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any other script id returns null.
            if(scriptId == ScriptId.REGISTERS)
                return new GroupingLayer(commManager);
            else if(scriptId == ScriptId.ATTRIBUTES)
                return new PersonalityLayer(commManager);
            else
                return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored in favour of the feature set's
            // id and short name.
            return new DriverAddressingViewModel(FeatureSet.DriverAddressing.FeatureId,FeatureSet.DriverAddressing.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DriverAddressingHelper.ApplyDriverAddressing(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // If the view model is not a DriverAddressingViewModel, "as" passes null to the
            // handler.
            return new DriverAddressingDataHandler(viewModel as DriverAddressingViewModel);
        }
    }
}
