using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureActiveCooling
{
    /// <summary>
    /// Plugin of the active cooling feature: the fan schedule and the NTC sensor values.
    /// </summary>
    public class FeatureActiveCooling : IFeaturePlugin
    {
        /// <summary>
        /// The script id the device's feature list names for the fan memory bank script.
        /// </summary>
        public const string ScriptId = "FanController";

        public string FeatureId
        {
            get { return FeatureSet.ActiveCooling.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case ScriptId:
                    return new FanController(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            return new ActiveCoolingViewModel(FeatureSet.ActiveCooling.FeatureId, FeatureSet.ActiveCooling.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // The device reports no limits for the fan schedule.
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            return new ActiveCoolingDataHandler(viewModel as ActiveCoolingViewModel);
        }
    }
}
