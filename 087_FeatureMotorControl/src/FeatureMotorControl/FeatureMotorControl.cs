using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureMotorControl
{
    /// <summary>
    /// Feature plugin that configures the motors of a device.
    /// </summary>
    public class FeatureMotorControl : IFeaturePlugin
    {
        #region Properties

        /// <summary>
        /// Gets the feature id that uniquely identifies the feature.
        /// </summary>
        /// <value>
        /// The feature id.
        /// </value>
        public string FeatureId
        {
            get
            {
                // The id is read from the shared feature set, so it matches the table name and
                // view model id used elsewhere in this feature.
                return FeatureSet.MotorControl.FeatureId;
            }
        }

        #endregion

        /// <summary>
        /// Gets the data handler.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="featureSet">The feature set.</param>
        /// <param name="privilegesData">The privileges data.</param>
        /// <returns>The data handler used for feature's data options</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The cast yields null when the view model is not a MotorControlViewModel, and that
            // null is what the handler receives.
            return new MotorControlDataHandler(viewModel as MotorControlViewModel);
        }
        
        /// <summary>
        /// Gets the script, one of versions, that reads and writes the motor values.
        /// </summary>
        /// <param name="scriptId">The script's ID</param>
        /// <param name="commManager">The comm manager.</param>
        /// <param name="specialParametersObject">The special parameters</param>
        /// <returns>Returns the motor control script</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only MotorControlScriptV1 is known; any other script id falls through and returns
            // null.
            switch (scriptId)
            {
                case FeatureSetMotorControlScript.MotorControlScriptV1:
                    return new MotorControlScriptV1(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets the view model, based on feature's version.
        /// </summary>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureId">The feature ID</param>
        /// <param name="readableName">The feature's name</param>
        /// <param name="specialParametersObject">The special parameters</param>
        /// <returns>Returns the motor control view model</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are not used; the id and short name always
            // come from FeatureSet.MotorControl.
            return new MotorControlViewModel(FeatureSet.MotorControl.FeatureId, FeatureSet.MotorControl.ShortName, featureVersion); 
        }

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <param name="properties">The device properties.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="readNode">The node we have read the properties from</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
