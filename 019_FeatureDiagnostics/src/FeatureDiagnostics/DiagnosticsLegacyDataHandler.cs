/*
 * Turns a device's legacy diagnostics data into the diagnostics view model, and converts raw
 * driver numbers into display values. ReadConfiguration starts a chain of device events, each
 * handled by a method that unsubscribes itself and starts the next step: communication setup, then
 * the default access level, then the diagnostics read, then finalization. The final handler fills
 * the view model and reports the result. The list of legacy values loaded at the start is both
 * what gets read and what gets converted. _communicationStatus carries the read outcome forward to
 * that last step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using Utility;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Claims both the generic data-handler base and IDiagnosticsDataHandler. It reports each read
    /// through ReadDone and, when the script is a DiagnosticsLegacyScript, through that script as
    /// well.
    /// </summary>
    [Obsolete("Legacy diagnostics")]
    public class DiagnosticsLegacyDataHandler : FeatureDataHandlerBase, IDiagnosticsDataHandler
    {
        #region Fields

        private readonly IDeviceLayer _deviceLayer;
        private readonly ICommunicationLayer _communicationLayer;
        /// <summary>
        /// Set to true when a read starts, and cleared if the diagnostics read does not report
        /// Success. Finalization can then only report Yes if both the read and finalization
        /// succeeded.
        /// </summary>
        private bool _communicationStatus;
        /// <summary>
        /// Loaded from the selected device, or empty when there is none. The same instances are
        /// passed to LoadDiagnosticsValues and later read back through their DriverValue
        /// properties.
        /// </summary>
        private IList<DiagnosticsLegacyValue> _diagnosticsLegacyValues;

        #endregion

        #region Constructor

        public DiagnosticsLegacyDataHandler(DiagnosticsViewModel viewModel, IDeviceLayer deviceLayer, ICommunicationLayer communicationLayer)
            : base(viewModel, FeatureSet.Diagnostics)
        {
            // Fixed at 0; the property has no setter, so nothing outside the constructor changes
            // it.
            ScriptVersion = 0;
            _deviceLayer = deviceLayer;
            _communicationLayer = communicationLayer;
        }

        #endregion

        #region Properties

        public event EventHandler<ResultEventArgs> ReadDone;

        public DiagnosticsViewModel DiagnosticsViewModel
        {
            get { return (DiagnosticsViewModel)TempModel; }
        }

        public int ScriptVersion { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null only when value is null. A null or empty operator returns the value
        /// unchanged, and so does an operator that is not one of + - * /. A "$"-prefixed operator
        /// goes to the function overload and ignores alteration. The arithmetic is int arithmetic,
        /// so "/" truncates: 7 with "/" and 2 gives 3.
        /// </summary>
        public static int? CalculateDisplayValue(string mathOperator, int? value, int? alteration)
        {
            if (!value.HasValue)
                return null;
            var val = value.Value;
            if (string.IsNullOrEmpty(mathOperator))
                return val;

            if (mathOperator.StartsWith(@"$"))
                return CalculateDisplayValue(mathOperator.Remove(0, @"$".Length), val);

            // An arithmetic operator without a factor leaves the value untouched rather than
            // yielding null.
            if (!alteration.HasValue)
                return val;

            var mathFactor = alteration.Value;

            switch (mathOperator)
            {
                case "+":
                    return val + mathFactor;
                case "-":
                    return val - mathFactor;
                case "*":
                    return val * mathFactor;
                case "/":
                    return val / mathFactor;
            }

            return val;
        }

        /// <summary>
        /// Expects "name^p0_p1_p2_p3" with the "$" already removed. Any name other than TAC returns
        /// val unchanged. For TAC, a raw 0 or 255 gives null, and a parameter count other than four
        /// returns val. Example: "TAC^10_20_1_2" with val 5 gives schmittTrigger 10, measCurrent 20
        /// and adValue 5 × 4096 = 20480, which are passed to ResistanceToTemperature.
        /// </summary>
        private static int? CalculateDisplayValue(string func, int val)
        {
            // special conversion for temperature
            var cfg = func.Split('^');
            if (cfg.Length < 1)
                return val;
            var funcName = cfg[0];
            var funcParameters = cfg.Length > 1 ? cfg[1] : string.Empty;
            var parameterParts = funcParameters.Split('_');
            if (funcName != @"TAC")
                return val;
            // Checked before the parameter count, so 0 and 255 become null even when the
            // parameters are malformed.
            if (val == 0 || val == 255)
                return null;
            if (parameterParts.Length != 4)
                return val;
            // int.Parse throws on non-numeric parts; only the first two parts are read.
            var schmittTrigger = int.Parse(parameterParts[0]);
            var measCurrent = int.Parse(parameterParts[1]);
            var adValue = val * (1 << 12);
            return (int)Calculation.ResistanceToTemperature(adValue, measCurrent, schmittTrigger, 0);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
        }

        public override void ReadConfiguration()
        {
            ExecuteReadWriteFunction(() => { }, FeatureSet.Diagnostics.FeatureId);

            // Reset before every read so an earlier failure does not carry into this one.
            _communicationStatus = true;
            if (_deviceLayer.MemBankLoader.CurrentMemoryLayout != MemoryLayoutSwitch.MainOriginal)
                _deviceLayer.MemBankLoader.CurrentMemoryLayout = MemoryLayoutSwitch.MainOriginal;
            LoadDiagnosticsStructure();
            // Without a device, the completion step runs at once and, finding no device, reports
            // Success.No.
            if (_deviceLayer.SelectedDevice == null)
            {
                SelectedDeviceOnCommInitializationDone();
                return;
            }
            // Subscribed before InitializeCommunication so a synchronously raised event is still
            // caught.
            _deviceLayer.SelectedDevice.CommInitializationDone += SelectedDeviceOnCommInitializationDone;
            _deviceLayer.SelectedDevice.InitializeCommunication(ReadWriteStatus.PingDeviceIfNeeded);
        }

        /// <summary>
        /// Yes and NotSupported both get the OK message; every other result gets the
        /// communication-failure message. The script is told only whether the result was exactly
        /// Yes.
        /// </summary>
        private void ReportResult(Success success)
        {
            var resultEventArgs = new ResultEventArgs
            {
                Success = success,
                Message = success == FeatureGenerics.Success.Yes || success == FeatureGenerics.Success.NotSupported ? FeatureGenericStrings.DataHandler_Ok : FeatureGenericStrings.DataHandler_Error_CommunicationFailure
            };
            ReadDone?.Invoke(this, resultEventArgs);
            if (Script is DiagnosticsLegacyScript diagnosticsScript)
                diagnosticsScript.InvokeFeatureReceived(FeatureSet.Diagnostics.FeatureId, ReadNode, success == FeatureGenerics.Success.Yes);
        }

        private void SelectedDeviceOnCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            // Unsubscribing keeps a later ReadConfiguration from running this handler twice. The
            // event's status is not consulted here.
            _deviceLayer.SelectedDevice.CommInitializationDone -= SelectedDeviceOnCommInitializationDone;
            SelectedDeviceOnCommInitializationDone();
        }

        private void LoadDiagnosticsStructure()
        {
            _diagnosticsLegacyValues = _deviceLayer.SelectedDevice == null ? new List<DiagnosticsLegacyValue>() : _deviceLayer.SelectedDevice.GetDiagnosticsStructure();
        }

        /// <summary>
        /// Continues only when both the value list and the device exist; otherwise the read ends as
        /// Success.No without touching the device further.
        /// </summary>
        private void SelectedDeviceOnCommInitializationDone()
        {
            if (_diagnosticsLegacyValues != null && _deviceLayer.SelectedDevice != null)
                RequestDefaultAccessLevel();
            else
                ReportResult(FeatureGenerics.Success.No);
        }

        private void RequestDefaultAccessLevel()
        {
            // Subscribed before the request so the handler is in place however soon the device
            // raises AccessLevelSet.
            _deviceLayer.SelectedDevice.AccessLevelSet += SelectedDeviceOnAccessLevelSet;
            _deviceLayer.SelectedDevice.SetDefaultAccessLevel();
        }

        private void SelectedDeviceOnDiagnosticsReadDone(object sender, DataChangedEventArgs e)
        {
            _deviceLayer.SelectedDevice.DiagnosticsReadDone -= SelectedDeviceOnDiagnosticsReadDone;
            // AND-ed in so a failed read still fails the overall result even if finalization
            // succeeds.
            _communicationStatus &= e.CommunicationMessage.Result == CommLayerInterface.Result.Success;
            // Communication is finalized whether or not the read succeeded, so the session is
            // always closed.
            _deviceLayer.SelectedDevice.CommFinalizationDone += SelectedDeviceOnCommFinalizationDone;
            _deviceLayer.SelectedDevice.FinalizeCommunication();
        }

        private void SelectedDeviceOnAccessLevelSet(object sender, EventArgs e)
        {
            _deviceLayer.SelectedDevice.AccessLevelSet -= SelectedDeviceOnAccessLevelSet;
            // Tracking brackets only the call that starts the diagnostics read.
            _communicationLayer.TrackStart();
            // Subscribed before LoadDiagnosticsValues for the same reason as the other events.
            _deviceLayer.SelectedDevice.DiagnosticsReadDone += SelectedDeviceOnDiagnosticsReadDone;
            _deviceLayer.SelectedDevice.LoadDiagnosticsValues(_diagnosticsLegacyValues);
            _communicationLayer.TrackStopCounting();
        }

        private void SelectedDeviceOnCommFinalizationDone(object sender, StatusEventArgs eventArgs)
        {
            _deviceLayer.SelectedDevice.CommFinalizationDone -= SelectedDeviceOnCommFinalizationDone;
            // The view model is filled even on failure, from whatever driver values the legacy
            // entries hold.
            DiagnosticsViewModel.Values = GetDiagnosticsValues(_diagnosticsLegacyValues);
            // Needs both a successful finalization and an unbroken _communicationStatus.
            var success = eventArgs.Result && _communicationStatus ? FeatureGenerics.Success.Yes : FeatureGenerics.Success.No;
            ReportResult(success);
        }

        /// <summary>
        /// The output order is fixed regardless of input order: plain single values, then the
        /// SystemOnTime and ModuleOnTime entries, then bit values, then lists. Entries of any other
        /// legacy type are left out.
        /// </summary>
        private IList<DiagnosticsValue> GetDiagnosticsValues(IList<DiagnosticsLegacyValue> diagnosticsLegacyValues)
        {
            var diagnosticsValues = new List<DiagnosticsValue>();
            GetSingleDiagnosticsValues(diagnosticsLegacyValues.OfType<SingleDiagnosticsLegacyValue>().Where(x => x.DisplayName != DiagnosticsTextResource.SystemOnTime && x.DisplayName != DiagnosticsTextResource.ModuleOnTime), ref diagnosticsValues);
            GetTimeDiagnosticsValues(diagnosticsLegacyValues.OfType<SingleDiagnosticsLegacyValue>().Where(x => x.DisplayName == DiagnosticsTextResource.SystemOnTime || x.DisplayName == DiagnosticsTextResource.ModuleOnTime), ref diagnosticsValues);
            GetBitCollectionDiagnosticsValues(diagnosticsLegacyValues.OfType<BitCollectionDiagnosticsLegacyValue>(), ref diagnosticsValues);
            GetListDiagnosticsValues(diagnosticsLegacyValues.OfType<ListDiagnosticsLegacyValue>(), ref diagnosticsValues);
            return diagnosticsValues;
        }

        private void GetSingleDiagnosticsValues(IEnumerable<SingleDiagnosticsLegacyValue> singleDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var singleDiagnosticsLegacyValue in singleDiagnosticsLegacyValues)
            {
                var singleDiagnosticsValue = new SingleDiagnosticsValue
                {
                    DisplayUnit = singleDiagnosticsLegacyValue.DisplayUnit,
                    DisplayName = singleDiagnosticsLegacyValue.DisplayName,
                };

                // For a ModuleOnTimeTable entry on a device whose display name contains "VSR", a
                // negative computed value is shown as null instead of as a number.
                if (singleDiagnosticsLegacyValue.SwName == "ModuleOnTimeTable" && _deviceLayer.SelectedDevice.DisplayName.Contains("VSR"))
                {
                    if (singleDiagnosticsLegacyValue.DriverValue != null)
                    {
                        var val = CalculateDisplayValue(
                        singleDiagnosticsLegacyValue.MathOperator,
                        singleDiagnosticsLegacyValue.DriverValue == null ? null : (int?)singleDiagnosticsLegacyValue.DriverValue,
                        singleDiagnosticsLegacyValue.AlterationFactor);
                        singleDiagnosticsValue.DriverValue = val == null || val.Value < 0 ? null : val;
                    }
                    else
                        singleDiagnosticsValue.DriverValue = null;
                }
                else
                {
                    // Normal cases
                    var val = CalculateDisplayValue(
                        singleDiagnosticsLegacyValue.MathOperator,
                        singleDiagnosticsLegacyValue.DriverValue == null ? null : (int?)singleDiagnosticsLegacyValue.DriverValue,
                        singleDiagnosticsLegacyValue.AlterationFactor);
                    // Widens the int? result to the long? the view model holds; null stays null.
                    singleDiagnosticsValue.DriverValue = val == null ? (long?)null : val;
                }

                diagnosticsValues.Add(singleDiagnosticsValue);
            }
        }

        private void GetTimeDiagnosticsValues(IEnumerable<SingleDiagnosticsLegacyValue> singleDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var singleDiagnosticsLegacyValue in singleDiagnosticsLegacyValues)
            {
                var timeSingleDiagnosticsValue = new TimeDiagnosticsValue
                {
                    DisplayName = singleDiagnosticsLegacyValue.DisplayName,
                    DisplayUnit = singleDiagnosticsLegacyValue.DisplayUnit
                };
                // Converts the computed int? to uint? for the time display type.
                timeSingleDiagnosticsValue.DriverValue = (uint?)CalculateDisplayValue(
                        singleDiagnosticsLegacyValue.MathOperator,
                        singleDiagnosticsLegacyValue.DriverValue == null ? null : (int?)singleDiagnosticsLegacyValue.DriverValue,
                        singleDiagnosticsLegacyValue.AlterationFactor);
                diagnosticsValues.Add(timeSingleDiagnosticsValue);
            }
        }

        private void GetBitCollectionDiagnosticsValues(IEnumerable<BitCollectionDiagnosticsLegacyValue> bitCollectionDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var bitCollectionDiagnosticsLegacyValue in bitCollectionDiagnosticsLegacyValues)
            {
                // Each bit of a collection becomes its own entry, sharing the collection's unit.
                foreach (var bitSingleDiagnosticsLegacyValue in bitCollectionDiagnosticsLegacyValue.BitValues)
                {
                    var bitDiagnosticsValue = new BitDiagnosticsValue
                    {
                        DisplayName = bitSingleDiagnosticsLegacyValue.DisplayName,
                        DisplayUnit = bitCollectionDiagnosticsLegacyValue.DisplayUnit
                    };
                    var bit = bitSingleDiagnosticsLegacyValue.DisplayBit;
                    // If either the bit number or the raw value is missing, DriverValue keeps its
                    // default.
                    if (bit != null && bitSingleDiagnosticsLegacyValue.DriverValue != null)
                    {
                        // Only the low 8 bits of the raw value survive the byte cast.
                        var bytes = new byte[] { (byte)bitSingleDiagnosticsLegacyValue.DriverValue };
                        var bitArray = new BitArray(bytes);
                        // DisplayBit is 1-based and BitArray index 0 is the least significant bit,
                        // so DisplayBit must be 1 to 8. Example: raw value 5 (binary 101) with
                        // DisplayBit 3 reads index 2 and gives true.
                        bitDiagnosticsValue.DriverValue = bitArray.Get(bit.Value - 1);
                    }
                    diagnosticsValues.Add(bitDiagnosticsValue);
                }
            }
        }

        private void GetListDiagnosticsValues(IEnumerable<ListDiagnosticsLegacyValue> listDiagnosticsLegacyValues, ref List<DiagnosticsValue> diagnosticsValues)
        {
            foreach (var listDiagnosticsLegacyValue in listDiagnosticsLegacyValues)
            {
                var listDiagnosticsValue = new ListDiagnosticsValue
                {
                    DisplayName = listDiagnosticsLegacyValue.DisplayName,
                    DisplayUnit = listDiagnosticsLegacyValue.DisplayUnit,
                    ListItems = new List<DiagnosticsValueListItem>()
                };
                // The list's single operator and factor apply to every item.
                foreach (var listItem in listDiagnosticsLegacyValue.ListItems)
                {
                    var listItemValue = new DiagnosticsValueListItem
                    {
                        DisplayName = listItem.DisplayName,
                        DriverValue = CalculateDisplayValue(
                        listDiagnosticsLegacyValue.MathOperator,
                        listItem.DriverValue == null ? null : (int?)listItem.DriverValue,
                        listDiagnosticsLegacyValue.AlterationFactor) ?? 0
                    };
                    listDiagnosticsValue.ListItems.Add(listItemValue);
                }
                diagnosticsValues.Add(listDiagnosticsValue);
            }
        }

        #endregion
    }
}
