/*
 * Exports feature data from the selected devices one device at a time by chaining event callbacks.
 * Export starts a named thread that gathers the selected devices, marks them Exporting and opens
 * communication with the first one. The CommInitializationDone callback builds one master feature
 * handler per readable feature and runs them in linked-list order; each ActionDone callback
 * serializes that handler's model data and starts the next handler. When a device's handlers are
 * done, its data and final state are stored on it and the next device starts, until the list is
 * empty and EndExport runs. A cancellation callback can stop the chain, mark unfinished devices
 * Failed and detach events.
 */
using DatabaseHandler.EcoFactoryLink;
using DevLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utility;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Export.Feature
{
    /// <summary>
    /// One instance holds a running export's state in fields shared by the thread and the
    /// callbacks, so a new Export call reassigns the same fields.
    /// </summary>
    public class ExportFeatureHandler : IExportHandler
    {
        private readonly IExportViewModel _viewModel;
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        private readonly ApplicationProfile _applicationProfile;
        // Thread operating variables.
        private LinkedListNode<IMasterFeatureHandler> _currentFeatureHandler;
        private UpdateDeviceLabelDelegate _updateDeviceLabel;
        private Thread _exportThread;

        // Data.
        private List<IExportDevice> _devicesToProcess;
        /// <summary>
        /// Set by ExportClosing; EndExport raises ActionFinished only when this is true, so an
        /// export that ends while the view stays open raises no event.
        /// </summary>
        private bool _exportIsClosing;
        private CancellationToken _cancellationToken;
        /// <summary>
        /// Registration of ExportCanceled on the token; it is disposed before each new registration
        /// so the previous export's callback is not left attached.
        /// </summary>
        private CancellationTokenRegistration _cancellationRegistration;
        private IExportDevice _deviceUnderProcess;
        /// <summary>
        /// Serialized data for the current device only; a new list is made per device and handed to
        /// ExportData when that device finishes.
        /// </summary>
        private List<SerializedFeatureItemData>? _serializedFeatureList;

        // Features available with feature handlers and model/view/view model.
        private readonly LinkedList<IMasterFeatureHandler> _featuresToRead = new LinkedList<IMasterFeatureHandler>();

        public ExportFeatureHandler(IExportViewModel model, ApplicationProfile profile,
            ICloudDatabaseHandler cloudDbHandler)
        {
            _viewModel = model;
            _applicationProfile = profile;
            _cloudDbHandler = cloudDbHandler;
        }

        #region Events.

        public event EventHandler? ActionFinished;

        #endregion Events.

        #region Properties.

        public bool IsExporting { get; set; }

        public int ActionExecutionTryCount { get; set; }

        #endregion Properties.

        #region IExportHandler methods.

        public void AddDevice(IDevice device)
        {
            IExportDevice exportDevice = new ExportDevice(device);
            if (!exportDevice.IsInUpdateMode)
            {
                exportDevice.SupportedState = ExportSupportedState.Supported;
            }
            else
            {
                exportDevice.SupportedState = ExportSupportedState.NotSupported;
                exportDevice.Selected = false;
            }

            _viewModel.AddSelectedDevice(exportDevice);
        }

        public void ClearDevices()
        {
            _viewModel.ClearSelectedDevices();
        }

        public void Export(UpdateDeviceLabelDelegate updateDeviceLabel, CancellationToken cancellationToken)
        {
            // The thread only sets up the first device; the rest of the export runs from the
            // CommInitializationDone and ActionDone callbacks after this thread method returns.
            _exportThread = new Thread(() => ExportThread(cancellationToken))
            {
                Name = @"Export Thread"
            };
            // Assigned before Start so the thread sees the delegate when InitializeNextDeviceComm
            // uses it.
            _updateDeviceLabel = updateDeviceLabel;
            _exportThread.Start();
        }

        public void ExportClosing()
        {
            _exportIsClosing = true;
        }

        private void ExportThread(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;

            if (_cancellationToken.CanBeCanceled)
            {
                // CancellationToken.Register runs ExportCanceled at once when the token is already
                // cancelled.
                _cancellationRegistration.Dispose();
                _cancellationRegistration = _cancellationToken.Register(ExportCanceled);
            }

            // A token cancelled before this point has already ended the export in ExportCanceled.
            if (_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            IsExporting = true;

            List<IExportDevice> devices = _viewModel.Devices.Where(x => x.Selected).ToList();
            // Every selected device is reset to WaitingForExport first, with ExportFailed used as
            // a plain state setter.
            ExportFailed(devices, ExportProcessState.WaitingForExport);

            // Holds when the list is empty or every entry reports ExportDone; the export then ends
            // without starting any device.
            if (!devices.Any(x => x.ExportState != ExportProcessState.ExportDone))
            {
                EndExport();
                return;
            }

            // Devices still to export; FinishDeviceUnderProcess removes each when done, and
            // ExportCanceled rebuilds this list.
            _devicesToProcess = devices.Where(x => x.ExportState != ExportProcessState.ExportDone).ToList();

            // This loop runs before InitializeNextDeviceComm starts on the first device, so no
            // device state set by the export chain is overwritten here.
            foreach (IExportDevice exportDevice in _devicesToProcess)
            {
                exportDevice.DeviceFailed = false;
                exportDevice.ExportState = ExportProcessState.Exporting;
            }

            // Initialize the device comm for the first device.
            InitializeNextDeviceComm();
        }

        private void ExportCanceled()
        {
            // Returns when the callback runs on a token that is not cancelled.
            if (!_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Unregister the events.
            if (_deviceUnderProcess != null)
            {
                // Stops a pending comm initialization from starting feature handling after the
                // cancel.
                _deviceUnderProcess.Device.CommInitializationDone -= DeviceCommInitDone;
            }

            // Set the state to failed for the devices that are not exported yet.
            IEnumerable<IExportDevice> devices = _viewModel.Devices.Where(x => x.Selected).ToList();
            // Devices already ExportDone keep their state; every other selected device becomes
            // Failed.
            _devicesToProcess = devices.Where(x => x.ExportState != ExportProcessState.ExportDone).ToList();

            foreach (IExportDevice exportDevice in _devicesToProcess)
            {
                exportDevice.DeviceFailed = true;
                exportDevice.ExportState = ExportProcessState.Failed;
            }

            foreach (var handler in _featuresToRead)
            {
                foreach (var featureInfo in handler.FeatureInfos)
                {
                    handler.ActionDone -= FeatureActionDone;
                    handler.RemoveDataHandlerFacadeEvents(featureInfo, null, null);
                }
            }

            // EndExport raises ActionFinished only if ExportClosing was called.
            EndExport();
        }
        #endregion IExportHandler methods.

        #region Logic.

        private void InitializeNextDeviceComm()
        {
            if (_devicesToProcess.Any())
            {
                // The head of the list is the device being exported; it stays in the list until
                // FinishDeviceUnderProcess removes it.
                _deviceUnderProcess = _devicesToProcess.First();

                // The label gets _devicesToProcess.Count, which includes the current device, so
                // with three devices left the labels show 3, 2 and 1 in turn.
                _serializedFeatureList = new List<SerializedFeatureItemData>();

                // Set the message view to the initialization.
                _updateDeviceLabel?.Invoke(string.Format(ExportFeatureHandlerStrings.DeviceLabel, string.Format(
                    FeaturesHandlingStrings.DeviceWithNodeAddressAndDisplayName,
                    _deviceUnderProcess.Device.Node.Address, _deviceUnderProcess.Device.DisplayName, _deviceUnderProcess.Device.Version), _devicesToProcess.Count));
                // Subscribed before InitializeCommunication so a completion raised during that
                // call is not missed; DeviceCommInitDone detaches it again.
                _deviceUnderProcess.Device.CommInitializationDone += DeviceCommInitDone;
                _deviceUnderProcess.Device.InitializeCommunication(ReadWriteStatus.Silent, null, null);
            }
        }

        private void DeviceCommInitDone(object? sender, StatusEventArgs e)
        {
            // Detached first so a repeated completion for this device does not rebuild the
            // handlers.
            _deviceUnderProcess.Device.CommInitializationDone -= DeviceCommInitDone;

            // Create feature handlers with infos.
            DevLayer.DeviceLayer.GetInstance.SetSelectedDevice(_deviceUnderProcess.Device.Node);
            // The factory chosen by the application profile turns the device's features into
            // feature infos.
            IFeatureFactory factory = FeatureFactoryFactory.GetFeatureFactory(_applicationProfile);
            List<IFeatureInfo> featureInfos = factory.InitializeFeatures(_deviceUnderProcess.Device.Features, _deviceUnderProcess.Device);

            // Create the Feature handlers with the created infos.
            _featuresToRead.Clear();
            // EcoFactoryLink gets no handler of its own; each other feature gets a handler for
            // itself with the full info list passed as well, and a null handler is skipped.
            // Example: infos A, B and EcoFactoryLink give two nodes, A then B.
            foreach (var featureInfo in featureInfos.Where(featureInfo =>
                         featureInfo.Feature.FeatureId != FeatureSet.EcoFactoryLink.FeatureId))
            {
                var handler =  MasterFeatureHandlerFactory.CreateMasterFeatureHandler(new List<IFeatureInfo> { featureInfo }, featureInfos);
                if (handler != null)
                {
                    _featuresToRead.AddLast(handler);
                }  
            }

            IFeaturesHandlerInitializers initializer = new FeaturesHandlerInitializers();
            // Runs after all handlers exist, over the infos they actually hold, and before
            // DataHandlerFacade wires their events.
            initializer.InitViewModelsAndDataHandlers(_deviceUnderProcess.Device,
                _featuresToRead.SelectMany(f => f.FeatureInfos).ToList(), _cloudDbHandler);

            foreach (var handler in _featuresToRead)
            {
                foreach (var info in handler.FeatureInfos)
                {
                    DataHandlerFacade(handler, info);
                }
            }

            // A device with no readable features is finished at this point, and the export moves
            // on to any other devices still in _devicesToProcess.
            var featureHandlerNode = _featuresToRead.First;
            if (featureHandlerNode == null)
            {
                FinishDeviceUnderProcess();
            }
            else
            {
                HandleFeatureFactoryNode(featureHandlerNode);
            }
        }

        private void DataHandlerFacade(IMasterFeatureHandler masterFeatureHandler, IFeatureInfo featureInfo)
        {
            // Unregister events.
            masterFeatureHandler.ActionDone -= FeatureActionDone;

            // Set the events for the export.
            masterFeatureHandler.ActionDone += FeatureActionDone;
            masterFeatureHandler.SetDataHandlerFacadeEvents(featureInfo, null, null);
        }

        private void HandleFeatureFactoryNode(LinkedListNode<IMasterFeatureHandler> featureHandler)
        {
            // Set before the handler starts so FeatureActionDone can find it when ActionDone
            // arrives.
            _currentFeatureHandler = featureHandler;

            // Do the actions.
            featureHandler.Value.HandleFeatureInfos(ReadWriteStatus.Silent, false, false, false, false);
        }

        private void HandleNextAction()
        {
            // Get next feature handler.
            LinkedListNode<IMasterFeatureHandler>? nextFeatureHandler = _currentFeatureHandler.Next;

            if (nextFeatureHandler != null)
            {
                HandleFeatureFactoryNode(nextFeatureHandler);
            }
            else
            {
                // All feature handlers are handled, set the data to the device.
                FinishDeviceUnderProcess();
            }
        }

        /// <summary>
        /// Stores the device's data, then moves on to the next device or ends the export.
        /// </summary>
        private void FinishDeviceUnderProcess()
        {
            // A device marked Failed by FeatureActionDone keeps that state; the data gathered so
            // far is still stored on it.
            if (_deviceUnderProcess.ExportState != ExportProcessState.Failed)
            {
                _deviceUnderProcess.ExportState = ExportProcessState.ExportDone;
            }

            _deviceUnderProcess.ExportData = _serializedFeatureList;

            // Removing the device makes the following device the next First in
            // InitializeNextDeviceComm.
            _devicesToProcess.Remove(_deviceUnderProcess);

            // Next device needs to be inited, or we are ready.
            if (_devicesToProcess.Any())
            {
                InitializeNextDeviceComm();
            }
            else
            {
                IsExporting = false;
                EndExport();
            }
        }

        private void FeatureActionDone(object? sender, MasterFeatureHandlerResultEventArgs e)
        {
            if (_currentFeatureHandler == null)
            {
                return;
            }

            // Unregister the finished feature handlers events.
            foreach (var featureInfo in _currentFeatureHandler.Value.FeatureInfos)
            {
                // Detaches the facade events that DataHandlerFacade wired for the finished handler
                // before its data is read.
                _currentFeatureHandler.Value.RemoveDataHandlerFacadeEvents(featureInfo, null, null);
            }

            // Data is read from the sender, which is cast to the handler that raised ActionDone.
            var handler = (IMasterFeatureHandler)sender!;

            // Get serialized exportdata.
            foreach (var featureInfo in handler.FeatureInfos)
            {
                // The check covers the whole event, not this info: any result other than
                // Success.True fails the device unless the info is EcoFactoryLink.
                if (e.ResultEventArgs.Any(r => r.Success != Success.True))
                {
                    if (featureInfo.ScriptHandler.FeatureId != FeatureSet.EcoFactoryLink.FeatureId)
                    {
                        _deviceUnderProcess.ExportState = ExportProcessState.Failed;
                    }
                }

                // Serialized data is added even when the action failed.
                _serializedFeatureList!.AddRange(featureInfo.ScriptHandler.Model.Serialize());
            }

            // Continues the chain with the next handler or, after the last one, the next device.
            HandleNextAction();
        }

        private void ExportFailed(IEnumerable<IExportDevice> devices, ExportProcessState state)
        {
            foreach (IExportDevice device in devices)
            {
                // Sets the given state on every device passed in; used here to reset states before
                // the export.
                device.ExportState = state;
            }
        }

        private void EndExport()
        {
            IsExporting = false;
            if (_exportIsClosing)
            {
                // Return to instance handler.
                ActionFinished?.Invoke(this, new EventArgs());
            }
        }
        #endregion Logic.
    }
}
