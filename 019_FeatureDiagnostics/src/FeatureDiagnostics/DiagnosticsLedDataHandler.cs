/*
 * Starts the LED diagnostics read and publishes its results. ReadConfiguration copies driver, LED
 * rating and mains settings from TempModel into the DiagnosticsScript, then starts
 * ReadAllDiagnostics for ReadNode. HandleFeatureDataReceived fetches every value from that script,
 * fills in mains power comments, and stores the values in the model sorted by display name. Both
 * methods return without doing anything when Script is not a DiagnosticsScript.
 */
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedDataHandler : DiagnosticsDataHandlerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsLedDataHandler"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="scriptVersion">The script version.</param>
        public DiagnosticsLedDataHandler(DiagnosticsViewModel viewModel, int scriptVersion)
            : base(viewModel, FeatureSet.DiagnosticsLed, scriptVersion)
        {
        }

        #region IFeatureDataHandler: Create feature specific data packages out of the user settings
        /// <summary>
        /// Method to read the configuration of the feature
        /// </summary>
        public override void ReadConfiguration()
        {
            DiagnosticsScript diagnosticsScript = Script as DiagnosticsScript;

            if (diagnosticsScript == null)
            {
                return;
            }

            DiagnosticsViewModel viewModel = (DiagnosticsViewModel)TempModel;

            // All three parameter groups are set before the read is started, so they are in place
            // when the lambda calls ReadAllDiagnostics.
            diagnosticsScript.SetDriverParameters(viewModel.DriverBeta, viewModel.DriverResistance);

            diagnosticsScript.SetMaximumLedRatings(viewModel.MaximumNominalCurrent, viewModel.MaximumLedVoltage);

            diagnosticsScript.SetMainsParameters(viewModel.DiagnosticsBinSetNumber, viewModel.MainsStartingVoltage, viewModel.MainsNominalLowVoltage,
               viewModel.MainsNominalHighVoltage, viewModel.MainsPerformanceLowVoltage, viewModel.MainsPerformanceHighVoltage);

            ExecuteReadWriteFunction(() =>
                diagnosticsScript.ReadAllDiagnostics(this.ReadNode),
                FeatureSet.DiagnosticsLed.Values);
        }
        #endregion

        #region IFeatureDataHandler: Handling of received feature data
        /// <summary>
        /// Executes the command received from the driver.
        /// </summary>
        /// <param name="featureName">The feature name.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            IList<DiagnosticsValue> resultValues = null;
            DiagnosticsViewModel model = (DiagnosticsViewModel)TempModel;
            DiagnosticsScript diagnosticsScript = Script as DiagnosticsScript;

            if (diagnosticsScript == null)
            {
                return;
            }

            resultValues = diagnosticsScript.GetAllDiagnosticsValues();
            DiagnosticsUtility.PopulateMainPowerComments(resultValues);

            // The model receives the sorted copy, not the list that the script returned.
            model.Values = SortValues(resultValues);
        }
        #endregion

        /// <summary>
        /// Sorts the diagnostic values by the display name
        /// </summary>
        /// <param name="values">The values.</param>
        private IList<DiagnosticsValue> SortValues(IEnumerable<DiagnosticsValue> values)
        {
            // OrderBy is stable, so entries with equal names keep the order the script gave them.
            // A null entry or null name sorts first under the default string comparer.
            return values.OrderBy(value => value?.DisplayName).ToList();
        }
    }
}
