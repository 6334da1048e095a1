using System.Collections.Generic;

namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// The class to handle diagnostics data with diiA protocol
    /// </summary>
    public class DiiADiagnosticsDataHandler : DiagnosticsDataHandlerBase
    {
        /// <summary>
        /// scriptVersion is passed on to the base class together with the DiiADiagnostics feature
        /// set.
        /// </summary>
        public DiiADiagnosticsDataHandler(DiagnosticsViewModel viewModel, int scriptVersion)
            : base(viewModel, Utility.FeatureSet.DiiADiagnostics, scriptVersion)
        { }

        /// <summary>
        /// Reads the diagnostics configuration of the node through the diagnostics script.
        /// Nothing is read when the script is not a diagnostics value script.
        /// </summary>
        public override void ReadConfiguration()
        {
            // Script may be another script type; the as cast yields null then, and no read is
            // started.
            DiagnosticsValueScript diiADiagnosticsScript = Script as DiagnosticsValueScript;

            if (null != diiADiagnosticsScript)
            {
                // The refresh runs through ExecuteReadWriteFunction with the DiiADiagnostics value
                // set, and ReadNode is the node that gets refreshed.
                ExecuteReadWriteFunction(() =>
                    diiADiagnosticsScript.RefreshValues(ReadNode),
                Utility.FeatureSet.DiiADiagnostics.Values);
            }
        }

        /// <summary>
        /// Ignores featureName and publishes the full value set each time data arrives.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {

            IList<DiagnosticsValue> values;
            DiagnosticsViewModel model = (DiagnosticsViewModel)base.TempModel;
            DiagnosticsValueScript diiADiagnosticsScript = Script as DiagnosticsValueScript;
            if (diiADiagnosticsScript != null)
            {
                // A copy is taken, so the view model never holds the script's live list while more
                // responses are added to it.
                values = diiADiagnosticsScript.GetValuesCopy();

                // Applied to the copy before it is handed to the model.
                DiagnosticsUtility.UpdateAvailability(values);

                model.Values = values;
            }
        }
    }
}
