using CommLayer;
using FeatureDiagnostics.DiiA;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Class containing Diagnostics Feature
    /// </summary>
    public class FeatureDiiADiagnosticsLuminaireMaintenance : IFeaturePlugin
    {
        /// <summary>
        /// Gets Feature id.
        /// </summary>
        public string FeatureId => FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId;

        /// <summary>
        /// gets relevant script based on scriptId
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="commManager"></param>
        /// <param name="specialParametersObject"></param>
        /// <returns></returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
                                       object specialParametersObject = null)
        {
            // Only this exact id yields a script. A null scriptId throws NullReferenceException.
            if (scriptId.Equals("DiiADiagnosticsLuminaireMaint_DiiADiagnosticsLuminaireMaintenance"))
            {
                return new LuminaireMemoryBankHandler(commManager);
            }

            return null;
        }

        /// <summary>
        /// gets view model based on parameters
        /// </summary>
        /// <param name="featureVersion"></param>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        /// <param name="specialParametersObject"></param>
        /// <returns></returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
                                             string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored. The id and name always come
            // from FeatureSet, and only featureVersion is taken from the caller.
            return new DiiADiagnosticsLuminaireMaintenanceViewModel(Utility.FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId,
                                            Utility.FeatureSet.DiiADiagnosticsLuminaireMaintenance.ShortName,
                                            featureVersion);
        }

        /// <summary>
        /// initializes view model with device values
        /// </summary>
        /// <param name="featureProperties"></param>
        /// <param name="properties"></param>
        /// <param name="readNode"></param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) { 

        }

        /// <summary>
        /// gets data handler
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="featureSet"></param>
        /// <param name="privilegesData"></param>
        /// <returns></returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
                                                     PrivilegesData privilegesData = null)
        {
            // The view model is passed on uncast, so checking its type is up to
            // LuminaireMaintenanceDataHandler.
            return new LuminaireMaintenanceDataHandler(viewModel);
        }
    }
}
