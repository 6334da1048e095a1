/*
 * Reads a network node's capabilities and properties as a chain of asynchronous steps, each
 * started by the event that ends the step before it. A run can open communication, wait for the
 * access level monitor, optionally set an access level, read memory bank versions, load properties
 * and build feature results, then undo the access level and communication in reverse order before
 * raising InitializationDone. Each handler unsubscribes itself before doing its work, so a handler
 * runs once per run and repeated runs do not stack handlers. All helper modules share one
 * cancellation token, which is replaced at the start of every run and checked after each step
 * returns.
 */
using CommLayer;
using CommLayerInterface;
using CommLayer.InterfaceProxy;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Threading;
using System.Collections.Generic;

namespace CapabilitiesModule
{
    public partial class CapabilitiesFacade : IDisposable
    {
        /// <summary>
        /// Access level name passed to AccessControl.SetAccessLevel when the device properties
        /// require an access level.
        /// </summary>
        private const string ACCESS_LEVEL = "AfterSale";

        /// <summary>
        /// These helpers live as long as the facade and are reused by every run.
        /// </summary>
        private readonly ICommunicationManager _commManager;
        private readonly AccessLevelMonitor _accessLevelModule;
        private readonly MemoryBankVersionReader _memoryBankVersionsReader;
        private readonly DeviceProperties _deviceProperties;
        private readonly CommInitializationProxy _commInitializationProxy;
        private readonly NetworkNode _node;

        /// <summary>
        /// Per-run state: the token source is replaced in InitializeCommunication, and the loader
        /// and coordinator are recreated during each run.
        /// </summary>
        private CancellationTokenSource _cancellationSource;
        private CancellationToken _cancellationToken;
        private PropertiesLoader _propertiesModule;
        private ActiLumeFeatureCoordinator _capabilitiesModule;
        private CapabilitiesMode _mode;

        /// <summary>
        /// Stays null until a run reaches FinishInitializationProcess without being cancelled,
        /// while Features starts as an empty list.
        /// </summary>
        public List<VersionedSubCapability> SubCapabilities { get; private set; }
        public List<FeatureResult> Features { get; private set; }

        public event EventHandler<StatusEventArgs> InitializationDone;

        public CapabilitiesFacade(NetworkNode node, DeviceProperties deviceProperties, ICommunicationManager commManager)
        {
            // Runs before the readonly modules are assigned, so SetTokens finds them all null and
            // only a token is created; the modules built below then receive that token.
            InitializeCommunication();
            _node = node;
            _commManager = commManager ?? CommunicationManager.Instance;
            _commInitializationProxy = new CommInitializationProxy(_commManager);
            _accessLevelModule = new AccessLevelMonitor(_node, _commManager, _cancellationToken);
            _memoryBankVersionsReader = new MemoryBankVersionReader(_node, _commManager, _cancellationToken);
            _deviceProperties = deviceProperties;
            Features = new List<FeatureResult>();
        }

        [Obsolete("Only here to remove the not needed reference to the ICommunicationManager")]
        public CapabilitiesFacade(NetworkNode node, DeviceProperties deviceProperties) : this(node, deviceProperties, CommunicationManager.Instance)
        {
        }

        public List<VersionedSubCapability> GetAllSupportedSubCapabilities()
        {
            // Comes from FeatureResolver alone, so the result does not depend on the node or on
            // whether a run has finished.
            return FeatureResolver.ToVersionedSubCapabilities();
        }

        public void AbortLoadDevices()
        {
            // Cancels the token shared by every module of the current run; each later step checks
            // it and takes the cleanup path that fits how far the run got.
            _cancellationSource.Cancel();
        }

        public void Initialize(ReadWriteStatus status, CapabilitiesMode mode = CapabilitiesMode.Default)
        {
            // Null when the node is not a DeviceNode, which ends the run below unless the mode
            // matches the constant.
            DeviceNode deviceNode = _node as DeviceNode;

            _mode = mode;
            InitializeCommunication();

            // Each run starts with a new token, so a cancel of an earlier run does not stop this
            // one. A cancel that comes before anything is subscribed reports the result at once
            // and touches no communication.
            if (_cancellationToken.IsCancellationRequested)
            {
                ReportResult(ConstantTable.GetValue(5) != 0);
                return;
            }

            // In this mode the device node, memory bank and communication checks are skipped and
            // the run goes straight to the access level monitor.
            if ((int)_mode == ConstantTable.GetValue(5))
            {
                _accessLevelModule.AccessLevelChanged += StartMemoryBankVersionsReading;
                _accessLevelModule.UpdateDeviceProperties(_deviceProperties);
                return;
            }

            if (deviceNode == null)
            {
                ReportResult(ConstantTable.GetValue(5) != 0);
                return;
            }

            if (!deviceNode.SupportsMemoryBanks)
            {
                ReportResult(ConstantTable.GetValue(5) != 0);
                return;
            }

            // Communication is opened first only when the proxy says it is needed; otherwise the
            // access level step starts at once.
            if (_commInitializationProxy.InitializationRequired(deviceNode))
            {
                // Subscribing before the call means that an event raised while the call is still
                // running is not missed.
                _commInitializationProxy.CommInitializationDone += OnCommInitializationDone;
                _commInitializationProxy.InitializeCommunication(deviceNode, status, ConstantTable.GetValue(5) != 0);
            }
            else
            {
                _accessLevelModule.AccessLevelChanged += StartMemoryBankVersionsReading;
                _accessLevelModule.UpdateDeviceProperties(_deviceProperties);
            }
        }

        private void OnCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            _commInitializationProxy.CommInitializationDone -= OnCommInitializationDone;

            // Communication is already open at this point, so a cancel goes through DeInitialize
            // to close it before the result is reported.
            if (_cancellationToken.IsCancellationRequested)
            {
                DeInitialize();
                return;
            }

            _accessLevelModule.AccessLevelChanged += StartMemoryBankVersionsReading;
            _accessLevelModule.UpdateDeviceProperties(_deviceProperties);
        }

        private void StartMemoryBankVersionsReading(object sender, EventArgs eventArgs)
        {
            _accessLevelModule.AccessLevelChanged -= StartMemoryBankVersionsReading;

            if (_cancellationToken.IsCancellationRequested)
            {
                DeInitialize();
                return;
            }

            // When an access level is needed, the memory bank reading waits until AccessControl
            // confirms it was set.
            if (_deviceProperties.AccessLevelRequired)
            {
                AccessControl.AccessLevelSet += StartInitializeCapabilitiesAndProperties;
                AccessControl.SetAccessLevel(ACCESS_LEVEL, _node);
            }
            else
            {
                _memoryBankVersionsReader.MemoryBankVersionsChanged += StartInitializeProperties;
                // Ends by raising MemoryBankVersionsChanged, which starts the property load with
                // the CapabilityCounts it built.
                _memoryBankVersionsReader.BuildCapabilityCounts(_mode);
            }
        }

        private void StartInitializeCapabilitiesAndProperties(object sender, EventArgs eventArgs)
        {
            AccessControl.AccessLevelSet -= StartInitializeCapabilitiesAndProperties;

            _memoryBankVersionsReader.MemoryBankVersionsChanged += StartInitializeProperties;
            _memoryBankVersionsReader.BuildCapabilityCounts(_mode);
        }

        private void StartInitializeProperties(object sender, EventArgs eventArgs)
        {
            _memoryBankVersionsReader.MemoryBankVersionsChanged -= StartInitializeProperties;

            if (_cancellationToken.IsCancellationRequested)
            {
                // From here on the access level may have been raised, so cancellation resets it
                // before communication is closed.
                ResetAccessLevelAndDeInitialize();
                return;
            }

            // In the mode that matches the constant, the loader is limited to one configuration
            // parameter; in other modes it gets null instead of a list.
            _propertiesModule = (int)_mode == ConstantTable.GetValue(5)
                ? new PropertiesLoader(_node, _commManager, _memoryBankVersionsReader.CapabilityCounts,
                _cancellationToken, _mode, new List<ConfigurationParameter> { (ConfigurationParameter)ConstantTable.GetValue(21) })
                : new PropertiesLoader(_node, _commManager, _memoryBankVersionsReader.CapabilityCounts, _cancellationToken, _mode, null);

            _propertiesModule.ReadCompleted += StartInitializeCapabilities;
            _propertiesModule.Start(_deviceProperties);
        }

        private void StartInitializeCapabilities(object sender, EventArgs eventArgs)
        {
            _propertiesModule.ReadCompleted -= StartInitializeCapabilities;

            // The same mode test limits the coordinator to one driver feature; this step does not
            // check the token itself, and the coordinator receives it instead.
            _capabilitiesModule = (int)_mode == ConstantTable.GetValue(5)
                ? new ActiLumeFeatureCoordinator(_node,
                _commManager, _memoryBankVersionsReader.CapabilityCounts, _cancellationToken, new List<DriverFeature>
                {
                    (DriverFeature)ConstantTable.GetValue(22)
                })
                : new ActiLumeFeatureCoordinator(_node, _commManager, _memoryBankVersionsReader.CapabilityCounts, _cancellationToken, null);

            _capabilitiesModule.FeaturesReady += FinishInitializationProcess;
            _capabilitiesModule.SubscribeToCapabilities();
        }

        private void FinishInitializationProcess(object sender, EventArgs eventArgs)
        {
            _capabilitiesModule.FeaturesReady -= FinishInitializationProcess;

            if (_cancellationToken.IsCancellationRequested)
            {
                ResetAccessLevelAndDeInitialize();
                return;
            }

            // Results are copied only after the cancel check, so a cancelled run leaves the values
            // from the previous run in place.
            List<VersionedSubCapability> subCapabilitiesResult = _capabilitiesModule.SubCapabilities;
            SubCapabilities = subCapabilitiesResult;
            List<FeatureResult> featuresResult = _capabilitiesModule.FeatureResults;
            Features = featuresResult;

            if (_deviceProperties.AccessLevelRequired)
            {
                AccessControl.AccessLevelSet += OnAccessLevelReset;
                AccessControl.ResetAccessLevel(_node);
            }
            else
            {
                DeInitialize();
            }
        }

        /// <summary>
        /// Handles the AccessLevelSet event raised after a reset; the same event is also used for
        /// setting the access level, so each handler unsubscribes itself right away.
        /// </summary>
        private void OnAccessLevelReset(object sender, EventArgs eventArgs)
        {
            AccessControl.AccessLevelSet -= OnAccessLevelReset;
            DeInitialize();
        }

        /// <summary>
        /// Shared cleanup for cancellations that happen after the access level step: reset the
        /// level if one was set, then close communication.
        /// </summary>
        private void ResetAccessLevelAndDeInitialize()
        {
            if (_deviceProperties.AccessLevelRequired)
            {
                AccessControl.AccessLevelSet += OnAccessLevelReset;
                AccessControl.ResetAccessLevel(_node);
            }
            else
            {
                DeInitialize();
            }
        }

        private void DeInitialize()
        {
            // Asks the proxy again, with the node itself, whether communication needs an explicit
            // close; if so, the result is reported after FinalizeCommunicationDone instead of
            // here.
            if (_commInitializationProxy.InitializationRequired(_node))
            {
                _commInitializationProxy.CommFinalizationDone += FinalizeCommunicationDone;
                _commInitializationProxy.FinalizeCommunication(_node);
            }
            else
            {
                ReportResult(ConstantTable.GetValue(5) != 0);
            }
        }

        private void ReportResult(bool success)
        {
            // Both flags in the event arguments come from ConstantTable; the success argument is
            // not used.
            InitializationDone?.Invoke(this, new StatusEventArgs(success, ConstantTable.GetValue(2) != 0));
        }

        private void InitializeCommunication()
        {
            // Disposes the previous run's source before replacing it, so cancelling an earlier run
            // cannot reach this run's token.
            _cancellationSource?.Dispose();
            _cancellationSource = new CancellationTokenSource();
            _cancellationToken = _cancellationSource.Token;
            SetTokens();
        }

        private void SetTokens()
        {
            // Each check skips modules that do not exist yet; the loader and coordinator are null
            // until a run first reaches their steps.
            if (_accessLevelModule != null)
            {
                _accessLevelModule.CancelToken = _cancellationToken;
            }

            if (_memoryBankVersionsReader != null)
            {
                _memoryBankVersionsReader.Cancellation = _cancellationToken;
            }

            if (_capabilitiesModule != null)
            {
                _capabilitiesModule.CancellationRequest = _cancellationToken;
            }

            if (_propertiesModule != null)
            {
                _propertiesModule.Cancellation = _cancellationToken;
            }
        }

        public void Dispose()
        {
            // Only the current source is left here; earlier ones were disposed when the next run
            // replaced them.
            _cancellationSource?.Dispose();
        }
    }
}
