namespace CommLayerInterface
{
    /// <summary>
    /// The communication channel (protocol or interface) a handler serves. DALI/Dali and NFC/Nfc are
    /// two spellings of one channel.
    /// </summary>
    public enum CommType
    {
        Dmx,
        DmxRdm,
        DALI,
        Dali = DALI,
        DmxProtocol,
        EmberZNet,
        NFC,
        Nfc = NFC,
        ControlNet,
        Calnorex,
        USB,
        CAN,
        PCC,
        NetworkSerial,
        Certus,
        Export,
        HDLink,
        P2LAN1,
        SS1U,
        SP1D,
        Simulator,
        P1D
    }

    /// <summary>
    /// Result of one bus transaction (<see cref="CommunicationMessage.Result"/>). 0 is a failed (or
    /// not yet answered) transaction and 1 a successful one; the handlers' retry loops rely on that.
    /// </summary>
    public enum Result
    {
        FAIL = 0,
        Fail = FAIL,
        Failure = FAIL,
        NotOk = FAIL,

        OK = 1,
        Ok = OK,
        Success = OK,
        success = OK,
        SUCCESS = OK,
        NoError = OK,
        ACCEPT = OK,
        READ_WRITE_OK = OK,

        /// <summary>No answer came back from the bus.</summary>
        NoDataAvail = 2,
        RCV_FAIL = NoDataAvail,
        READ_WRITE_NO_REPLY = NoDataAvail,

        Collision = 3,
        CommInterfaceError = 4,
        NOT_SUPPORTED = 5,
        NETWORK_NOT_INITIALIZE = 6,
        SND_FAIL = 7,
        SND_RCV_FAIL = 8,
        BUS_BUSY_FAIL = 9,
        NotAuthorized = 10
    }

    /// <summary>
    /// What a communication run does. The parts name the same action in many ways; the names are
    /// joined by the role they play where the value is read:
    /// a feature script's queued action (READ raises FeatureReceived, WRITE FeatureWritten, RESET
    /// FeatureReset), the status given to a communication initialization (Write checks the dirty
    /// bytes), and the master feature handlers' run status (Read reads, Write and Blocked write,
    /// Reset writes without verify, Verifying verifies, Loading resets the features).
    /// </summary>
    public enum ReadWriteStatus
    {
        Read = 0,
        READ = Read,
        Reading = Read,
        READING = Read,
        ReadingDeviceInformation = Read,
        Busy = Read,
        Ok = Read,
        OK = Read,
        ReadFull = Read,
        Silent = Read,
        OEMProtection = Read,
        InitReadWrite = Read,
        READ_WRITE_ALLOWED = Read,
        PingDeviceIfNeeded = Read,
        ReadOnce = Read,
        ReadOnly = Read,
        ReadPermission = Read,
        ReadQueued = Read,
        ReadRequested = Read,
        ReadSuspend = Read,
        ReadValues = Read,
        ReadAck = Read,
        Readable = Read,
        ReadWriteFail = Read,
        ReadError = Read,
        READ_WRITE_ERROR = Read,
        ScenesAll_Read_Begin = Read,
        GetGeneralData = Read,
        Start = Read,
        Default = Read,
        Fetching = Read,
        Current = Read,
        Required = Read,
        LoadingStatus = Read,
        KFeatureTemperatureOffset = Read,
        HostRead = Read,
        NORMAL = Read,
        PRIORITY = Read,
        Pending = Read,
        Lock = Read,
        Mandatory = Read,
        Successful = Read,
        PERSISTENT = Read,
        Waiting = Read,
        OutputWrite = Read,
        MemoryBankIdle = Read,

        Write = 1,
        WRITE = Write,
        Writing = Write,
        WRITING = Write,
        Writting = Write,
        Success = Write,
        WriteDone = Write,
        Done = Write,
        OkButTestUserLibrary = Write,
        WriteOnce = Write,
        WriteOnly = Write,
        ReadWrite = Write,
        ReadAndWrite = Write,
        WritePermission = Write,
        WriteQueued = Write,
        WriteRequested = Write,
        WriteValues = Write,
        WriteThenRead = Write,
        Writeable = Write,
        WriteFail = Write,
        SendError = Write,
        ScenesAll_Write_Begin = Write,
        ScenesAll_Recall = Write,
        SetGeneralData = Write,
        Complete = Write,
        Refresh = Write,
        Sending = Write,
        Intended = Write,
        SavingStatus = Write,
        KFeatureTemperatureSave = Write,
        Updating = Write,
        Verify = Write,
        LowPrio = Write,
        LOW = Write,
        ConfirmValueInQueue = Write,
        ClearWriteAck = Write,
        NeedsReset = Write,
        OffieDevice = Write,
        Idle = Write,

        Reset = 2,
        RESET = Reset,
        Resetting = Reset,
        Diagnosing = Reset,
        ApplicationReadDone = Reset,
        Undefined = Reset,
        OkButNeedsReset = Reset,
        HighPrio = Reset,
        ClearValueInQueue = Reset,

        Verifying = 3,
        VerificationSucceeded = Verifying,
        OkButRecovery = Verifying,

        Loading = 4,
        ResetFeature = Loading,
        VerifyFailed = Loading,
        Verified = Loading,
        RecoveryFailed = Loading,

        /// <summary>A second write status, so a master feature handler's switch can list two.</summary>
        Blocked = 5,
        ReadDoneNoData = Blocked,
        Error = Blocked,
        OkButStartup = Blocked,

        /// <summary>A diagnostics value has been read and can be shown.</summary>
        DataReady = 6
    }

    /// <summary>
    /// Kind of a <see cref="CommunicationMessage"/>. A memory-bank (data container) transfer is a
    /// Read or Write, a command whose answer is returned is a Response, a command without answer a
    /// Control, and CTL_DIR a control request for the interface itself.
    /// </summary>
    public enum MessageType
    {
        Read,
        DataContainerRead = Read,
        Write,
        DataContainerWrite = Write,
        Control,
        CmdWrite = Control,
        Response,
        CmdRead = Response,
        NoResponse = Response,
        ReturnShort,
        ReturnLong,
        CTL_DIR
    }

    /// <summary>
    /// Kind of a setting item; a List is shown as a combo box.
    /// </summary>
    public enum SettingsType
    {
        List,
        COMBO = List
    }

    /// <summary>
    /// State of the connection to the communication interface.
    /// </summary>
    public enum InterfaceConnectionStatus
    {
        Success,
        DEVICE_CONNECTED = Success,
        Error,
        DEVICE_NOT_CONNECTED = Error,
        InterfaceNotFound
    }

    public enum CommissioningStatus
    {
        Success,
        Failure
    }

    /// <summary>
    /// How many devices answered at an address. None is the default, so an empty scan result holds
    /// None.
    /// </summary>
    public enum NumberOfDevices
    {
        None,
        FOUND_NONE = None,
        One,
        UncommissionedAndOne
    }

    /// <summary>
    /// Result of a discover or identify run.
    /// </summary>
    public enum Status
    {
        Success,
        FAIL
    }

    /// <summary>
    /// Result of a communication initialization or finalization.
    /// </summary>
    public enum StatusResultValue
    {
        Success,
        MultipleCommunicationDevicesFound,
        UnsetDirtyBytes,
        DeviceNotSupportLocalKeys
    }

    /// <summary>
    /// Stage reached while a device joins an open network.
    /// </summary>
    public enum AddedToNetworkStep
    {
        Error
    }

    /// <summary>
    /// Kind of device information returned in a <see cref="DeviceInfoEventArgs"/>.
    /// </summary>
    public enum DeviceInfo
    {
        Unspecified
    }
}
