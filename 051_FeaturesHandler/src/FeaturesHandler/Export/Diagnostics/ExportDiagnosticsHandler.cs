/*
 * Exports diagnostics data from the selected devices one at a time on a dedicated thread, driven
 * by device events. Export copies the selected, not yet exported devices into a queue whose head
 * is the device in progress. SelectDeviceToProcess starts communication for that head,
 * OnCommInitializationDone obtains a diagnostics data handler and starts its read, and OnReadDone
 * turns the read values into serialized items, removes the head and moves on. The queue list is
 * also the lock shared by these event callbacks and the cancellation callback. When the queue
 * empties, or cancellation marks the remaining devices as errors, ActionFinished is raised unless
 * the export is closing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DevLayer;
using DeviceLayerInterface;
using FeatureDiagnostics;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Languages.Resources;
using Utility;

namespace FeaturesHandler.Export.Diagnostics
{
    public class ExportDiagnosticsHandler : IExportHandler
    {
        public event EventHandler ActionFinished;

        private readonly IExportViewModel _viewModel;
        private readonly ICommunicationLayer _communicationLayer;
        private readonly ApplicationProfile _applicationProfile;

        /// <summary>
        /// Queue of devices still to export; the first entry is the device being worked on, and the
        /// list itself is the lock object for every access from the event callbacks.
        /// </summary>
        private readonly List<IExportDevice> _devicesToProcess;

        /// <summary>
        /// Replaced with a new list for each device in SelectDeviceToProcess, so each device's
        /// ExportData gets its own list.
        /// </summary>
        private List<SerializedFeatureItemData> _serializedFeatureList;
        /// <summary>
        /// The device whose read is in flight, paired with its handler, so OnReadDone and the
        /// cancellation path can find the device and unsubscribe from the handler.
        /// </summary>
        private KeyValuePair<IExportDevice, IDiagnosticsDataHandler> _currentDiagnosticsInfo;

        private UpdateDeviceLabelDelegate _updateDeviceLabel;

        private Thread _exportThread;
        private bool _exportIsClosing;
        public bool IsExporting { get; set; }

        public int ActionExecutionTryCount { get; set; }

        private CancellationToken _cancellationToken;
        private CancellationTokenRegistration _cancellationTokenRegistration;

        public ExportDiagnosticsHandler(IExportViewModel model, ICommunicationLayer communicationLayer,
            ApplicationProfile profile)
        {
            _viewModel = model;
            _communicationLayer = communicationLayer;
            _applicationProfile = profile;

            _devicesToProcess = new List<IExportDevice>();
        }

        /// <summary>
        /// A device is marked supported and preselected only when it is not in update mode and
        /// offers LED diagnostics subsets, LED diagnostics or legacy diagnostics; every other
        /// device is added as not supported and left unselected.
        /// </summary>
        public void AddDevice(IDevice device)
        {
            var newDevice = new ExportDevice(device);

            if (!newDevice.IsInUpdateMode)
            {
                if (TabbedFeatureFactory.GetLedDiagnosticsSubsets(device).Any() ||
                    TabbedFeatureFactory.HasLedDiagnostics(device) ||
                    TabbedFeatureFactory.HasLegacyDiagnostics(device))
                {
                    newDevice.SupportedState = ExportSupportedState.Supported;
                    newDevice.Selected = true;
                }
                else
                {
                    newDevice.SupportedState = ExportSupportedState.NotSupported;
                }
            }
            else
            {
                newDevice.SupportedState = ExportSupportedState.NotSupported;
            }

            _viewModel.AddSelectedDevice(newDevice);
        }

        public void ClearDevices()
        {
            _viewModel.ClearSelectedDevices();
        }

        /// <summary>
        /// Returns at once; the whole export runs on the new thread and later on whichever threads
        /// raise the device and handler events.
        /// </summary>
        public void Export(UpdateDeviceLabelDelegate updateDeviceLabel, CancellationToken cancellationToken = default)
        {
            _updateDeviceLabel = updateDeviceLabel;
            _exportThread = new Thread(() => DiagnosticsExportProcess(cancellationToken))
            {
                Name = "Diagnostics Export-Thread"
            };

            _exportThread.Start();
        }

        /// <summary>
        /// Only suppresses the ActionFinished event in ExportFinished; it does not stop a running
        /// export.
        /// </summary>
        public void ExportClosing()
        {
            _exportIsClosing = true;
        }

        /// <summary>
        /// Runs as the cancellation callback. If devices are still queued, it detaches the pending
        /// event handlers, rebuilds the queue from the selected devices that are not yet exported
        /// and marks each as failed, so an in-progress chain stops advancing. ExportFinished is
        /// called outside the lock.
        /// </summary>
        private void ExportProcessFailed()
        {
            bool isExportFailed = false;

            if (_cancellationToken.IsCancellationRequested)
            {
                lock (_devicesToProcess)
                {
                    if (_devicesToProcess.Any())
                    {
                        _devicesToProcess.First().Device.CommInitializationDone -= OnCommInitializationDone;
                        var tmpList = _viewModel.Devices.Where(x => x.Selected).ToList();
                        CopyDevicesToProcess(tmpList, _devicesToProcess);
                        foreach (var device in _devicesToProcess)
                        {
                            device.DeviceFailed = true;
                            device.ExportState = ExportProcessState.Error;
                        }

                        if (_currentDiagnosticsInfo.Value != null)
                        {
                            _currentDiagnosticsInfo.Value.ReadDone -= OnReadDone;
                        }

                        isExportFailed = true;
                    }
                }
            }

            if (isExportFailed)
            {
                ExportFinished();
            }
        }

        private void DiagnosticsExportProcess(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;

            // Any earlier registration is disposed before a new one is made, so a repeated Export
            // does not leave an older callback attached; a default registration disposes as a
            // no-op.
            if (_cancellationToken.CanBeCanceled)
            {
                _cancellationTokenRegistration.Dispose();
                _cancellationTokenRegistration = _cancellationToken.Register(ExportProcessFailed);
            }

            _currentDiagnosticsInfo = new KeyValuePair<IExportDevice, IDiagnosticsDataHandler>();
            IsExporting = true;
            var tmpDevicesList = _viewModel.Devices.Where(x => x.Selected).ToList();
            // Every selected device is set to Exporting first, so the check below finds no device
            // in the Exported state and finishes early only when nothing is selected or
            // cancellation was requested.
            CopyDevicesToProcess(tmpDevicesList, ExportProcessState.Exporting);

            if (!tmpDevicesList.Any(x => x.ExportState != ExportProcessState.Exported) ||
                IsCancellationRequested(cancellationToken))
            {
                ExportFinished();
                return;
            }

            lock (_devicesToProcess)
            {
                // Queue refilled under the lock so a cancellation callback cannot see a half-built
                // list.
                CopyDevicesToProcess(tmpDevicesList, _devicesToProcess);

                // Starts communication for the first device while still holding the lock; the lock
                // is re-entrant, so the nested locks in SelectDeviceToProcess and GetNextDevice do
                // not block. The loop below then sets every queued device, including the one just
                // started, to Wait.
                SelectDeviceToProcess();

                foreach (var device in _devicesToProcess)
                {
                    device.DeviceFailed = false;
                    device.ExportState = ExportProcessState.Wait;
                }
            }
        }

        private void CopyDevicesToProcess(List<IExportDevice> sourceListWithExportDevices,
            List<IExportDevice> destinationListWithExportDevices)
        {
            destinationListWithExportDevices.Clear();
            destinationListWithExportDevices.AddRange(sourceListWithExportDevices.Where(x =>
                x.ExportState != ExportProcessState.Exported).ToList());
        }

        private bool IsCancellationRequested(CancellationToken cancellationToken)
        {
            return cancellationToken.IsCancellationRequested;
        }

        /// <summary>
        /// Starts work on the head of the queue without removing it; OnCommInitializationDone or
        /// OnReadDone removes it later. An empty queue ends the chain without raising
        /// ActionFinished here.
        /// </summary>
        private void SelectDeviceToProcess()
        {
            IExportDevice deviceToProcess = GetNextDevice();

            if (deviceToProcess == null)
            {
                return;
            }

            _serializedFeatureList = new List<SerializedFeatureItemData>();

            if (_updateDeviceLabel != null)
            {
                int devicesLeft;

                lock (_devicesToProcess)
                {
                    // The count includes the device about to be processed, so with three queued
                    // devices the label shows 3 for the first one.
                    devicesLeft = _devicesToProcess.Count;
                }

                _updateDeviceLabel.Invoke(string.Format(ExportDiagnosticsHandlerStrings.LocalizedString,
                    string.Format(ExportDiagnosticsHandlerStrings.ProductAddressAndName,
                        deviceToProcess.Device.Node.Address, deviceToProcess.Device.DisplayName,
                        deviceToProcess.Device.Version), devicesLeft));
            }

            // Subscribing before InitializeCommunication ensures the completion event is not
            // missed; the handler unsubscribes itself.
            deviceToProcess.Device.CommInitializationDone += OnCommInitializationDone;
            deviceToProcess.Device.InitializeCommunication(ReadWriteStatus.Read);
        }

        private IExportDevice GetNextDevice()
        {
            lock (_devicesToProcess)
            {
                return _devicesToProcess.Any() ? _devicesToProcess.First() : null;
            }
        }

        /// <summary>
        /// Handles only the head of the queue. The device layer instance is pointed at this node
        /// before the factory is asked for a handler.
        /// </summary>
        private void OnCommInitializationDone(object sender, StatusEventArgs e)
        {
            var deviceToProcess = GetNextDevice();

            if (deviceToProcess == null)
            {
                return;
            }

            IDiagnosticsDataHandler selectedDataHandler;
            deviceToProcess.Device.CommInitializationDone -= OnCommInitializationDone;

            var devLayer = DevLayer.DeviceLayer.GetInstance;
            devLayer.SetSelectedDevice(deviceToProcess.Device.Node);
            selectedDataHandler =
                TabbedFeatureFactory.GetDiagnosticsDataHandler(devLayer, _communicationLayer, _applicationProfile);

            // Without a handler the device is dropped with an Error state and the chain continues
            // with the next device, or finishes if none remain.
            if (selectedDataHandler == null)
            {
                bool isAnyDeviceLeft;

                lock (_devicesToProcess)
                {
                    _devicesToProcess.Remove(deviceToProcess);
                    isAnyDeviceLeft = _devicesToProcess.Any();
                }

                deviceToProcess.ExportState = ExportProcessState.Error;

                if (isAnyDeviceLeft)
                {
                    SelectDeviceToProcess();
                }
                else
                {
                    ExportFinished();
                }

                return;
            }

            // ReadDone is subscribed before ReadConfiguration is called so the result event is
            // caught.
            selectedDataHandler.ReadDone += OnReadDone;
            selectedDataHandler.ReadConfiguration();

            _currentDiagnosticsInfo = new KeyValuePair<IExportDevice, IDiagnosticsDataHandler>(deviceToProcess,
                selectedDataHandler);
        }

        /// <summary>
        /// Removes the finished device from the queue, records Error or Exported, and on success
        /// fills the item list. ExportData is assigned in both cases, so a failed device gets the
        /// list as SelectDeviceToProcess created it. Then it either starts the next device or
        /// finishes.
        /// </summary>
        private void OnReadDone(object sender, ResultEventArgs e)
        {
            _currentDiagnosticsInfo.Value.ReadDone -= OnReadDone;
            var processedDevice = _currentDiagnosticsInfo.Key;

            lock (_devicesToProcess)
            {
                _devicesToProcess.Remove(processedDevice);
            }

            var selectedDataHandler = (IDiagnosticsDataHandler)sender;

            if (e.Success != Success.True)
            {
                processedDevice.ExportState = ExportProcessState.Error;
            }
            else
            {
                processedDevice.ExportState = ExportProcessState.Exported;
                // The script version always comes first in a successful export, before any
                // diagnostics values.
                _serializedFeatureList.Add(new SerializedFeatureItemData(
                    MultiOneDiagnosticsStrings.DiagnosticsVersion,
                    selectedDataHandler.ScriptVersion.ToString(CultureInfo.CurrentCulture), "", null));

                // Values is only the gate here; the items are taken from the time, single and bit
                // value collections.
                if (_currentDiagnosticsInfo.Value.DiagnosticsViewModel.Values != null)
                {
                    foreach (var diagnosticsValue in _currentDiagnosticsInfo.Value.DiagnosticsViewModel
                                 .TimeDiagnosticsValues)
                    {
                        string driverValue;

                        if (diagnosticsValue.DriverValue != null)
                        {
                            uint tmpDriverValue = diagnosticsValue.DriverValue.Value;
                            // Driver values are treated as seconds and shown as whole total hours
                            // plus remaining minutes: 90061 seconds gives TotalHours 25.02, cast
                            // to 25, and Minutes 1.
                            var tmpTimeSpan = TimeSpan.FromSeconds(tmpDriverValue);
                            driverValue = string.Format(MultiOneDiagnosticsStrings.TimeRepresentation,
                                (int)tmpTimeSpan.TotalHours, tmpTimeSpan.Minutes);
                        }
                        else
                        {
                            driverValue = MultiOneDiagnosticsStrings.Unavailable;
                        }

                        _serializedFeatureList.Add(new SerializedFeatureItemData(diagnosticsValue.DisplayName,
                            driverValue, diagnosticsValue.DisplayUnit, null));
                    }

                    foreach (var diagnosticsValue in _currentDiagnosticsInfo.Value.DiagnosticsViewModel
                                 .SingleDiagnosticsValues)
                    {
                        string driverValue;

                        if (diagnosticsValue.DriverValue != null)
                        {
                            // Invariant culture keeps numbers free of culture-specific group
                            // separators, unlike the script version above, which uses the current
                            // culture.
                            driverValue =
                                diagnosticsValue.DriverValue.Value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            driverValue = MultiOneDiagnosticsStrings.Unavailable;
                        }

                        _serializedFeatureList.Add(new SerializedFeatureItemData(diagnosticsValue.DisplayName,
                            driverValue, diagnosticsValue.DisplayUnit, null));
                    }

                    foreach (var diagnosticsValue in _currentDiagnosticsInfo.Value.DiagnosticsViewModel
                                 .BitDiagnosticsValues)
                    {
                        // Bit values get a trailing colon on their name and no unit.
                        var displayTag = $"{diagnosticsValue.DisplayName}:";
                        string driverValue = diagnosticsValue.DriverValue.ToString();

                        _serializedFeatureList.Add(new SerializedFeatureItemData(displayTag, driverValue, "", null));
                    }
                }
            }

            processedDevice.ExportData = _serializedFeatureList;

            bool isAnyDeviceLeft;

            lock (_devicesToProcess)
            {
                isAnyDeviceLeft = _devicesToProcess.Any();
            }

            if (isAnyDeviceLeft)
            {
                SelectDeviceToProcess();
                return;
            }

            // Reached only when the queue is empty after this device.
            IsExporting = false;
            ExportFinished();
        }

        /// <summary>
        /// Despite its name, this overload only sets the given state on every device and copies
        /// nothing.
        /// </summary>
        private static void CopyDevicesToProcess(IEnumerable<IExportDevice> devices, ExportProcessState state)
        {
            foreach (var device in devices)
            {
                device.ExportState = state;
            }
        }

        /// <summary>
        /// Resets IsExporting on every path to the end; a closing export ends silently without
        /// notifying listeners.
        /// </summary>
        private void ExportFinished()
        {
            IsExporting = false;

            if (_exportIsClosing)
            {
                return;
            }

            ActionFinished?.Invoke(this, new EventArgs());
        }
    }
}
