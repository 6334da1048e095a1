using System;

using CommLayer;
using DeviceLayerInterface;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;

using NetworkLayout;
using Utility;

namespace FeatureLpt
{
    #region FeatureLpt class

    /// <summary>
    /// LPT feature class.
    /// </summary>
    /// <seealso cref="FeatureGenerics.Interfaces.IFeaturePlugin" />
    public class FeatureLpt : IFeaturePlugin
    {
        #region  IFeaturePlugin Implementation        

        /// <summary>
        /// Gets the Feature ID.
        /// </summary>
        /// <value>
        /// The Feature ID.
        /// </value>
        public string FeatureId
        {
            get
            {
                // The id comes from the shared feature set so it matches the id used by the data
                // handler and the view model.
                return FeatureSet.Lpt.FeatureId;
            }
        }

        /// <summary>
        /// Gets the data handler.
        /// </summary>
        /// <param name="viewModel">Feature's view model.</param>
        /// <param name="featureSet">set of feature names. This parameter is deprecated.</param>
        /// <param name="privilegesData">Device privileges.</param>
        /// <returns>
        /// Lpt data handler class.
        /// </returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The cast yields null rather than throwing when the view model is not an
            // LptViewModel, so the handler is then built with a null model.
            return new LptDataHandler(viewModel as LptViewModel);
        }

        /// <summary>
        /// Gets the lpt script.
        /// </summary>
        /// <param name="scriptId">Script ID of LPT script.</param>
        /// <param name="commManager">Communication Manager.</param>
        /// <param name="specialParametersObject">Special parameters object.</param>
        /// <returns>
        /// LPT V1 script object if script id is LptV1 else null.
        /// </returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch(scriptId)
            {
                case "LptScript.LptScriptV1":
                    // Only this exact script id maps to a script; any other id, including null,
                    // gets no script and the caller must handle null.
                    return new MemoryBankClient(commManager);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the lpt view model.
        /// </summary>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureId">ID of the feature.</param>
        /// <param name="readableName">Name of the feature.</param>
        /// <param name="specialParametersObject">Special parameters object.</param>
        /// <returns>
        /// Feature LPT data object.
        /// </returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the id and name always come
            // from FeatureSet.Lpt, so every instance reports the same feature.
            return new LptViewModel(FeatureSet.Lpt.FeatureId, FeatureSet.Lpt.ShortName, featureVersion, null);
        }

        /// <summary>
        /// Initializes ViewModel with device property values.
        /// </summary>
        /// <param name="properties">Device properties.</param>
        /// <param name="viewModel">view model to be initialized from device properties.</param>
        /// <param name="readNode">node containing all the values of this feature read from device.</param>
        /// <exception cref="System.ArgumentException">
        /// Thrown when featureViewModel is null.
        /// </exception>
        /// <exception cref="System.InvalidCastException">
        /// Thrown when featureViewModel cast to LptDataObject fails.
        /// </exception>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {            
            // Null and wrong-type view models are rejected inside the applier, which is where the
            // documented exceptions come from.
            LptPropertyApplier.ApplyProperties(properties, viewModel);
        }

        #endregion
    }

    #endregion FeatureLpt class
}
