/*
 * Plugs the LED variant of Dynadim into the host. It reuses DynadimmerViewModel but pairs it with
 * DynadimmerDataHandler2, a single script, and DynadimmerPropertyLoader for device properties.
 */
using Utility;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using CommLayer;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;

namespace FeatureDynadimmer
{
    public class FeatureDynadimmerLed : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.DynadimLed.FeatureId; } }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            DynadimmerViewModel viewModelDynadimmer = viewModel as DynadimmerViewModel;
            // As in the non-LED plugin, a viewModel of another type becomes null through the as
            // cast before reaching the handler.
            return new DynadimmerDataHandler2(viewModelDynadimmer);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            FeatureScript script = null;
            // Only this one id is recognised, by exact string match; every other id returns null.
            if (scriptId == "016A03D401010002")
            {
                script = new DynadimmerLedFeature(commManager);
            }

            return script;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The id and short name come from FeatureSet.DynadimLed; featureVersion is the only
            // value taken from the caller.
            return new DynadimmerViewModel(FeatureSet.DynadimLed.FeatureId, FeatureSet.DynadimLed.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DynadimmerPropertyLoader.LoadDeviceProperties(properties, viewModel);
        }
    }
}
