using DeviceLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureMultiConfigMode
{
    /// <summary>
    /// Plugin für MultiConfigMode
    /// </summary>
    public class FeatureMultiConfigMode : IFeaturePlugin
    {
        /// <summary>
        /// Feature ID
        /// </summary>
        public string FeatureId
        {
            get
            {
                return Utility.FeatureSet.MultiConfigMode.FeatureId;
            }
        }

        /// <summary>
        /// GetScript
        /// </summary>
        /// <param name="scriptId">scriptId</param>
        /// <param name="commManager">commManager</param>
        /// <param name="specialParametersObject">specialParametersObject</param>
        /// <returns>FeatureScript</returns>
        public FeatureGenerics.Scripts.FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any id other than the one checked below maps to 1, which falls to the default
            // branch, so only that single script id yields a script.
            int validScriptId;
            
            // The accepted id comes from bb.ky; compare against that call rather than a literal so
            // the check stays in step with whatever it returns.
            if (scriptId == bb.ky(28741))
            {
                validScriptId = 0;
            } // Else Branch
            else
            {
                validScriptId = 1;
            } // End If - Else
            
            switch (validScriptId)
            {
                case 0:
                    {
                        return new MultiConfigModeScriptV1(commManager);
                    }

                default:
                    {
                        // Unknown script ids give null rather than an exception, so callers must
                        // check the result.
                        return null;
                    }
            } // End Select
        }

        /// <summary>
        /// Liefert das View Model.
        /// </summary>
        /// <param name="featureVersion">Version</param>
        /// <param name="featureId">Id</param>
        /// <param name="readableName">Name</param>
        /// <param name="specialParametersObject">specialParametersObject</param>
        /// <returns>FeatureViewModel</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and specialParametersObject arguments are ignored; the
            // id and name always come from FeatureSet.MultiConfigMode, only the version is passed
            // through.
            return new MultiConfigModeViewModel(Utility.FeatureSet.MultiConfigMode.FeatureId, Utility.FeatureSet.MultiConfigMode.ShortName, featureVersion);
        }

        /// <summary>
        /// Initialisiert die featurespezifischen Daten des übergeben ViewModel.
        /// </summary>
        /// <param name="properties">Properties Objekt zur Initialisierung</param>
        /// <param name="viewModel">MultiConfigModeViewModel</param>
        /// <param name="readNode">readNode</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            // All type checks happen in the initializer: a null view model or one that is not
            // MultiConfigModeViewModelData throws there.
            MultiConfigModeViewModelInitializer.Init(properties, viewModel);
        }

        /// <summary>
        /// Liefert den DataHandler.
        /// </summary>
        /// <param name="viewModel">MultiConfigModeViewModel</param>
        /// <param name="featureSet">featureSet</param>
        /// <param name="privilegesData">privilegesData</param>
        /// <returns>MultiConfigModeDataHandler</returns>
        public FeatureGenerics.DataHandler.FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, FeatureGenerics.DataHandler.PrivilegesData privilegesData = null)
        {
            // featureSet and privilegesData are not used by this handler.
            return new MultiConfigModeDataHandler(viewModel);
        }
    }
}
