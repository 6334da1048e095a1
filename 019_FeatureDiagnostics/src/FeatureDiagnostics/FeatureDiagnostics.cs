using CommLayer;
using DeviceLayerInterface;
using FeatureDiagnostics.DiiA;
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
    public partial class FeatureDiagnostics : IFeaturePlugin
    {
        /// <summary>
        /// Gets Feature id.
        /// </summary>
        public string FeatureId => FeatureSet.Diagnostics.FeatureId;

        /// <summary>
        /// gets relevant script
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="commManager"></param>
        /// <param name="specialParametersObject"></param>
        /// <returns></returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
                               object specialParametersObject = null)
        {
            // This substring test runs before the exact matches below. Any id containing
            // "LedDiagnostics" goes to the LED lookup and never reaches the later checks. A null
            // scriptId throws NullReferenceException.
            if (scriptId.Contains("LedDiagnostics"))
            {
                return GetLedDiagnosticsScript(scriptId, commManager);
            }

            // This motor controller id maps to DiagnosticsLedScriptV1, while the FillRtcTable id
            // below maps to the motor controller script.
            if (scriptId == "MotorControllerDiagnosticsV1_GetSetParameters")
            {
                return new DiagnosticsLedScriptV1(commManager);
            }

            if (scriptId == "MotorControllerDiagnosticsV1_FillRtcTable")
            {
                return new DiagnosticsMotorControllerScriptV1(commManager);
            }

            if (scriptId == "EmergencyDiagnosticsV1_FillRtcTable")
            {
                return new DiagnosticsEmergencyScriptV1(commManager);
            }

            // Unknown ids return null, so callers must check the result.
            return null;
        }

        /// <summary>
        /// gets view model
        /// </summary>
        /// <param name="featureVersion"></param>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        /// <param name="specialParametersObject"></param>
        /// <returns></returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
                                             string readableName = null, object specialParametersObject = null)
        {
            // Specification keeps its default here, unlike the DiiA plug-in, which sets Generic.
            return new DiagnosticsViewModel(featureId, readableName, featureVersion);
        }

        /// <summary>
        /// initializes the view model with device values
        /// </summary>
        /// <param name="featureProperties"></param>
        /// <param name="properties"></param>
        /// <param name="readNode"></param>
        public void InitializeViewModel(IDeviceProperties properties ,FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DiagnosticsViewModelInitializer.PopulateViewModel(properties, viewModel);
        }

        /// <summary>
        /// gets data handler
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="featureSet"></param>
        /// <param name="privilegesData"></param>
        /// <returns></returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel,
                                                     IFeatures featureSet = null,
                                                     PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null through the "as" cast. A
            // null viewModel throws when FeatureVersion is read.
            return new DiagnosticsLedDataHandler(viewModel as DiagnosticsViewModel, viewModel.FeatureVersion);
        }

        /// <summary>
        /// Gets relevant script from LED diagnostics
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="commManager"></param>
        /// <returns></returns>
        private static DiagnosticsScript GetLedDiagnosticsScript(string scriptId, ICommunicationManager commManager)
        {
            // Subset 1 and 2 are matched by substring first, so an id containing either name is
            // settled by that subset's exact table and returns null there on no match.
            if (scriptId.Contains("LedDiagnosticsSubset1"))
            {
                return GetLedDiagnosticsSubset1Script(scriptId, commManager);
            }

            if (scriptId.Contains("LedDiagnosticsSubset2"))
            {
                return GetLedDiagnosticsSubset2Script(scriptId, commManager);
            }

            // Subset 3 and 4 are matched exactly. Note that "LedDiagnosticsSubset4FillRtcTableV1"
            // has no underscore.
            switch (scriptId)
            {
                case "LedDiagnosticsSubset3_GetSetTransferFunction":
                    return new DiagnosticsLedSubset3ScriptV1(commManager);
                case "LedDiagnosticsSubset4FillRtcTableV1":
                    return new DiagnosticsLedSubset4ScriptV1(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets LED Subset 1 Diagnostics script
        /// </summary>
        /// <param name="scriptId">scriptId is the script id from the script file</param>
        /// <param name="commManager">Communication Manager</param>
        /// <returns>an instance of LED Subset 1 Diagnostics Script</returns>
        private static DiagnosticsScript GetLedDiagnosticsSubset1Script(string scriptId,
                                                                        ICommunicationManager commManager)
        {
            // Ids must match exactly, and the version suffix picks the script class.
            switch (scriptId)
            {
                case "LedDiagnosticsSubset1_GetSetParametersV1":
                    return new DiagnosticsLedSubset1ScriptV1(commManager);
                case "LedDiagnosticsSubset1_GetSetParametersV2":
                    return new DiagnosticsLedSubset1ScriptV2(commManager);
                case "LedDiagnosticsSubset1_GetSetParametersV3":
                    return new DiagnosticsLedSubset1ScriptV3(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets LED Subset 2 Diagnostics Script
        /// </summary>
        /// <param name="scriptId">scriptId is the script Id from the script file</param>
        /// <param name="commManager">CommunicationManager</param>
        /// <returns>an instance of LED Subset 2 Diagnostics Script</returns>
        private static DiagnosticsScript GetLedDiagnosticsSubset2Script(string scriptId,
                                                                        ICommunicationManager commManager)
        {
            switch (scriptId)
            {
                // The V1 id carries no version suffix, while V2 does.
                case "LedDiagnosticsSubset2_GetSetParameters":
                    return new DiagnosticsLedSubset2ScriptV1(commManager);
                case "LedDiagnosticsSubset2_GetSetParametersV2":
                    return new DiagnosticsLedSubset2ScriptV2(commManager);
            }

            return null;
        }
    }
}
