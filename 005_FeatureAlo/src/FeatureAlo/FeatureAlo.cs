using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;


namespace FeatureAlo
{
    /// <summary>
    /// ALO Feature Implementation Class
    /// </summary>
    public class FeatureAlo : IFeaturePlugin
    {

        #region public Methods

        /// <summary>
        /// Provides the FeatureID
        /// </summary>
        public string FeatureId => FeatureSet.Alo.FeatureId;

        /// <summary>
        /// Returns the script instance matching the script ID.
        /// </summary>
        /// <param name="scriptId">Script ID</param>
        /// <param name="commManager">Communication manager</param>
        /// <returns>Featurescript instance</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Each known script ID maps to a new script instance bound to the given communication
            // manager.
            if (scriptId == FeatureAloScript.READ_SCRIPT_ID)
            {
                return new AloReadWriteFeature(commManager);
            }
            else if (scriptId == FeatureAloScript.WRITE_SCRIPT_ID)
            {
                return new AloMemoryWriteFeature(commManager);
            }
            else if (scriptId == FeatureAloScript.CLEANUP_SCRIPT_ID)
            {
                return new AloFeatureNode(commManager);
            }

            // An unknown script ID returns null instead of throwing, so the caller must check the
            // result.
            return null;
        }

        /// <summary>
        ///  Returns instance of AloViewModel which is derived from FeatureViewModel abstract class.
        /// </summary>
        /// <param name="featureVersion">Feature version</param>
        /// <param name="featureId">Feature Id</param>
        /// <param name="readableName">Readable name</param>
        /// <param name="specialParametersObject">
        ///     Special parameters used when view model is created. It is possible to create the view model specially for
        ///     certain conditions.     
        /// </param>
        /// <returns>FeatureViewModel instance</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and specialParametersObject arguments are ignored; the
            // ID and short name always come from the feature set.
            return new AloViewModel(FeatureSet.Alo.FeatureId, FeatureSet.Alo.ShortName, featureVersion);
        }

        /// <summary>
        /// Populates device properties in the view model
        /// </summary>
        /// <param name="properties">device properties</param>
        /// <param name="viewModel">Viewmodel</param>
        /// <param name="readNode">Read node</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // This throws when the view model is null or not an ALO model, and does nothing when
            // the properties give no ALO data.
            AloViewModelApplier.ApplyToProperties(properties, viewModel);
        }

        /// <summary>
        /// Returns instance of FeatureDataHandler
        /// </summary>
        /// <param name="viewModel">Viewmodel</param>
        /// <param name="featureSet">features</param>
        /// <param name="privilegesData">privileges information data</param>
        /// <returns>featuredatahandler</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of any other type is passed through as null because of the "as" cast.
            return new AloDataHandler(viewModel as AloViewModel);
        }
        #endregion
    }
}
