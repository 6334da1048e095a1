using System.Linq;
using System.Text;

namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// FeatureOccupancyDaylight, feature plugin, register for each type and version
    /// </summary>
    public class FeatureOccupancyDaylight : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        #region IFeaturePlugin

        /// <summary>
        /// Feature id of the plugin (constant FeatureSet.OccupancyDaylight.FeatureId)
        /// </summary>
        public string FeatureId
        {
            get { return Utility.FeatureSet.OccupancyDaylight.FeatureId; }
        }

        /// <summary>
        /// Returns the script for the occupancy settings feature.
        /// </summary>
        /// <param name="scriptId">script id</param>
        /// <param name="commManager">communication layer</param>
        /// <param name="specialParametersObject">not need for this feature</param>
        /// <returns>script specific for the feature calling the method, null for an unknown script id</returns>
        public FeatureGenerics.Scripts.FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The script ids are compared against string table entries, so a scriptId that matches
            // neither entry falls through to null rather than throwing.
            if (scriptId == StringTable.GetString(23481))
            {
                // Returned fresh on each call, so every caller gets its own script bound to the
                // communication manager it passed in.
                return new OccupancyConfigurator(commManager);
            }
            if (scriptId == StringTable.GetString(23491))
            {
                return new OccupancyEcoController(commManager);
            }

            // Callers must handle null here; any script id this feature does not own ends up on
            // this line.
            return null;
        }

        /// <summary>
        /// Get the viewmodel for the feature plugin.
        /// </summary>
        /// <param name="featureVersion">feature version of the viewmodel</param>
        /// <param name="featureId">not used for this feature</param>
        /// <param name="readableName">not used for this feature</param>
        /// <param name="specialParametersObject">not used for this feature</param>
        /// <returns>Viewmodel for the occupancy daylight settings</returns>
        public FeatureGenerics.ViewModel.FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The feature id and short name always come from the feature set constants, so the
            // featureId and readableName arguments can never rename this view model; only the
            // version is taken from the caller.
            return new OccupancyDaylightViewModel(Utility.FeatureSet.OccupancyDaylight.FeatureId, Utility.FeatureSet.OccupancyDaylight.ShortName, featureVersion);
        }

        /// <summary>
        /// Initiate the view model after device read
        /// </summary>
        /// <param name="properties">device handle from where the information are read</param>
        /// <param name="viewModel">view model to initialize</param>
        /// <param name="readNode">not used for this feature</param>
        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            // Fills the view model from the device handle; this should run after the device has
            // been read so the values reflect the device.
            OccupancyDaylightUpdater.UpdateFromModel(properties, viewModel);
        }

        /// <summary>
        /// Get the datahandler for the feature.
        /// The datahandler help to write the effective data to the device. Data written to the device does not need to map the viewmodel
        /// and can depend on device hardware, feature version ... Each feature needs to have his own data handler.
        /// </summary>
        /// <param name="viewModel">viewmodel the datahandler is coupled to</param>
        /// <param name="featureSet">not used for this feature</param>
        /// <param name="privilegesData">not used for this feature</param>
        /// <returns>data handler for the occupancy daylight feature</returns>
        public FeatureGenerics.DataHandler.FeatureDataHandlerBase GetDataHandler(FeatureGenerics.ViewModel.FeatureViewModel viewModel, Utility.IFeatures featureSet = null, FeatureGenerics.DataHandler.PrivilegesData privilegesData = null)
        {
            // A new handler is created per call and bound to the given view model; featureSet and
            // privilegesData are ignored.
            return new OccupancyDaylightDataHandler(viewModel);
        }
        #endregion   
    }

}
