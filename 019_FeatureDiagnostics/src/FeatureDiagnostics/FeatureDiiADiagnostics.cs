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
    /// Class containing Diagnostics Feature for DiiA 
    /// </summary>
    public class FeatureDiiADiagnostics : IFeaturePlugin
    {
        /// <summary>
        /// Gets Feature id.
        /// </summary>
        public string FeatureId => FeatureSet.DiiADiagnostics.FeatureId;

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
            // The read id builds ControlGearDiagnostics and the write id builds
            // LightSourceDiagnostics. Any other id returns null.
            switch (scriptId)
            {
                case "DiiADiagnostics_DiiADiagnosticsRead":
                    return new DiiADiagnosticsControlGearHandler(commManager);
                case "DiiADiagnostics_DiiADiagnosticsWrite":
                    return new LightSourceDiagnostics(commManager);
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
            // Specification is set to Generic, and this is what makes
            // DiagnosticsValueFormatterFactory choose the generic formatter for these models.
            return new DiagnosticsViewModel(featureId, readableName, featureVersion)
            {
                Specification = DiagnosticsValueSpecification.Generic
            };
        }

        /// <summary>
        /// initializes view model with device values
        /// </summary>
        /// <param name="featureProperties"></param>
        /// <param name="properties"></param>
        /// <param name="readNode"></param>
        public void InitializeViewModel(IDeviceProperties properties ,FeatureViewModel viewModel, NetworkNode readNode = null) {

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
            // A view model of another type reaches the handler as null through the "as" cast.
            return new DiiA.DiiADiagnosticsDataHandler(viewModel as DiagnosticsViewModel, viewModel.FeatureVersion);
        }
    }
}
