using DatabaseHandler;
using DeviceLayerInterface;
using DeviceLayer.DevicePropertiesFactoryMethodComponent;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using FeatureDiagnostics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Utility;

namespace DevLayer
{
    /// <summary>
    /// Implements the <see cref="IDevice"/> interface to the application layer
    /// </summary>
    public partial class Device : IDevice, IDisposable, ICloneable
    {
        private readonly ISqliteDatabaseHandler _databaseHandler;
        private readonly bool _isSharedDatabaseHandler;
        private readonly DiagnosticsLegacyReader _diagnosticsLegacyReader;
        private readonly ICommunicationManager _commManager;
        readonly IMemoryBankLoader _memoryBankLoader;
        /// <summary>
        /// Stores the access level for each feature that provides an access level extension. 
        /// Stored per feature id and the access level.
        /// </summary>
        private readonly Dictionary<string, int> _featureAccessLevels;
        private readonly DeviceProperties _deviceProperties;
        private readonly ApplicationProfile _applicationType;

        private NetworkLayout.DeviceNode _deviceNode;
        private CapabilitiesFacade _capabilitiesFacade;

        private NodeInitializationController _commInit;
        private List<FeatureResult> _features;
        private DeviceInitStatus _initStatus;
        private Dictionary<string, Dictionary<string, string>> _featureParameters;
        private string[] _deviceGroup;
        private Dictionary<int, AccessLevel> _levels;
        private Dictionary<string, AccessLevel> _levelsByName;
        private StoreHandlerBase _storeToEepromStrategy;
        private bool _isInstantlyAborted;

        /// <summary>
        /// Represents the event of the device initialized event.
        /// </summary>
        public event EventHandler DeviceInitializedEvent;

        /// <summary>
        /// Represents the event of the diagnostics reading done.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> DiagnosticsReadDone;

        /// <summary>
        /// Event to raise event when access level set
        /// </summary>
        public event EventHandler AccessLevelSet;

        /// <summary>
        /// Event to raise when communication initialization is done
        /// </summary>
        public event EventHandler<StatusEventArgs> CommInitializationDone;

        /// <summary>
        /// Event to raise when communication finalization is done
        /// </summary>
        public event EventHandler<StatusEventArgs> CommFinalizationDone;

        /// <summary>
        /// Event to raise when the memory bank write has been finalized
        /// </summary>
        public event EventHandler FinalizeMemorybankWriteDone;

        /// <summary>
        /// Constructor for clone method
        /// <see cref="Clone"/>
        /// <param name="device">the reference to device.</param>
        /// </summary>
        private Device(Device device)
        {
            // This is a shallow copy: the clone shares the dictionaries, feature list,
            // communication controller and database handler with the source device.
            _databaseHandler = device._databaseHandler;
            _isSharedDatabaseHandler = device._isSharedDatabaseHandler;
            _deviceNode = device._deviceNode;
            _levels = device._levels;
            _deviceGroup = device._deviceGroup;
            MbContent = device.MbContent;
            _applicationType = device._applicationType;
            State = device.State;
            IdentificationAborted = device.IdentificationAborted;
            _commManager = device._commManager;
            DisplayName = device.DisplayName;
            Version = device.Version;
            DatabaseQueryVersion = device.DatabaseQueryVersion;
            DeviceId = device.DeviceId;
            _featureAccessLevels = device._featureAccessLevels;
            _commInit = device._commInit;
            _initStatus = device._initStatus;
            _featureParameters = device._featureParameters;
            _levelsByName = device._levelsByName;
            _deviceProperties = device._deviceProperties;
            _diagnosticsLegacyReader = device._diagnosticsLegacyReader;
            _capabilitiesFacade = device._capabilitiesFacade;
            _features = device._features;
            IsVirtualDevice = device.IsVirtualDevice;
            DiagnosticsFileContent = device.DiagnosticsFileContent;
            _memoryBankLoader = device._memoryBankLoader;
        }

        /// <summary>
        /// Public constructor for creating the device layer.
        /// </summary>
        /// <param name="deviceNode">Represents the Device Node.</param>
        /// <param name="commManager">Represents the communication manager.</param>
        /// <param name="loader">The memory bank data loader</param>
        /// <param name="applicationType">Indicates whether the device will be initialized for engineering or expert mode.</param>
        /// <param name="isVirtualDevice">Represents whether Device is virtual or not.</param>
        /// <param name="databaseHandler">Database handler to access the device tool database for test purposes.</param>
        public Device(DeviceNode deviceNode, ICommunicationManager commManager, IMemoryBankLoader loader, ApplicationProfile applicationType, bool isVirtualDevice = false,
            ISqliteDatabaseHandler databaseHandler = null)
        {
            _deviceNode = deviceNode;
            Version = _deviceNode.Version;
            // The virtual flag is written to the node first, before the capabilities facade and
            // the communication controller use the node.
            _deviceNode.IsVirtualDevice = isVirtualDevice;
            DatabaseQueryVersion = _deviceNode.Version;
            // The groups are set through the property, so a BTApp device type already marks the
            // device as connected during construction.
            DeviceGroups = deviceNode.DeviceType.Select(x => x.ToString()).ToArray();

            _commManager = commManager;
            _commInit = new NodeInitializationController(_deviceNode, _commManager);
            _memoryBankLoader = loader;

            _deviceProperties = new DeviceProperties();
            try
            {
                // Uses the supplied handler first; otherwise the shared singleton is used, and a
                // missing database file is reported as a DatabaseException.
                _databaseHandler = databaseHandler ?? SqliteDatabaseHandler.Instance;
            }
            catch (System.IO.FileNotFoundException e)
            {
                // Only the inner exception of the FileNotFoundException is passed on, which can be
                // null.
                throw new DatabaseException("Unable to find device tool Database.", e.InnerException);
            }
            _isSharedDatabaseHandler = databaseHandler == null;
            _featureAccessLevels = new Dictionary<string, int>();
            IsVirtualDevice = isVirtualDevice;
            DisplayName = _deviceNode.Name;
            SetDeviceProperties(_deviceProperties, deviceNode.DeviceType, DisplayName);
            _diagnosticsLegacyReader = new DiagnosticsLegacyReader(_memoryBankLoader);
            _capabilitiesFacade = new CapabilitiesFacade(_deviceNode, _deviceProperties, _commManager);
            _applicationType = applicationType;
            _features = new List<FeatureResult>();
            // The legacy reader's completion event is forwarded as DiagnosticsReadDone for the
            // application layer.
            _diagnosticsLegacyReader.ReadDone += SetDiagnosticsFileContent;
        }

        /// <summary>
        /// Represents whether device is virtual or not.
        /// </summary>
        public bool IsVirtualDevice { get; private set; }

        /// <summary>
        /// Represents the <see cref="NetworkLayout.DeviceNode"/> to this device.
        /// </summary>
        public NetworkNode Node
        {
            get { return _deviceNode; }
        }

        /// <summary>
        /// Represents the initialization status of the device.
        /// </summary>
        public DeviceInitStatus InitStatus
        {
            get { return _initStatus; }
        }

        /// <summary>
        /// Represents the device id of the device.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>Gets or sets the device groups.</summary>
        /// <value>The device groups.</value>
        public string[] DeviceGroups
        {
            get { return _deviceGroup; }
            set
            {
                _deviceGroup = value;
                // A device group named BTApp marks the device as connected as soon as the groups
                // are set, without waiting for identification.
                if (_deviceGroup.Any(d => d == "BTApp"))
                {
                    State = DeviceState.Connected;
                }
            }
        }

        /// <summary>
        /// Represents whether identification has been aborted.
        /// </summary>
        public bool IdentificationAborted { get; set; }

        /// <summary>
        /// Represents the display name of the device.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Represents the version of the device.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Represents the twelve numerated code of the device.
        /// </summary>
        public string TwelveNC
        {
            get
            {
                var node = Node;
                if (node == null)
                    return null;
                var nodeInfo = node.NodeInfo;
                return nodeInfo == null ? null : nodeInfo.GetDisplayableTwelveNumberedCode();
            }
        }

        /// <summary>
        /// Represents the obtained version from the database to get diagnostic file and access level.
        /// </summary>
        public string DatabaseQueryVersion { get; set; }

        /// <summary>
        /// Represents the access level for diagnostics.
        /// </summary>
        public AccessLevel DiagnosticsAccessLevel { get; set; }
        /// <summary>
        /// Represents the access level for energy meter.
        /// </summary>
        public AccessLevel EnergyMeterAccessLevel { get; set; }
        /// <summary>
        /// Represents the access level for firmware update.
        /// </summary>
        public AccessLevel FirmwareUpdateAccessLevel { get; set; }
        /// <summary>
        /// Represents the access level for custom actions.
        /// </summary>
        public AccessLevel CustomAccessLevel { get; set; }
        /// <summary>
        /// Represents the Memory bank content associated with this device.
        /// </summary>
        public string MbContent { get; set; }
        /// <summary>
        /// Represents the List of the features to this device.
        /// </summary>
        public List<IFeatureSettings> Features
        {
            get
            {
                return _features.Select(feature => feature.FeatureSettings).ToList();
            }
        }
        /// <summary>
        /// Represents the content of the diagnostics file of the device.
        /// </summary>
        public string DiagnosticsFileContent { get; set; }
        /// <summary>
        /// Represents the Device state.
        /// </summary>
        public DeviceState State { get; set; }

        /// <summary>
        /// Represents the <see cref="IDeviceProperties"/> to query properties of this device.
        /// </summary>
        public IDeviceProperties DeviceProperties
        {
            get { return _deviceProperties; }
        }

        /// <summary>
        /// Gets a value indicating whether [abort initialization supported].
        /// </summary>
        /// <value><c>true</c> if [abort initialization supported]; otherwise, <c>false</c>.</value>
        public bool AbortInitializationSupported
        {
            get { return _commInit.CanAbortInitialization; }
        }

        /// <summary>
        /// Represents the method to abort load of all devices to the application layer.
        /// </summary>
        public void AbortLoadDevices()
        {
            // The flag holds until the capabilities facade is started again for a new load.
            _isInstantlyAborted = true;
            _capabilitiesFacade.AbortLoadDevices();
        }
        /// <summary>
        /// Sets the device node in case of need to change the node again during identification.
        /// </summary>
        /// <param name="node">The node.</param>
        public void SetDeviceNode(DeviceNode node)
        {
            // The communication controller and the capabilities facade are rebuilt because both
            // keep the node given to them; the old facade is not disposed here.
            _deviceNode = node;
            _commInit = new NodeInitializationController(_deviceNode, _commManager);
            _capabilitiesFacade = new CapabilitiesFacade(_deviceNode, _deviceProperties, _commManager);
        }

        /// <summary>
        /// Represents the string of the device.
        /// </summary>
        /// <returns>Returns the string representation.</returns>
        public override string ToString()
        {
            return _deviceNode.ToString();
        }

        /// <summary>
        /// Represents the method to clone the device to the application layer.
        /// </summary>
        /// <returns>Returns the reference to new object.</returns>
        public object Clone()
        {
            return new Device(this);
        }

        /// <summary>
        /// Represents the method to dispose the device.
        /// </summary>
        public void Dispose()
        {
            // The database handler may be the shared singleton instance, which is used by every
            // other device and clone, so only a supplied handler is disposed here.
            if (!_isSharedDatabaseHandler)
            {
                _databaseHandler.Dispose();
            }
            _capabilitiesFacade?.Dispose();
        }

        /// <summary>
        /// Represents the method to check whether the device has the specified feature or not
        /// </summary>
        /// <returns>Returns true if the device has the specified feature; otherwise, false.</returns>
        public bool HasFeature(string featureId, int? featureIdExtension)
        {
            return _features.Any(f => f.FeatureSettings.FeatureId == featureId && f.FeatureSettings.FeatureIdExtension == featureIdExtension);
        }
        /// <summary>
        /// Represents the method to get the feature script Id
        /// </summary>
        /// <param name="featureId">Represents feature Id</param>
        /// <param name="featureIdExtension">Represents feature Id extension</param>
        public string GetFeatureScriptId(string featureId, int? featureIdExtension)
        {
            // A missing feature gives an IOException with the feature id, not a null script.
            if (!HasFeature(featureId, featureIdExtension))
            {
                throw new System.IO.IOException(string.Format(Errors.FeatureNotFoundExceptionMessage, featureId));
            }
            return _features.First(f => f.FeatureSettings.FeatureId == featureId
                && f.FeatureSettings.FeatureIdExtension == featureIdExtension).FeatureScript;
        }

        /// <summary>
        /// Represents the method to get the device diagnostics.
        /// </summary>
        /// <returns>Returns the device diagnostics.</returns>
        [Obsolete("Only used for legacy diagnostics")]
        public IList<DiagnosticsLegacyValue> GetDiagnosticsStructure()
        {
            // Without a diagnostics file the structure is empty, so the XML parser is never called
            // with empty content.
            if (string.IsNullOrEmpty(DiagnosticsFileContent))
            {
                return new List<DiagnosticsLegacyValue>();
            }
            return _diagnosticsLegacyReader.GetDiagnosticsStructureFromXml(DiagnosticsFileContent);
        }
        /// <summary>
        /// Represents the method to load the diagnostics device values.
        /// </summary>
        /// <param name="structure">It is the device diagnostics.</param>
        [Obsolete("Only used for legacy diagnostics")]
        public void LoadDiagnosticsValues(IList<DiagnosticsLegacyValue> structure)
        {
            _diagnosticsLegacyReader.ReadDiagnosticsValuesFromDriver(structure, _deviceNode);
        }

        /// <summary>
        /// Returns device parameters per feature
        /// </summary>
        /// <param name="featureName">The feature to return the parameters for</param>
        public Dictionary<string, string> GetFeatureParameters(string featureName)
        {
            // Null means the feature parameters were never loaded; an unknown feature name also
            // gives null.
            if (_featureParameters == null)
            {
                return null;
            }
            return _featureParameters.ContainsKey(featureName)
                ? _featureParameters[featureName]
                : null;
        }

        /// <summary>
        /// Returns whether or not feature parameters are available
        /// </summary>
        /// <param name="featureName">The feature to check</param>
        public bool HasFeatureParameters(string featureName)
        {
            return _featureParameters != null && _featureParameters.ContainsKey(featureName);
        }

        /// <summary>
        /// Sets the levels and levels by name in Access Control. Call in case the levels are not used via acl module.
        /// </summary>
        public void SetAccessLevelsInAccessControl()
        {
            // The access control levels are shared, so this replaces the levels for every user of
            // access control with this device's copies.
            AccessControl.Levels = _levels;
            AccessControl.LevelsByName = _levelsByName;
        }

        /// <summary>
        /// Sets the default access level for access control before execution of interface functions.
        /// Event <see cref="AccessLevelSet"/> can be used to notify the application layer that the level "None" has been set.
        /// </summary>
        public void SetDefaultAccessLevel()
        {
            AccessControl.AccessLevelSet += OnAccessLevelSet;
            AccessControl.SetDefaultAccessLevel(_deviceNode);
        }

        /// <summary>
        /// Sets the access level by id for access control before execution of interface functions
        /// </summary>
        /// <param name="id">the access level id for the device.</param>
        public void SetAccessLevel(int id)
        {
            AccessControl.AccessLevelSet += OnAccessLevelSet;
            AccessControl.SetAccessLevel(id, _deviceNode);
        }

        /// <summary>
        /// Sets the access level by name for access control before execution of interface functions
        /// </summary>
        /// <param name="name">the access level name for the device.</param>
        public void SetAccessLevel(string name)
        {
            AccessControl.AccessLevelSet += OnAccessLevelSet;
            AccessControl.SetAccessLevel(name, _deviceNode);
        }

        /// <summary>
        /// Represents the method to load the device values.
        /// </summary>
        /// <param name="isAborted">Indicates whether the identification is aborted.</param>
        public void LoadDeviceValues(bool isAborted = false)
        {
            _initStatus = DeviceInitStatus.Initialized;
            // The init status is set to Initialized before the database lookup, so it reads
            // Initialized on every path, including the aborted one.
            if (!LoadDeviceProperties())
            {
                // When identification was aborted, the driver is not queried, and the node stays
                // uninitialized while the initialized event is still raised.
                if (isAborted)
                {
                    ReportDeviceInitialized();
                    return;
                }
                // Without database data the shared levels are cleared and copied empty; the
                // capabilities facade fills access control later, and its handler takes the levels
                // over again.
                AccessControl.ClearAccessLevels();
                _levels = new Dictionary<int, AccessLevel>(AccessControl.Levels);
                _levelsByName = new Dictionary<string, AccessLevel>(AccessControl.LevelsByName);
                InitializeCapabilitiesFacade();
                return;
            }
            // The feature parameters are read again here, apart from the ones stored in
            // LoadDeviceProperties, and are parsed into the device properties together with the
            // device parameters.
            var featureParameters = GetFeatureParametersFromDatabase();
            var deviceParameters = GetDeviceParametersFromDatabase();
            var twelveNcBytes = GetDeviceInformationFromDatabase();
            if (featureParameters != null)
            {
                DevicePropertyLoader.UpdateProperties(featureParameters, _deviceProperties);
            }
            if (deviceParameters != null)
            {
                DevicePropertyLoader.AddFeatures(deviceParameters, _deviceProperties);
                // The memory bank type is set from the major version only for a real device; a
                // virtual device keeps its node's memory bank settings.
                if (!IsVirtualDevice)
                {
                    SetMemoryBankLoader();
                }
            }
            // An empty array from the database lookup leaves the twelve numbered code of the node
            // unchanged.
            if (twelveNcBytes != null && twelveNcBytes.Length > 0 && _deviceNode.NodeInfo is NodeInfo nodeInfo)
            {
                nodeInfo.TwelveNumberedCode = twelveNcBytes;
            }
            _deviceNode.IsInitialized = true;
            ReportDeviceInitialized();
        }

        /// <summary>
        /// Represents the method to get the features of this device from the database.
        /// </summary>
        /// <returns>Returns the features with their scripts.</returns>
        public List<FeatureResult> GetFeaturesFromDatabase()
        {
            var deviceIdAndDatacontainer = GetDeviceIdAndDatacontainerFromDatabase();
            DataTable deviceFeaturesAndScripts = null;
            if (deviceIdAndDatacontainer != null &&
                deviceIdAndDatacontainer.Rows.Count > 0)
            {
                // Unlike LoadDeviceProperties, this reads the id by the column name DeviceId and only
                // sets DeviceId; access levels are left alone.
                DeviceId = (int)deviceIdAndDatacontainer.Rows[0]["DeviceId"];
                deviceFeaturesAndScripts = GetFeaturesFromDatabaseByApplicationProfile();
            }
            var features = new List<FeatureResult>();
            // A null table gives an empty list, so a device missing from the database yields no
            // features instead of an error.
            foreach (var row in ParseFeaturesFromDatatable(deviceFeaturesAndScripts))
            {
                features.Add(new FeatureResult(row.FeatureSettings, row.FeatureScript));
            }
            return features;
        }

        /// <summary>
        /// Get indication if aborting initialization need user action and needed header and text
        /// The header and text is retrieved from database
        /// </summary>
        /// <param name="header">Returned header</param>
        /// <param name="text">Returned text</param>
        /// <returns>True if aborting initialization need user action, otherwise false</returns>
        public bool InitializationRequiresUserAction(out string header, out string text)
        {
            return _commInit.TryGetUserActionPrompt(out header, out text);
        }

        /// <summary>
        /// Query if initialization is required.
        /// </summary>
        /// <returns><c>true</c> if initialization is required, otherwise <c>false</c>.</returns>
        public bool InitializationRequired()
        {
            return _commInit.IsInitializationRequired();
        }

        /// <summary>
        /// Initialize this device with the selected parameters.
        /// </summary>
        /// <param name="status">Write or read chosen</param>
        /// <param name="featuresToWrite">Features to write if any</param>
        /// <param name="writableMemoryBanks">Memory banks to write if any</param>
        public void InitializeCommunication(ReadWriteStatus status,
            List<ushort> featuresToWrite = null,
            List<ushort> writableMemoryBanks = null)
        {
            _commInit.CommInitializeDone += FireCommInitializationDone;
            // Whether an access level must be sent comes from the database access level table and
            // is false until LoadDeviceProperties has found levels.
            _commInit.StartInitialization(_deviceProperties.AccessLevelRequired, status, featuresToWrite, writableMemoryBanks);
        }

        /// <summary>
        /// Represents the method to finalize communication between the device given by deviceID
        /// and the application layer.
        /// </summary>
        public void FinalizeCommunication()
        {
            _commInit.CommFinalizeDone += FireCommFinalizationDone;
            _commInit.EnsureAccessLevel(_deviceProperties.AccessLevelRequired);
        }

        /// <summary>
        /// Finalizes the memory bank write of the device.
        /// </summary>
        public void FinalizeMemorybankWrite()
        {
            // A device without a store setting falls back to No, the same default that
            // FinalizeMemorybankWriteRequired uses.
            _storeToEepromStrategy = HandlerFactory.CreateHandler(_deviceNode, DeviceProperties.StoreSubmbToNvram ?? StoreSubmbToNvram.No);

            _storeToEepromStrategy.EepromStored += OnFinalizeMemorybankWriteCompleted;
            _storeToEepromStrategy.Commence(_deviceNode);
        }

        /// <summary>
        /// Indicates that memory bank write can be finalized using <see cref="FinalizeMemorybankWrite"/>
        /// </summary>
        public bool FinalizeMemorybankWriteRequired()
        {
            // A property that was never set counts as No, so no finalization is required.
            var storeSubmbAction = _deviceProperties.StoreSubmbToNvram ?? StoreSubmbToNvram.No;
            return storeSubmbAction != StoreSubmbToNvram.No;
        }


        /// <summary>
        /// Aborts the device initialization. Will abort after current call upon active handshake
        /// </summary>
        public void AbortInitialization()
        {
            _commInit.AbortInitialization();
        }

        /// <summary>
        /// Sets the device properties in device layer.
        /// </summary>
        /// <param name="properties">Object to select device properties.</param>
        /// <param name="deviceType">device type obtained from device node.</param>
        /// <param name="displayName">Display name obtained from device node.</param>
        private void SetDeviceProperties(DeviceProperties properties, List<DeviceType> deviceType, string displayName)
        {
            if (deviceType.Contains(DeviceType.Control))
            {
                properties.IsControlDevice = true;
            }
            if (deviceType.Contains(DeviceType.Led))
            {
                properties.IsLedDevice = true;
            }
            if (deviceType.Contains(DeviceType.HidAttLedDriver))
            {
                properties.IsHidDevice = true;
            }
            // Only a display name containing this text marks the device as a legacy outdoor
            // device, and the check is case sensitive.
            if (displayName.Contains("Princeton"))
            {
                properties.IsLegacyOutdoor = true;
            }
        }

        /// <summary>
        /// Handler for the event of <see cref="StoreHandlerBase.EepromStored"/>
        /// </summary>
        private void OnFinalizeMemorybankWriteCompleted(object sender, EventArgs e)
        {
            // The handler unsubscribes itself; each FinalizeMemorybankWrite call creates a new
            // strategy, so the event is raised once per call.
            _storeToEepromStrategy.EepromStored -= OnFinalizeMemorybankWriteCompleted;
            RaiseFinalizeMemorybankWriteDone();
        }

        /// <summary>
        /// Represents the method to load the device properties
        /// </summary>
        /// <returns>returns true if the device properties are loaded.</returns>
        private bool LoadDeviceProperties()
        {
            var deviceProperties = GetDeviceIdAndDatacontainerFromDatabase();
            if (deviceProperties != null && deviceProperties.Rows.Count > 0)
            {
                // Only the first matching row is used; further rows for the same name, version and
                // protocol are ignored.
                var row = deviceProperties.Rows[0];
                MbContent = (string)row[DatabaseConstants.OrdinalDevMainFile];
                DeviceId = (int)row[DatabaseConstants.OrdinalDevId];
                // A null family type is kept as null when the column holds DBNull, so the unboxing
                // cast runs only on a real value.
                _deviceNode.FamilyType = row[DatabaseConstants.OrdinalProductFamily] != DBNull.Value
                    ? (int?)row[DatabaseConstants.OrdinalProductFamily] : null;
                // Runs before the access level table is read, so the firmware update level and the
                // traceability and readout flags are set even when the device has no access
                // levels.
                DeviceGetAccessLevelsFromDatabase();
                var accessLevels = GetDeviceAccessLevelsFromDatabase();
                // Clears the shared access control levels so that levels of a previously loaded
                // device do not mix with the ones added below.
                AccessControl.ClearAccessLevels();
                foreach (DataRow accessLevelRow in accessLevels.Rows)
                {
                    // The column is unboxed as int and then narrowed to a byte; Convert.ToByte
                    // throws an OverflowException for values outside 0 to 255.
                    var level = Convert.ToByte((int)accessLevelRow[DatabaseConstants.OrdinalAccessLevelId]);
                    var accessLevel = new AccessLevel(level, (string)accessLevelRow[DatabaseConstants.OrdinalAccessLevelName],
                        new SimpleAccessLevelPassword((string)accessLevelRow[DatabaseConstants.OrdinalAccessLevelPassword]), false);
                    AccessControl.AddLevel(accessLevel);
                }
                // An empty access level table means no access level is required for communication
                // initialization and finalization.
                _deviceProperties.AccessLevelRequired = accessLevels.Rows.Count > 0;
                // The levels are copied so that a later ClearAccessLevels on the shared access
                // control does not empty this device's lookup tables.
                _levels = new Dictionary<int, AccessLevel>(AccessControl.Levels);
                _levelsByName = new Dictionary<string, AccessLevel>(AccessControl.LevelsByName);
                var deviceFeaturesAndScripts = GetFeaturesFromDatabaseByApplicationProfile();
                _features = ParseFeaturesFromDatatable(deviceFeaturesAndScripts);
                // Reuses the table read above so the features and their access levels come from
                // the same query.
                SetAccessLevelsForDeviceFromIndividualFeature(deviceFeaturesAndScripts);

                DiagnosticsFileContent = GetDiagnosticsFromDatabase();
                _featureParameters = GetFeatureParametersFromDatabase();
                _deviceNode.SupportStatus = SupportStatus.Supported;
                return true;
            }
            State = DeviceState.Connected;
            MbContent = null;
            // A device not found in the database is marked with this status and later loaded by
            // querying the driver through the capabilities facade.
            _deviceNode.SupportStatus = SupportStatus.August2016;
            return false;
        }

        /// <summary>
        /// Represents the method to retrieve device properties from database for individual features belonging to a device.
        /// </summary>
        /// <param name="deviceFeaturesAndScripts">Represents datatable consisting features corresponding to a device.
        /// If the property is not set we will retrieve this datatable.</param> 
        /// <returns>returns the reference to current object.</returns>
        private List<FeatureResult> ParseFeaturesFromDatatable(DataTable deviceFeaturesAndScripts)
        {
            int? featureIdExtension;
            List<FeatureResult> featureResults = new List<FeatureResult>();
            if (deviceFeaturesAndScripts != null)
            {
                foreach (DataRow feature in deviceFeaturesAndScripts.Rows)
                {
                    // A DBNull extension is kept as null, so HasFeature matches it only when it is
                    // asked with a null extension.
                    if (feature[DatabaseConstants.OrdinalFeatureIdExtension] == DBNull.Value)
                    {
                        featureIdExtension = null;
                    }
                    else
                    {
                        featureIdExtension = (int)feature[DatabaseConstants.OrdinalFeatureIdExtension];
                    }
                    featureResults.Add(new FeatureResult(new FeatureSettings((string)feature[DatabaseConstants.OrdinalFeatureId],
                        (int)feature[DatabaseConstants.OrdinalFeatureVersion], featureIdExtension),
                        (string)feature[DatabaseConstants.OrdinalDevfeatScript]));
                }
            }
            return featureResults;
        }

        /// <summary>
        /// Represents the method to get the access level for individual feature belonging to a device.
        /// </summary>
        /// <param name="deviceFeaturesAndScripts">Represents datatable consisting features corresponding to a device.
        /// If the property is not set we will retrieve this datatable.</param>
        private void SetAccessLevelsForDeviceFromIndividualFeature(DataTable deviceFeaturesAndScripts = null)
        {
            DataTable deviceFeaturesAndScriptsTable = deviceFeaturesAndScripts ?? GetFeaturesFromDatabaseByApplicationProfile();
            foreach (DataRow featureAccessContainer in deviceFeaturesAndScriptsTable.Rows)
            {
                // Rows without a feature access right are skipped; ToString turns DBNull into an
                // empty string.
                if (!string.IsNullOrEmpty(featureAccessContainer[DatabaseConstants.OrdinalDevfeatDaliaccessrights].ToString()))
                {
                    // Only access rights that match a level already added to access control are
                    // stored, so this must run after the levels are loaded.
                    if (AccessControl.Levels.ContainsKey((int)featureAccessContainer[DatabaseConstants.OrdinalDevfeatDaliaccessrights]))
                    {
                        // The key is built from the feature id and version; a key that comes
                        // again, including on a second call for the same device, replaces the
                        // earlier value.
                        _featureAccessLevels[string.Format(Errors.FeatureAccessLevelNotFoundFormat,
                            featureAccessContainer[DatabaseConstants.OrdinalFeatureId],
                            featureAccessContainer[DatabaseConstants.OrdinalFeatureVersion])] =
                            (int)featureAccessContainer[DatabaseConstants.OrdinalDevfeatDaliaccessrights];
                    }
                }
            }
        }

        /// <summary>
        /// Handles the access level set event of the access control.
        /// </summary>
        /// <param name="sender">Represents the access control.</param>
        /// <param name="e">Carries the status of the access level set event.</param>
        private void OnAccessLevelSet(object sender, EventArgs e)
        {
            // Each SetAccessLevel call subscribes once; the handler unsubscribes itself, so each
            // call gives one AccessLevelSet event.
            AccessControl.AccessLevelSet -= OnAccessLevelSet;
            OnAccessLevelSet(new EventArgs());
        }

        /// <summary>
        /// Language independent AccessLevelSet event
        /// </summary>
        /// <param name="e">Carries the status of the AccessLevelSet event.</param>
        private void OnAccessLevelSet(EventArgs e)
        {
            var handler = AccessLevelSet;
            if (handler == null) return;
            handler(this, e);
        }


        /// <summary>
        /// Sets the memory bank type of the device node from the major version of the device.
        /// </summary>
        private void SetMemoryBankLoader()
        {
            if (_deviceProperties.DaliMajorVersion != null)
            {
                _deviceNode.IsMemorybankTypeKnown = true;
                // A major version above 1 selects the single package layout; version 1 or lower
                // selects the double package layout, e.g. 2 gives SinglePackage and 1 gives
                // DoublePackage.
                _deviceNode.MemorybankType = _deviceProperties.DaliMajorVersion.Value > 1
                    ? MemorybankType.SinglePackage
                    : MemorybankType.DoublePackage;
            }
        }

        /// <summary>
        /// Represents the method to return the device parameters.
        /// </summary>
        /// <returns>Returns the device parameters.</returns>
        private Dictionary<string, string> GetDeviceParametersFromDatabase()
        {
            try
            {
                return _databaseHandler.GetDeviceParameters(DeviceId);
            }
            catch (SQLiteException e)
            {
                // Only the inner exception is kept, so the SQLite error itself is not part of the
                // DatabaseException.
                throw new DatabaseException("Database error occurs at getting device parameters for the device.", e.InnerException);
            }
        }

        /// <summary>
        /// Represents the method to retrieve feature parameters from Database.
        /// </summary>
        /// <returns>Returns the feature parameters.</returns>
        private Dictionary<string, Dictionary<string, string>> GetFeatureParametersFromDatabase()
        {
            try
            {
                return _databaseHandler.GetFeatureParameters(DeviceId);
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException("Database error occurs at getting device parameters for the features belonging to device.", e.InnerException);
            }
        }

        /// <summary>
        /// Represents the method to retrieve twelve nc from Database.
        /// </summary>
        /// <returns>Returns the twelve nc.</returns>
        private byte[] GetDeviceInformationFromDatabase()
        {
            try
            {
                var databaseDeviceInfo = _databaseHandler.GetDeviceInformationByDeviceId(DeviceId, true);
                // An empty code or the placeholder wrong value both give an empty array, which
                // callers treat as no code.
                if (string.IsNullOrWhiteSpace(databaseDeviceInfo.TwelveNc) ||
                    databaseDeviceInfo.TwelveNc.Equals(Errors.WrongTwelveNcValue))
                {
                    return new byte[0];
                }
                return Utility.Conversion.ParseHexStringToByteArray(databaseDeviceInfo.TwelveNc);
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException("Database error occurs when at getting device information.", e.InnerException);
            }
        }




        /// <summary>
        /// Starts the initialization of the device by the capabilities facade.
        /// </summary>
        private void InitializeCapabilitiesFacade()
        {
            _isInstantlyAborted = false;
            _capabilitiesFacade.InitializationDone += OnCapabilitiesFacadeInitializationDone;
            _capabilitiesFacade.Initialize(ReadWriteStatus.Read, CapabilitiesMode.Initialize);
        }


        /// <summary>
        /// Handles the CapabilityModules initialization done event.
        /// </summary>
        /// <param name="sender">Represents CapabilityFacade.</param>
        /// <param name="eventArgs">Carries the status of the initialization done.</param>
        private void OnCapabilitiesFacadeInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            // Unsubscribes first so that a later Initialize call on the same facade does not run
            // this handler twice.
            _capabilitiesFacade.InitializationDone -= OnCapabilitiesFacadeInitializationDone;

            _featureParameters = GetFeatureParametersFromDatabase();
            DiagnosticsFileContent = GetDiagnosticsFromDatabase();
            // The levels are taken by reference here, unlike the copies made on the database path,
            // so they follow later changes to access control.
            _features = _capabilitiesFacade.Features;
            _levelsByName = AccessControl.LevelsByName;
            _levels = AccessControl.Levels;
            _deviceNode.SupportStatus = SupportStatus.August2016;

            // After AbortLoadDevices the node is not marked initialized, but the initialized event
            // is still raised so waiting callers are released.
            if (!_isInstantlyAborted)
            {
                _deviceNode.IsInitialized = true;
            }

            ReportDeviceInitialized();
        }

        /// <summary>
        /// Language independent DiagnosticsReadDone event
        /// </summary>
        /// <param name="e">event arguments</param>
        private void ReportDataChanged(DataChangedEventArgs e)
        {
            var handler = DiagnosticsReadDone;
            if (handler == null) return;
            handler(this, e);
        }

        #region Private Event Handlers

        private void FireCommInitializationDone(object sender, StatusEventArgs e)
        {
            // Removes the one shot subscription made in InitializeCommunication so repeated calls
            // do not stack handlers and fire the event more than once.
            _commInit.CommInitializeDone -= FireCommInitializationDone;
            FireCommInitializationDone(e);
        }

        private void FireCommFinalizationDone(object sender, StatusEventArgs e)
        {
            // Removes the one shot subscription made in FinalizeCommunication for the same reason.
            _commInit.CommFinalizeDone -= FireCommFinalizationDone;
            FireCommFinalizationDone(e);
        }

        /// <summary>
        /// Language independent CommInitializationDone event
        /// </summary>
        /// <param name="eventArgs">Event arguments</param>
        private void FireCommInitializationDone(StatusEventArgs eventArgs)
        {
            var handler = CommInitializationDone;
            if (handler == null) return;
            handler(this, eventArgs);
        }

        /// <summary>
        /// Language independent CommFinalizationDone event
        /// </summary>
        /// <param name="eventArgs">Event arguments</param>
        private void FireCommFinalizationDone(StatusEventArgs eventArgs)
        {
            var handler = CommFinalizationDone;
            if (handler == null) return;
            handler(this, eventArgs);
        }

        /// <summary>
        /// Language independent DeviceInitializedEvent event
        /// </summary>
        private void ReportDeviceInitialized()
        {
            var handler = DeviceInitializedEvent;
            if (handler == null) return;
            handler(this, new EventArgs());
        }

        /// <summary>
        /// Language independent FinalizeMemorybankWriteDone event
        /// </summary>
        private void RaiseFinalizeMemorybankWriteDone()
        {
            var handler = FinalizeMemorybankWriteDone;
            if (handler == null) return;
            handler(this, new EventArgs());
        }

        #endregion

        private DataTable GetDeviceIdAndDatacontainerFromDatabase()
        {
            try
            {
                return _databaseHandler.GetDeviceIdAndDataContainerFile(DisplayName, Version, GetDeviceTypeFromConnectivityProtocol());
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException("Database error occurs while getting deviceId, datacontainer file.", e.InnerException);
            }
        }

        private void DeviceGetAccessLevelsFromDatabase()
        {
            // The flags default to false and the firmware rights to zero when the database gives
            // no values.
            bool supportsZentevikTraceability = false, supportsOemReadoutProtection = false, isFirmwareUpdateUsingUuFileEnabled = false;
            int firmwareUpdateAccessRights = 0;
            string firmwareUpdatePassword = string.Empty;
            bool hasFirmwareUpdateAccessLevel = false;
            try
            {
                _databaseHandler.GetDeviceProperties(DeviceId, out supportsZentevikTraceability, out supportsOemReadoutProtection,
                    out isFirmwareUpdateUsingUuFileEnabled);

                if (isFirmwareUpdateUsingUuFileEnabled)
                {
                    hasFirmwareUpdateAccessLevel = _databaseHandler.GetFirmwareUpdateAccessLevel(DeviceId,
                        out firmwareUpdateAccessRights, out firmwareUpdatePassword);
                }
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException("Database error occurs at getting device properties and firmware access rights for the device.", e.InnerException);
            }

            _deviceProperties.SupportsZentevikTraceability = supportsZentevikTraceability;
            _deviceProperties.SupportsOemReadoutProtection = supportsOemReadoutProtection;
            _deviceProperties.FirmwareUpdateUsingUuFileEnabled = isFirmwareUpdateUsingUuFileEnabled;

            // The firmware update level is set only when the feature is enabled and the database
            // has a level for it; otherwise the earlier value stays.
            if (isFirmwareUpdateUsingUuFileEnabled && hasFirmwareUpdateAccessLevel)
            {
                FirmwareUpdateAccessLevel = new AccessLevel(Convert.ToByte(firmwareUpdateAccessRights),
                    new SimpleAccessLevelPassword(firmwareUpdatePassword));
            }
        }

        private string GetDeviceTypeFromConnectivityProtocol()
        {
            // The protocol type is read from the network node; protocols not listed map to
            // an empty device type string for the database queries.
            var protocolType = _deviceNode.Type;
            switch (protocolType)
            {
                case ProtocolType.HidAtt:
                    return DatabaseConstants.HidAtt;
                case ProtocolType.HidHue:
                    return DatabaseConstants.HidHue;
                case ProtocolType.HidPal:
                    return DatabaseConstants.HidPal;
                case ProtocolType.HidEvritra:
                    return DatabaseConstants.HidEvritra;
                default:
                    return string.Empty;

            }
        }

        private System.Data.DataTable GetFeaturesFromDatabaseByApplicationProfile()
        {
            try
            {
                // Only engineering mode has its own query; every other profile uses the expert
                // feature set.
                switch (_applicationType)
                {
                    case ApplicationProfile.EngineeringMode:
                        return _databaseHandler.GetFeaturesForDeviceEngineering(DeviceId, GetDeviceTypeFromConnectivityProtocol());
                }

                return _databaseHandler.GetFeaturesForDeviceExpert(DeviceId, GetDeviceTypeFromConnectivityProtocol());

            }
            catch (SQLiteException e)
            {
                throw new DatabaseException("Database error occurs at getting features belonging to the device.", e.InnerException);
            }
        }

        private string GetDiagnosticsFromDatabase()
        {
            try
            {
                return _databaseHandler.GetDiagnosticsFileForDevice(DeviceId);
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException("Database error occurs at getting diagnostics file for the device.", e.InnerException);
            }
        }

        private DataTable GetDeviceAccessLevelsFromDatabase()
        {
            try
            {
                return _databaseHandler.GetAccessLevelsForDevice(DeviceId);
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException("Database error occurs at getting access levels for the device.", e.InnerException);
            }
        }

        private void SetDiagnosticsFileContent(object sender, DataChangedEventArgs e)
        {
            ReportDataChanged(e);
        }
    }
}
