/*
 * Serves as the plugin entry point that the host asks for this feature's script, view model,
 * initialization and data handler. Each factory method replaces the matching field with a new
 * instance and returns it, so the fields hold only the most recently created objects.
 * Initialization is delegated to DtlUnlockInitializer, which throws unless the view model is a
 * DtlUnlockViewModelData.
 */
using CommLayer;
using Utility;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDtlUnlock;
using NetworkLayout;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

namespace FeatureDtlUnlock
{
    /// <summary>
    /// Main class for feature creation
    /// </summary>
    public class FeatureDtlUnlock : IFeaturePlugin
    {
        private DtlUnlockScript _script;
        private DtlUnlockViewModel _viewModel;
        private DtlUnlockDataHandler _dataHandler;

        public string FeatureId => FeatureSet.DtlUnlock.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any other script id returns null and leaves the previously created script in place.
            if (scriptId == ResourceStrings.GetString(17626))
            {
                _script = new DtlUnlockScript(commManager);
                return _script;
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // Carries the unlock-status flag, which DtlUnlockValidator sets when lock status is
            // neither 0 nor 1, into the replacement view model; on the first call there is no
            // previous model, so it starts false.
            bool isUnlockStatusAvailable = _viewModel?.IsUnlockStatusAvailable ?? false;
            
            _viewModel = new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName, featureVersion)
            {
                IsUnlockStatusAvailable = isUnlockStatusAvailable
            };
            return _viewModel;
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DtlUnlockInitializer.Initialize(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            _dataHandler = new DtlUnlockDataHandler(viewModel as DtlUnlockViewModel);
            return _dataHandler;
        }
    }
}
