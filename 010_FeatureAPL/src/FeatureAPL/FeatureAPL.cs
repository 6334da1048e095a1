using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using System;

namespace FeatureAPL
{
    /// <summary>
    /// The feature interface implementer
    /// </summary>
    public class FeatureAPL: IFeaturePlugin
    {
        #region IFeaturePlugin Properties
        /// <summary>
        /// The feature Application Programming Interface (API) identifier
        /// </summary>
        public string FeatureId
        {
            get
            {
                // The id does not depend on state; it always comes from FeatureSet.Apl.
                return FeatureSet.Apl.FeatureId;
            }
        }
        #endregion

        #region IFeaturePlugin Methods
        /// <summary>
        /// Gets the configuration/detect/firmware script instance for the selected script Enumeration
        /// </summary>
        /// <param name="scriptId">The script unique identifier</param>
        /// <param name="commManager">The communication manager instance</param>
        /// <param name="specialParametersObject"></param>
        /// <returns>The script instance</returns>
        public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            //Build the matching script based on the input LoopId
            switch (scriptId)
            {
                // Only the Configure script is provided; any other id returns null, so callers
                // must check for null.
                case nameof(FeatureAPLStrings.Configure):
                    return new BankAccessor(commManager);                    
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets a new feature view model instance 
        /// </summary>
        /// <param name="featureVersion">Feature version</param>
        /// <param name="featureId"> Feature Id</param>
        /// <param name="readableName">Readable name</param>
        /// <param name="specialParametersObject"></param>
        /// <returns></returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the FeatureSet.Apl id and
            // short name are always used.
            return new APLViewModel(FeatureSet.Apl.FeatureId, FeatureSet.Apl.ShortName, featureVersion);
        }      
        
        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <param name="properties">Device's properties object</param>
        /// <param name="viewModel">The model that needs to be updated from the properties.</param>
        /// <param name="readNode">The node currently being used</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {            
            // Throws if viewModel is null or is not an APLViewModelData.
            AplViewModelInitializer.FillDefaultPropertiesFromDevice(properties, viewModel);

        }
        /// <summary>
        /// Get the data handler
        /// </summary>
        /// <param name="viewModel">The view model</param>
        /// <param name="featureSet">The features that are part of the product</param>
        /// <param name="privilegesData"></param>
        /// <returns>The data handler</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            //Create a new instance of the data blocks system to return.
            return new AplDataHandler(viewModel as APLViewModel);
        }
        #endregion Start IFeaturePlugin Interface        

        #region View Model Initialization
        /// <summary>
        /// Fills the view model from the device's properties.
        /// </summary>
        internal static class AplViewModelInitializer
        {
            internal static void FillDefaultPropertiesFromDevice(IDeviceProperties properties, FeatureViewModel model)
            {
                //first check if the feature is null
                if (model == null)
                {
                    // ArgumentException is thrown here, not ArgumentNullException.
                    throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
                }

                //Check if the model is of expected type.
                var apdModel = model as APLViewModelData;
                if (apdModel == null)
                {
                    throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
                }

                // Properties that do not implement IPropertiesAPL arrive as null, and the model is
                // then left unchanged.
                FillDefaultPropertiesFromDevice(properties as IPropertiesAPL, apdModel);
            }

            private static void FillDefaultPropertiesFromDevice(IPropertiesAPL properties, APLViewModelData model)
            {
                // Each limit is set only when the device reports it; unreported limits keep their
                // earlier values, such as 200 and 8000.
                if (properties != null)
                {
                    //Correct APL value parameter.
                    if (properties.APLMaxPower != null)
                    {
                        //Update max value.
                        model.APLValue.Max = properties.APLMaxPower.Value;
                    }

                    // Min is set after Max, so if the device reports a max below the current min,
                    // the two briefly cross.
                    if (properties.APLMinPower!= null)
                    {
                        //Update min value.
                        model.APLValue.Min = properties.APLMinPower.Value;
                    }                   
                                   
                    // The default is set last, after both limits are in place.
                    if (properties.APLDefaultValue != null)
                    {
                        //Update default value.
                        model.APLValue.Value = properties.APLDefaultValue.Value;
                    } 

                }
            }
        }
        #endregion
        
    }
}
