using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility;
using Utility.EventArgs;

namespace CommLayerInterface
{
#region Event arguments

#region FeatureResult

    /// <summary>
    /// Result of a feature request.
    /// </summary>
    public class FeatureResult : IEquatable<FeatureResult>
    {
        #region FeatureResult

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureResult"/> class.
        /// </summary>
        /// <param name="featureSettings">The feature settings.</param>
        /// <param name="featureScript">The feature script.</param>
        public FeatureResult(IFeatureSettings featureSettings, string featureScript)
        {
            // Both arguments are stored as given, with no check for null.
            FeatureSettings = featureSettings;
            FeatureScript = featureScript;
        }
        #endregion FeatureResult        

        #region Object overrides

        public bool Equals(FeatureResult other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Settings are compared with their own Equals. Scripts are compared ignoring case
            // under the invariant culture, so "ABC" and "abc" count as equal.
            return FeatureSettings.Equals(other.FeatureSettings) && 
                   FeatureScript.Equals(other.FeatureScript, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            // A constant hash gives every instance the same hash. This keeps instances equal under
            // the case-insensitive script comparison hashing alike, at the cost of sharing one
            // bucket in hashed collections.
            return 1;
        }
        #endregion Object overrides
        

        #region FeatureResultProperties

        /// <summary>
        /// The feature settings interface of the feature result.
        /// </summary>
        public IFeatureSettings FeatureSettings { get; private set; }

        /// <summary>
        /// Feature result values.
        /// </summary>
        public string FeatureScript { get; private set; }
        #endregion FeatureResultProperties
    }
    #endregion FeatureResult

    #region ConnectionStatus

    /// <summary>
    /// Contains information about connection status
    /// </summary>
    public class ConnectionStatus
    {
        #region ConnectionStatus

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStatus"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="connectedInterface">The connected interface.</param>
        /// <param name="connectedPort">The connected port.</param>
        public ConnectionStatus( InterfaceConnectionStatus status, string connectedInterface, string connectedPort )
        {
            // All three values are set only here, because the properties are get-only.
            InterfaceConnectionStatus = status;
            ConnectedInterface = connectedInterface;
            ConnectedPort = connectedPort;
        }
        #endregion ConnectionStatus
       

        #region ConnectionStatusProperties

        /// <summary>
        /// Gets the interface connection status.
        /// </summary>
        /// <value>The interface connection status.</value>
        public InterfaceConnectionStatus InterfaceConnectionStatus
        {
            get;
        }

        /// <summary>
        /// Gets the connected interface.
        /// </summary>
        /// <value>The connected interface.</value>
        public string ConnectedInterface
        {
            get;
        }

        /// <summary>
        /// Gets the connected port.
        /// </summary>
        /// <value>The connected port.</value>
        public string ConnectedPort
        {
            get;
        }
        #endregion ConnectionStatusProperties
    }
    #endregion ConnectionStatus

    #region ConnectionEventArgs

    /// <summary>
    /// Event arguments for connection event.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        #region ConnectionEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="connectionStatus">The connection status.</param>
        public ConnectionEventArgs( InterfaceConnectionStatus connectionStatus )
        {
            // The status can only be set through this constructor.
            ConnectionStatus = connectionStatus;
        }
        #endregion ConnectionEventArgs
        

        #region ConnectionEventArgsProperties

        /// <summary>
        /// Gets the connection status.
        /// </summary>
        /// <value>The connection status.</value>
        public InterfaceConnectionStatus ConnectionStatus
        {
            get;
        }
        #endregion ConnectionEventArgsProperties
    }
    #endregion ConnectionEventArgs

    #region LogEventArgs

    /// <summary>
    /// Event arguments for log event.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        #region LogEventArgsProperties

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        public DateTime TimeStamp { get; set; }
        #endregion LogEventArgsProperties
    }

    #endregion LogEventArgs

    #region VirtualDeviceProperties

    /// <summary>
    /// Contains information about what the virtual device can do
    /// </summary>
    public class VirtualDeviceProperties
    {
        #region VirtualDeviceProperties

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualDeviceProperties"/> class.
        /// </summary>
        /// <param name="readDc">Indicates if the device can read data containers.</param>
        /// <param name="writeDc">Indicates if the device can write data containers.</param>
        /// <param name="readDiag">if set to <c>true</c> indicates if the device is able to read diagnostics.</param>
        /// <param name="readFeatures">if set to <c>true</c> indicates if the device is able to read features information.</param>
        /// <param name="readEne">if set to <c>true</c> indicates if the device is able to read energy information .</param>
        /// <param name="readInst">The read installer.</param>
        public VirtualDeviceProperties( bool readDc, bool writeDc, bool readDiag, bool readFeatures, bool readEne, bool readInst )
        {
            // The constructor takes readEne before readInst, but each is assigned by name. Callers
            // must therefore pass the energy flag fifth and the installer flag sixth.
            CanReadDataContainers = readDc;
            CanWriteDataContainers = writeDc;
            CanReadDiagnostics = readDiag;
            CanReadFeatures = readFeatures;
            CanReadInstaller = readInst;
            CanReadEnergyMeter = readEne;
        }
        #endregion VirtualDeviceProperties


        #region VirtualDevicesPropertiesProperties
        /// <summary>
        /// State whether the device can read data containers.
        /// </summary>
        public bool CanReadDataContainers { get; }

        /// <summary>
        /// State whether the device can write data containers.
        /// </summary>
        public bool CanWriteDataContainers { get; }

        /// <summary>
        /// if true the device is able to read diagnostics
        /// </summary>
        public bool CanReadDiagnostics { get; }

        /// <summary>
        /// if set to <c>true</c> the device is able to read energy information.
        /// </summary>
        public bool CanReadEnergyMeter { get; }

        /// <summary>
        /// if set to <c>true</c> the device is able to read features information.
        /// </summary>
        public bool CanReadFeatures { get; }

        /// <summary>
        /// if set to <c>true</c> the device is able to read installer info bytes.
        /// </summary>
        public bool CanReadInstaller { get; }

        #endregion VirtualDevicesPropertiesProperties
    }
    #endregion VirtualDeviceProperties

    #region CommissioningResultEventArgs
    /// <summary>
    /// Used to return commissioning result with the result status
    /// </summary>
    public class CommissioningResultEventArgs : EventArgs
    {
        #region CommissioningResultEventArgs
        /// <summary>
        /// Initializes a new instance of the <see cref="CommissioningResultEventArgs"/> class.
        /// </summary>
        /// <param name="commissionedDevices">List of short addresses that were commissioned.If any device fails to commission
        /// remaining devices will not be commissioned</param>
        /// <param name="resultStatus">Contains information about how the commissioning went</param>
        public CommissioningResultEventArgs( List<byte> commissionedDevices, CommissioningStatus resultStatus )
        {
            // The list is stored by reference, not copied. Per the parameter note, commissioning
            // stops at the first device that fails, so the list holds only the devices done before
            // that.
            CommissionedDevices = commissionedDevices;
            ResultStatus = resultStatus;
        }
        #endregion CommissioningResultEventArgs


        #region CommissioningResultEventArgsProperties
        /// <summary>
        /// List of short address that were commissioned.
        /// </summary>
        public List<byte> CommissionedDevices { get; }

        /// <summary>
        /// Information about the result. e.g I2c error
        /// </summary>
        public CommissioningStatus ResultStatus { get; }
        #endregion CommissioningResultEventArgsProperties
    }
    #endregion CommissioningResultEventArgs

    #region BooleanResultEventArgs

    public class BooleanResultEventArgs : EventArgs
    {
        #region BooleanResultEventArgs

        /// <summary>
        /// Base for scan results that carry a single success flag, fixed at construction.
        /// </summary>
        public BooleanResultEventArgs(bool success)
        {
            Success = success;
        }

        #endregion BooleanResultEventArgs


        #region BooleanResultEventArgsProperties

        public bool Success { get; }
        #endregion
    }
    #endregion BooleanResultEventArgs

    #region ScanByShortAddressEventArgs

    public class ScanByShortAddressEventArgs : BooleanResultEventArgs
    {
        #region ScanByShortAddressEventArgs

        /// <summary>
        /// DiscoveredDevices is stored as given; DiscoveredDevices.None gives an empty result.
        /// </summary>
        public ScanByShortAddressEventArgs(DiscoveredDevices discoveredDevices, bool success)
            : base(success)
        {
            DiscoveredDevices = discoveredDevices;
        }
        #endregion ScanByShortAddressEventArgs


        #region ScanByShortAddressEventArgsProperties
        public DiscoveredDevices DiscoveredDevices { get; }
        #endregion
    }
    #endregion ScanByShortAddressEventArgs

    #region ScanByRandomAddressEventArgs

    public class ScanByRandomAddressEventArgs : BooleanResultEventArgs
    {
        #region ScanByRandomAddressEventArgs

        /// <summary>
        /// NumberOfDevices is stored as given together with the success flag.
        /// </summary>
        public ScanByRandomAddressEventArgs(NumberOfDevices numberOfDevices, bool success)
            : base(success)
        {
            NumberOfDevices = numberOfDevices;
        }
        #endregion ScanByRandomAddressEventArgs


        #region ScanByRandomAddressEventArgsProperties
        public NumberOfDevices NumberOfDevices { get; }
        #endregion
    }
    #endregion ScanByRandomAddressEventArgs

    #region ScanByRandomAddressAndCommissionEventArgs

    public class ScanByRandomAddressAndCommissionEventArgs : BooleanResultEventArgs
    {
        #region ScanByRandomAddressAndCommissionEventArgs

        /// <summary>
        /// Each key is a short address, and its value tells whether commissioning that address
        /// succeeded.
        /// </summary>
        public ScanByRandomAddressAndCommissionEventArgs(Dictionary<byte, bool> shortAddresses, bool success)
            : base(success)
        {
            ShortAddresses = shortAddresses;
        }
        #endregion ScanByRandomAddressAndCommissionEventArgs
        

        #region ScanByRandomAddressAndCommissionEventArgsProperties

        /// <summary>
        /// Key is short address, bool is if commissioning was successful
        /// </summary>
        public Dictionary<byte, bool> ShortAddresses { get; }
        #endregion ScanByRandomAddressAndCommissionEventArgsProperties
    }
    #endregion ScanByRandomAddressAndCommissionEventArgs

    #region ScanSingleDeviceAndCommissionEventArgs

    public class ScanSingleDeviceAndCommissionEventArgs : BooleanResultEventArgs
    {
        #region ScanSingleDeviceAndCommissionEventArgs

        /// <summary>
        /// The address is nullable, so a result can carry no short address at all.
        /// </summary>
        public ScanSingleDeviceAndCommissionEventArgs(byte? shortAddress, bool success)
            : base(success)
        {
            ShortAddress = shortAddress;
        }
        #endregion ScanSingleDeviceAndCommissionEventArgs


        #region ScanSingleDeviceAndCommissionEventArgsProperties
        public byte? ShortAddress { get; }

        #endregion
    }

    #endregion ScanSingleDeviceAndCommissionEventArgs

    public class DiscoveredDevices
    {
        /// <summary>
        /// Holds the devices found per short address, plus the count of those without a short
        /// address.
        /// </summary>
        public DiscoveredDevices(Dictionary<byte, NumberOfDevices> devicesByShortAddress,
            NumberOfDevices uncommissionedDevices)
        {
            DevicesByShortAddress = devicesByShortAddress;
            UncommissionedDevices = uncommissionedDevices;
        }

        /// <summary>
        /// Each access builds a new empty instance, so a caller that changes its dictionary never
        /// affects another caller. UncommissionedDevices is the default NumberOfDevices.
        /// </summary>
        public static DiscoveredDevices None => 
            new DiscoveredDevices( new Dictionary<byte, NumberOfDevices>(), default(NumberOfDevices));

        public Dictionary<byte, NumberOfDevices> DevicesByShortAddress { get; }
        public NumberOfDevices UncommissionedDevices { get; }
    }

    #region NetworkStatusEventArgs

    /// <summary>
    /// Used when propagating message results
    /// </summary>
    public class NetworkStatusEventArgs : EventArgs
    {
        #region NetworkStatusEventArgs

        /// <summary>
        /// initializes a new instance of the <see cref="NetworkStatusEventArgs"/> class.
        /// </summary>
        /// <param name="result">Result of propagating message.</param>
        public NetworkStatusEventArgs( Result result)
        {
            // The Result is stored as given and cannot be replaced later.
            Result = result;
        }
        #endregion NetworkStatusEventArgs        


        #region NetworkStatusEventArgsProperties

        /// <summary>
        /// gets the Result object containing information about the propagator attempt.
        /// </summary>
        /// <value>The Result object containing infomation about the propagator attempt</value>
        public Result Result { get; }
        
        #endregion NetworkStatusEventArgsProperties
    }
    #endregion NetworkStatusEventArgs

    #region StatusEventArgs

    /// <summary>
    /// Event parameter to be used when parsing data back and forth between drivers.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        #region StatusEventArgs

        /// <summary>
        /// Cancelled is false unless the caller passes true. Both values stay settable after
        /// construction.
        /// </summary>
        public StatusEventArgs(bool result, bool cancelled = false)
        {
            Result = result;
            Cancelled = cancelled;
        }
        #endregion StatusEventArgs

        #region StatusEventArgsProperties
        /// <summary>
        /// Answer to the parsed message.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [cancelled].
        /// </summary>
        /// <value><c>true</c> if <c>true</c>: action cancelled.; otherwise, <c>false</c>.</value>
        public bool Cancelled { get; set; }
        #endregion StatusEventArgsProperties
    }
    #endregion StatusEventArgs


    #region StringEventArgs

    /// <summary>
    /// String parameters result.
    /// </summary>
    public class StringEventArgs : StatusEventArgs
    {
        #region StringEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="StringEventArgs"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="result">if set to <c>true</c> [result].</param>
        public StringEventArgs(string value, bool result)
            : base(result, false)
        {
            // StringEventArgs are never created as cancelled, because false is always passed to
            // the base.
            Value = value;
        }
        #endregion StringEventArgs


        #region StringEventArgsProperties

        public string Value { get; set; }
        #endregion
    }
    #endregion StringEventArgs


    #region DeviceInfoEventArgs

    /// <summary>
    /// DeviceInfo message pieces.
    /// </summary>
    public class DeviceInfoEventArgs : StatusEventArgs
    {
        #region DeviceInfoEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoEventArgs"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="result">if set to <c>true</c> [result].</param>
        /// <param name="modelIdentifier">The device model.</param>
        public DeviceInfoEventArgs(DeviceInfo type, bool result, string modelIdentifier)
            : base(result, false)
        {
            // Instances are never created as cancelled. Type and ModelIdentifier stay settable
            // afterwards.
            Type = type;
            ModelIdentifier = modelIdentifier;
        }
        #endregion DeviceInfoEventArgs


        #region DeviceInfoEventArgsProperties

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public DeviceInfo Type { get; set; }

        /// <summary>
        /// Gets or sets the device model and software revision.
        /// </summary>
        public string ModelIdentifier { get; set; }
        #endregion DeviceInfoEventArgsProperties
    }
    #endregion DeviceInfoEventArgs


    #region InitializeFinalizeStatusEventArgs

    /// <summary>
    /// Event parameter to be used when making initialization.
    /// </summary>
    public class InitializeFinalizeStatusEventArgs : WelvilorInitializeEventArgs
    {
        #region InitializeFinalizeStatusEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="InitializeFinalizeStatusEventArgs"/> class.
        /// </summary>
        /// <param name="result">Result status</param>
        public InitializeFinalizeStatusEventArgs(StatusResultValue result, List<ushort> memorybankIds, bool cancelled = false)
            : base(result.Equals(StatusResultValue.Success), null, cancelled)
        {
            // The base receives true only for StatusResultValue.Success, together with null and
            // the cancelled flag. The property below then stores the full status value.
            StatusResult = result;
            MemoryBankIds = memorybankIds;
        }
        #endregion InitializeFinalizeStatusEventArgs

        #region InitializeFinalizeStatusEventArgsProperties

        private StatusResultValue _statusResult;

        /// <summary>
        /// Gets or sets the status result.
        /// </summary>
        /// <value>The status result.</value>
        public StatusResultValue StatusResult
        {
            get { return _statusResult; }
            set
            {
                _statusResult = value;
                // Setting StatusResult keeps Result in step: only Success gives true. Writing
                // Result directly afterwards can make the two disagree.
                Result = value.Equals(StatusResultValue.Success);
            }
        }

        /// <summary>
        /// Memory Bank Ids the device have answered to when used to send initialize frame.
        /// </summary>
        public List<ushort> MemoryBankIds { get; set; }
        #endregion InitializeFinalizeStatusEventArgsProperties
    }
    #endregion InitializeFinalizeStatusEventArgs

    #region DiscoverStatusEventArgs

    /// <summary>
    /// Event arguments for discover status event
    /// </summary>
    public class DiscoverStatusEventArgs : EventArgs
    {
        #region DiscoverStatusEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoverStatusEventArgs"/> class.
        /// </summary>
        /// <param name="statusMessage">The status message.</param>
        /// <param name="numberOfDevicesFound">The number of devices found.</param>
        public DiscoverStatusEventArgs( string statusMessage, int numberOfDevicesFound )
        {
            // Both values are fixed at construction.
            StatusMessage = statusMessage;
            NumberOfDevicesFound = numberOfDevicesFound;
        }
        #endregion DiscoverStatusEventArgs


        #region DiscoverStatusEventArgsProperties

        /// <summary>
        /// Gets the status message.
        /// </summary>
        public string StatusMessage
        {
            get;
        }

        /// <summary>
        /// Gets the number of devices found.
        /// </summary>
        public int NumberOfDevicesFound
        {
            get;
        }
        #endregion DiscoverStatusEventArgsProperties
    }
    #endregion DiscoverStatusEventArgs


    #region DiscoverResultEventArgs

    /// <summary>
    /// Event arguments for the discover result event.
    /// </summary>
    public class DiscoverResultEventArgs : EventArgs
    {
        #region DiscoverResultEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoverResultEventArgs"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public DiscoverResultEventArgs( Status status )
        {
            // The status is fixed at construction.
            Status = status;
        }
        #endregion DiscoverResultEventArgs


        #region DiscoverResultEventArgsProperties

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public Status Status
        {
            get;
        }
        #endregion DiscoverResultEventArgsProperties
    }
    #endregion DiscoverResultEventArgs


    #region IdentifyStatusEventArgs

    /// <summary>
    /// Event arguments for identify status event.
    /// </summary>
    public class IdentifyStatusEventArgs : EventArgs
    {
        #region IdentifyStatusEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifyStatusEventArgs"/> class.
        /// </summary>
        /// <param name="statusMessage">The status message.</param>
        /// <param name="numberOfDevicesFound">The number of devices found.</param>
        public IdentifyStatusEventArgs( string statusMessage, int numberOfDevicesFound )
        {
            // Both values are fixed at construction.
            StatusMessage = statusMessage;
            NumberOfDevicesFound = numberOfDevicesFound;
        }
        #endregion IdentifyStatusEventArgs


        #region IdentifyStatusEventArgsProperties

        /// <summary>
        /// Gets the status message.
        /// </summary>
        public string StatusMessage
        {
            get;
        }

        /// <summary>
        /// Gets the number of devices found.
        /// </summary>
        public int NumberOfDevicesFound
        {
            get;
        }
        #endregion IdentifyStatusEventArgsProperties
    }
    #endregion IdentifyStatusEventArgs


    #region IdentifyResultEventArgs

    /// <summary>
    /// Event arguments for the identify result event.
    /// </summary>
    public class IdentifyResultEventArgs : EventArgs
    {
        #region IdentifyResultEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifyResultEventArgs"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public IdentifyResultEventArgs( Status status )
        {
            // The status is fixed at construction.
            Status = status;
        }
        #endregion IdentifyResultEventArgs


        #region IdentifyResultEventArgsProperties

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public Status Status
        {
            get;
        }
        #endregion IdentifyResultEventArgsProperties
    }
    #endregion IdentifyResultEventArgs

    #region Firmware

    #region FirmwareUpdateProgressEventArgs

    /// <summary>
    /// Event arguments for firmware update progress.
    /// </summary>
    public class FirmwareUpdateProgressEventArgs : EventArgs
    {
        #region FirmwareUpdateProgressEventArgs

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareUpdateProgressEventArgs"/> class.
        /// </summary>
        /// <param name="progress">The progress.</param>
        public FirmwareUpdateProgressEventArgs(int progress)
        {
            // The progress value is stored as given, with no range check.
            Progress = progress;
        }
        #endregion

        #region FirmwareUpdateProgressEventArgsProperties

        public int Progress { get; }
        #endregion
    }
    #endregion FirmwareUpdateProgressEventArgs
    #endregion Firmware

    #region AddedToNetworkEventArgs

    public class AddedToNetworkEventArgs : ResultEventArgs
    {
        #region AddedToNetworkEventArgs

        /// <summary>
        /// The result flag goes to ResultEventArgs, and the step tells which stage of joining the
        /// network the flag belongs to.
        /// </summary>
        public AddedToNetworkEventArgs(bool result, AddedToNetworkStep step) 
            : base(result)
        {
            CurrentStep = step;
        }
        #endregion AddedToNetworkEventArgs


        #region AddedToNetworkEventArgsProperties
        public AddedToNetworkStep CurrentStep { get; }
        #endregion AddedToNetworkEventArgsProperties
    }
    #endregion AddedToNetworkEventArgs

    #region SniffingDataEventArgs

    /// <summary>
    /// Every field is a plain string except ErrorCode, so values such as timestamps and flags reach
    /// handlers unparsed.
    /// </summary>
    public class SniffingDataEventArgs : EventArgs
    {
        #region SniffingDataEventArgsProperties
        /// <summary>
        /// TimeStamp for current data
        /// </summary>
        public string TimeStamp { get; set; }
        /// <summary>
        /// User data. No structure available.
        /// </summary>
        public string Data { get; set; }
        /// <summary>
        /// 0 = no error occured.
        /// Set to value other than 0 if there is an error.
        /// </summary>
        public int ErrorCode { get; set; }
        /// <summary>
        /// Errrormessage if ErrorCode != 0.
        /// Set to Empty String if no error occured.
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// IsAnswer is a string, not a bool, so handlers compare text here.
        /// </summary>
        public string IsAnswer { get; set; }
        public string FrameTimeStamp { get; set; }
        public string CommandId { get; set; }
        public string CommandName { get; set; }
        public string CommandType { get; set; }
        public string CommandAddress { get; set; }
        #endregion SniffingDataEventArgsProperties
    }
    #endregion SniffingDataEventArgs
#endregion Event arguments
}
