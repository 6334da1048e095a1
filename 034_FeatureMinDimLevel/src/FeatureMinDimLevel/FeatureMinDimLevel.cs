/*
 * Exposes the minimum dim level feature to a plugin host. Script ids select a read or a write
 * script bound to the given communication manager. The view model created here is later filled
 * from device properties and wrapped by a data handler.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureMinDimLevel
{
    public class FeatureMinDimLevel : IFeaturePlugin
    {
        #region Properties

        public string FeatureId => FeatureSet.MinDimLevel.FeatureId;

        #endregion Properties

        #region Methods

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The string switch is case-sensitive, and any other id, including null, returns null,
            // so callers must check the result.
            switch (scriptId)
            {
                case "ReadMinDimLevel":
                    return new MinDimLevelScript2(commManager);
                case "WriteMinDimLevel":
                    return new WriteFeatureScript(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The identity always comes from FeatureSet.MinDimLevel, and the featureId,
            // readableName and special parameter arguments go unused.
            return new MinDimLevelViewModel(FeatureSet.MinDimLevel.FeatureId, FeatureSet.MinDimLevel.ShortName, featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            MinDimLevelViewModelInitializer.Initialize(properties, viewModel);
        }
        #endregion Methods

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast gives null instead of throwing when a different view model type is
            // passed.
            return new MinDimLevelDataHandler(viewModel as MinDimLevelViewModel);
        }
    }
}
