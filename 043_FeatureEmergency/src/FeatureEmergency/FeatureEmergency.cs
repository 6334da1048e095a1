/*
 * Connects the emergency feature to the host. It maps script identifiers to command objects,
 * creates the emergency view model, fills it from device properties and wraps it in a data
 * handler. GetScript checks the requested id against three looked-up strings in turn and returns a
 * new script bound to the given communication manager. GetViewModel always uses the emergency
 * feature's own id and short name, whatever is passed in.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using NetworkLayout;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureGenerics.DataHandler;

namespace FeatureEmergency
{
    public class FeatureEmergency : IFeaturePlugin
    {
        public string FeatureId => Utility.FeatureSet.Emergency.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == StringLookup.ly(28459))
            {
                return new DeviceStatusCommand(commManager);
            }

            if (scriptId == StringLookup.ly(28421))
            {
                return new ControlBankSetter(commManager);
            }

            if (scriptId == StringLookup.ly(28439))
            {
                return new ControlBankWriter(commManager);
            }

            // Reached when no id matches, so callers must handle null for unknown script ids.
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new EmergencyViewModel(Utility.FeatureSet.Emergency.FeatureId, Utility.FeatureSet.Emergency.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // PropertyMapper throws if viewModel is null or is not an EmergencyViewModelData.
            PropertyMapper.MapDevicePropertiesToViewModel(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // Because of the as-cast, a view model of any other type reaches EmergencyDataHandler
            // as null.
            return new EmergencyDataHandler(viewModel as EmergencyViewModel);
        }
    }
}
