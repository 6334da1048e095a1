using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureWelvilor
{
    /// <summary>
    /// Plug-in entry for the Welvilor feature: supplies its view model, data handler and the device
    /// script matching a firmware identifier.
    /// </summary>
    public class FeatureWelvilor : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Welvilor.FeatureId;

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
            string readableName = null, object specialParametersObject = null)
        {
            // The optional id, name and parameter arguments are ignored; the view model always
            // uses the Welvilor id and short name.
            return new WelvilorViewModel(FeatureSet.Welvilor.FeatureId, FeatureSet.Welvilor.ShortName, featureVersion);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            // The "as" cast yields null when the view model is not an WelvilorViewModel, and that null
            // is passed on.
            return new WelvilorDataHandler(viewModel as WelvilorViewModel, privilegesData);
        }

        /// <summary>
        /// Intentionally empty: nothing is read from the device into the view model here.
        /// </summary>
        public void
            InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Matching is exact and case-sensitive; any identifier not listed gives null, so
            // callers must handle a missing script.
            switch (scriptId)
            {
                case "FPGA-Ha":
                    return new WelvilorScriptV1(commManager);
                case "FPGA-VTM2-V10":
                    return new WelvilorScriptV2(commManager);
                case "FPGA-Io-In":
                    return new WelvilorScriptV3(commManager);
                case "FPGA-VTM2-V11-V1":
                    return new WelvilorScriptV4(commManager);
                case "FPGA-Io-F1-V4":
                    return new WelvilorScriptV5(commManager);
                case "FPGA-Io-KR-V5":
                    return new WelvilorScriptV6(commManager);
                case "FPGA-Io-Ji-F1-V7":
                    return new WelvilorScriptV7(commManager);
                default:
                    return null;
            }
        }
    }
}
