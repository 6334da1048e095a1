using Utility;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureDali102DC
{
    /// <summary>
    /// Main for the DALI-1/2 DC feature
    /// </summary>
    public class FeatureDali102DC : IFeaturePlugin
    {
        #region IFeaturePlugin Members

        /// <summary>
        /// Gets a Guid that identifies the feature this plugin serves
        /// </summary>
        public string FeatureId
        {
            // The id comes from the shared feature set, so it always matches the id given to the
            // view models created below.
            get { return FeatureSet.Dali102DC.FeatureId; }
        }

        /// <summary>
        /// Gets a script with Id scriptID. Return null if no script exists with this Id.
        /// </summary>
        /// <param name="scriptId">the script Id.</param>
        /// <param name="commManager">the current communication manager</param>
        /// <param name="specialParametersObject">Not used</param>
        /// <returns>The script for the given Id, or null</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the versioning script is served; any other id, including null, returns null and
            // callers must allow for that.
            if (scriptId == ScriptIds.VersioningAndCreateNewPlugin)
            {
                // The reader keeps the communication manager passed in, so it uses whichever
                // connection was current when the script was requested.
                return new ChannelSettingsReader(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets a view model. views bind to the view model to get their data
        /// </summary>
        /// <param name="featureVersion">The feature version to create a viewmodel for</param>
        /// <param name="featureId">Not used</param>
        /// <param name="readableName">Not used</param>
        /// <param name="specialParametersObject">Not Used</param>
        /// <returns>a DALI-1/2 DC view model with the given feature version</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the view model always takes
            // the fixed id and short name of this feature, whatever the caller passes.
            return new Dali102DCViewModel(FeatureSet.Dali102DC.FeatureId, FeatureSet.Dali102DC.ShortName, featureVersion);
        }

        /// <summary>
        /// Initializes the viewmodel for this specific feature
        /// </summary>
        /// <param name="properties">The device properties for the device this viewmodel is based on</param>
        /// <param name="viewModel">The view to initialize from the device properties</param>
        /// <param name="readNode">Not used</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Throws when the view model is null or not a Dali102DCViewModelData; the properties
            // may be of any type and are then skipped.
            ViewModelBinder.ApplyViewModel(properties, viewModel);
        }

        /// <summary>
        /// Gets the data handler for this feature.
        /// </summary>
        /// <param name="viewModel">The feature's view model</param>
        /// <param name="featureSet">Not used</param>
        /// <param name="privilegesData">Not used</param>
        /// <returns>The DataHandler for the feature.</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A new handler is created on each call, and the view model is passed on without any
            // check of its type.
            return new Dali102DCDataHandler(viewModel);
        }

        #endregion
    }
}
