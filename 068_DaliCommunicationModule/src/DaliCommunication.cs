using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using CommLayerInterface;
using DaliCommunicationModule;
using System.Threading;


class DaliCommunication : IDaliCommunicationModule
{
    #region Commands
    /// <summary>
    /// Maximum level command value
    /// </summary>
    private const Int32 MAX_LEVEL_COMMAND = 5;

    /// <summary>
    /// Minimum level command value
    /// </summary>
    private const Int32 MIN_LEVEL_COMMAND = 6;


    /// <summary>
    /// Query actual level command value
    /// </summary>
    private const Int32 QUERY_ACTUAL_LEVEL = 160;

    /// <summary>
    /// Direct arc power control value
    /// </summary>
    private const Int32 DIRECT_ARC_POWER_CONTROL = -1;

    /// <summary>
    /// 01100000 - Add to group 0 (command 96)
    /// </summary>
    private const Int32 ADD_TO_GROUP_0_CMD = 0x60;

    /// <summary>
    /// 01110000 - Remove from group 0 (command 112)
    /// </summary>
    private const Int32 REMOVE_FROM_GROUP_0_CMD = 0x70;
    #endregion

    /// <summary>
    /// Default short address
    /// </summary>
    private const byte BROADCAST_ADDRESS = 0xFF;

    /// <summary>
    /// Number of max/min cycles while blinking
    /// </summary>
    private const Int32 BLINK_COUNT = 5;

    /// <summary>
    /// Delay between the blink levels in milliseconds
    /// </summary>
    private const Int32 BLINK_DELAY = 500;

    #region PRIVATE FIELDS
    private readonly List<DaliCommLayerBase> _daliIoHandlers;
    
    private readonly DaliDeviceBase _mbModule;
    private readonly DaliMemoryBankReader _discovery;
    private readonly CommandSender _command;
    #endregion

    #region PRIVATE BLINK FIELDS
    private bool _blinking;
    private bool _stopBlinking;

    private Thread _blinkThread;
    #endregion

    #region EVENTS
    public event EventHandler<LoggingEventArgs> OnLoggingEvent;
    public event EventHandler<SniffingEventArgs> OnSniffingDataEvent;

    public event EventHandler<DiscoverEventArgs> OnDiscoverEvent;

    public event EventHandler<DiscoverEventArgs> OnCommissioningEvent;
    #endregion

    #region PROPERTIES

    /// <summary>
    /// Gets/Sets selected interface name
    /// </summary>
    public String SelectedInterface {
        get
        {
            // First throws InvalidOperationException when no handler is active; every member that
            // uses First(x => x.IsActive) has the same precondition.
            return _daliIoHandlers.First(x => x.IsActive).SelectedInterface;
        }
        set
        {
            // The port name is copied to every handler, so the active one and all inactive ones
            // share the same name.
            _daliIoHandlers.ForEach(x => x.SelectedInterface = value);
        }
    }

    /// <summary>
    /// Returns if current interface is connected
    /// </summary>
    public Boolean IsConnected {
        get
        {
            return _daliIoHandlers.First(x => x.IsActive).IsConnected;
        }
    }

    public bool SniffingAvailable
    {
        get
        {
            return _daliIoHandlers.First(x => x.IsActive).SnifferAvailable;
        }
    }

    public bool PowerSwitchable
    {
        get
        {
            return _daliIoHandlers.First(x => x.IsActive).PowerSwitchAvailable;
        }
    }

    #endregion

    #region CONSTRUCTOR

    /// <summary>
    /// The list is kept by reference and the factory hands the same list to the device, command and
    /// discovery objects, so changes to it are seen by all of them.
    /// </summary>
    internal DaliCommunication(List<DaliCommLayerBase> daliIoHandlers, CommandSender command, DaliDeviceBase mbModule, DaliMemoryBankReader discovery)
    {
        _daliIoHandlers = daliIoHandlers;

        _mbModule = mbModule;
        _command = command;

        // Discovery talks to the active handler directly and reads memory banks through the same
        // device object as Read.
        _discovery = discovery;

        // The events of the handlers and of the discovery are passed on with this module as sender.
        _discovery.Discover += OnDiscovery;
        _discovery.Commissioning += OnCommissioning;
        _daliIoHandlers.ForEach(x =>
        {
            x.LoggingEvent += OnLogging;
            x.SniffingDataEvent += OnSniffing;
        });
    }

    #endregion

    #region IDaliCommunicationModule CODE

    #region PROPERTIES

    /// <summary>
    /// Shows the settings window of the current interface
    /// </summary>
    public void ShowSettingsWindow()
    {
        _daliIoHandlers.First(x => x.IsActive).SelectInterface();
    }

    #endregion

    #region METHODS

    public Dictionary<String, String> GetAvailableInterfaces()
    {
        var availableInterfacesDictionary = new Dictionary<String, String>();

        foreach (var daliIoHandler in _daliIoHandlers)
        {
            // Union compares whole key/value pairs, so two handlers that report the same key with
            // different values make ToDictionary throw on the duplicate key. Identical pairs are
            // merged.
            availableInterfacesDictionary = availableInterfacesDictionary.Union(daliIoHandler.GetInterfaceTypes()).ToDictionary(k => k.Key, v => v.Value);
        }

        return availableInterfacesDictionary;
    }

    public Dictionary<String, String> GetAvailablePorts(String daliInterface)
    {
        // Ports are always listed by the DaliController handler, whichever handler is active;
        // First throws if no handler is a DaliController.
        return _daliIoHandlers.First(x => x is DaliController).GetAvailablePorts(daliInterface);
    }

    public void Connect()
    {
        _daliIoHandlers.First(x => x.IsActive).ConnectDali();
    }

    public void Disconnect()
    {
        // Every handler is disconnected, not only the active one, so switching the active
        // interface leaves no port open on the others.
        _daliIoHandlers.ForEach(x => x.DisconnectDali());
    }

    public CommunicationData CommandSend(byte shortAddress, int cmdId, byte data)
    {
        var answer = _command.CommandSend(shortAddress, cmdId, data);

        return answer;
    }

    public CommunicationData Read(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes)
    {
        var answer = _mbModule.ReadMemoryBank(shortAddress, memoryBank, address, nrOfBytes);

        return answer;
    }

    public CommunicationData Write(byte shortAddress, ushort memoryBank, byte address, byte[] data)
    {
        var answer = _mbModule.WriteMemoryBank(shortAddress, memoryBank, address, data);

        return answer;
    }

    public void ResetDtr()
    {
        _mbModule.ResetDataTransferRegisters();
    }

    /// <summary>
    /// The default BROADCAST_ADDRESS (0xFF) addresses every device on the bus.
    /// </summary>
    public CommLayerInterface.NumberOfDevices ScanByRandomAddress(Byte customAddress = BROADCAST_ADDRESS)
    {
        return _discovery.ProbeDeviceCount(customAddress);
    }

    public CommLayerInterface.DiscoveredDevices ScanByShortAddress(CancellationToken cancellationToken)
    {
        return _discovery.DiscoverDevices(cancellationToken);
    }

    public byte? ScanSingleDeviceByShortAddress(CancellationToken cancellationToken)
    {
        return _discovery.FindFirstShortAddress(cancellationToken);
    }

    public byte? CommissionSingleDevice()
    {
        return _discovery.GetFirstDiscoveredAddress();
    }

    public List<byte> CommissionAllDevices()
    {
        return _discovery.DiscoverAllShortAddresses();
    }

    public List<byte> CommissionUncommissionedDevices()
    {
        return _discovery.DiscoverShortAddresses();
    }

    public List<byte> CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses)
    {
        return _discovery.ReassignShortAddresses(shortAddresses);
    }

    public bool CompleteReset()
    {
        return _discovery.IsReady();
    }

    public Commands GetCommands()
    {
        var commandGroup = _daliIoHandlers.First(x => x.IsActive).GetCommands();

        return commandGroup;
    }

    #region SNIFFING METHODS

    /// <summary>
    /// Start sniffing function
    /// </summary>
    /// <returns>Sniffing mode starting result</returns>
    public bool StartSniffing()
    {
        return _daliIoHandlers.First(x => x.IsActive).StartSniffing();
    }


    /// <summary>
    /// Stop sniffing function
    /// </summary>
    public void StopSniffing()
    {
        _daliIoHandlers.First(x => x.IsActive).ResetSniffingState();
    }
    #endregion

    #region POWER SWITCH METHOD
    /// <summary>
    /// Turns the power supply on/off
    /// </summary>
    /// <param name="on">If true, turn on, otherwise turn off</param>
    public void SwitchPowerSupply(Boolean on)
    {
        //Exit if no interface is selected
        if (SelectedInterface == null)
            return;
        
        //Check if current interface is connected
        if (!IsConnected)
            return;
        
        // Only reached when the selected interface is named and its port is open; otherwise the
        // request is dropped without any error.
        _daliIoHandlers.First(x => x.IsActive).SwitchPowerSupply(on);
        
    }
    #endregion

    /// <summary>
    /// Returns the application of the device
    /// </summary>
    /// <returns>Application</returns>
    public String GetApplication()
    {
        var application = _daliIoHandlers.First(x => x.IsActive).ReadSerialNumber();

        return application;
    }

    /// <summary>
    /// Returns the unique id of the application
    /// </summary>
    /// <param name="id">Application ID</param>
    /// <returns>Unique ID</returns>
    public String GetApplicationUniqueId(int? id = null)
    {
        // A null id is passed on unchanged to the handler.
        var uniqueId = _daliIoHandlers.First(x => x.IsActive).GetSerialNumberById(id);

        return uniqueId;
    }

    /// <summary>
    /// Returns the version of the interface
    /// </summary>
    /// <returns>Version</returns>
    public String GetVersion()
    {
        var version = _daliIoHandlers.First(x => x.IsActive).ReadDeviceString();

        return version;
    }

    public Byte? GetHardwareVersion()
    {
        var version = _daliIoHandlers.First(x => x.IsActive).ReadDeviceByte();

        return version;
    }

    public void Blink(Byte shortAddress)
    {
        // Setting the stop flag only ends the current loop after its next max/min cycle, so Join
        // can wait up to one full cycle, about 1000 ms.
        if (_blinking)
        {
            _stopBlinking = true;
            _blinkThread.Join();
        }

        // The new thread starts only after any earlier blink has finished and restored its level,
        // so two loops never drive the same lamp at once.
        _blinkThread = new Thread(() => BlinkLoop(shortAddress));
        _blinkThread.Start();
    }

    public CommunicationData RemoveFromGroup(Byte shortAddress, Int32 groupNumber)
    {
        CommunicationData answer = null;

        // Both checks run before any bus traffic, so an out-of-range address or group never
        // reaches the interface.
        if (shortAddress > CommunicationConstants.MAX_SHORT_ADDRESS)
            throw new ArgumentOutOfRangeException(nameof(shortAddress), DaliResources.WRONG_SHORT_ADDRESS);

        if (groupNumber < CommunicationConstants.MIN_GROUP_NUMBER || groupNumber > CommunicationConstants.MAX_GROUP_NUMBER)
            throw new ArgumentOutOfRangeException(nameof(groupNumber), DaliResources.WRONG_GROUP_NUMBER);

        var command = GetRemoveFromGroupCommand(groupNumber);
        answer = CommandSend(shortAddress, command, 0);

        return answer;
    }

    public CommunicationData AddToGroup(Byte shortAddress, Int32 groupNumber)
    {
        CommunicationData answer = null;

        if (shortAddress > CommunicationConstants.MAX_SHORT_ADDRESS)
            throw new ArgumentOutOfRangeException(nameof(shortAddress), DaliResources.WRONG_SHORT_ADDRESS);

        if (groupNumber < CommunicationConstants.MIN_GROUP_NUMBER || groupNumber > CommunicationConstants.MAX_GROUP_NUMBER)
            throw new ArgumentOutOfRangeException(nameof(groupNumber), DaliResources.WRONG_GROUP_NUMBER);

        var command = GetAddToGroupCommand(groupNumber);
        answer = CommandSend(shortAddress, command, 0);

        return answer;
    }

    public void SetGlitchFilter(bool enabled)
    {
        _daliIoHandlers.First(x => x.IsActive).SetRecordingFlag(enabled);
    }

    /// <summary>
    /// True if any handler reports a USB connection, whether or not it is the active one.
    /// </summary>
    public bool IsUsbInterfaceDetected()
    {
        foreach (var serialDaliIoHandler in _daliIoHandlers)
        {
            if (serialDaliIoHandler.IsUsbConnected())
                return true;
        }
        return false;
    }

    #endregion

    #endregion

    #region PRIVATE METHODS

    private static Int32 GetAddToGroupCommand(Int32 groupNumber)
    {
        // The group number is added to the group 0 opcode, so group 3 gives 0x60 + 3 = 0x63 (99).
        // This relies on the range check done by the caller.
        return ADD_TO_GROUP_0_CMD + groupNumber;
    }

    private static Int32 GetRemoveFromGroupCommand(Int32 groupNumber)
    {
        // Same scheme as adding: group 3 gives 0x70 + 3 = 0x73 (115).
        return REMOVE_FROM_GROUP_0_CMD + groupNumber;
    }

    private void BlinkLoop(byte shortAddress) {
        // Both flags are written here rather than in Blink, so a stop request set before this
        // thread starts is cleared and ignored.
        _blinking = true;
        _stopBlinking = false;

        //Store the actual level to restore it afterwards
        var actualLevelResult = CommandSend(shortAddress, QUERY_ACTUAL_LEVEL, 0);
        // Only the first byte of the query answer is kept as the level to restore; the query is
        // assumed to return at least one data byte.
        var oldLevel = actualLevelResult.Data[0];

        // With BLINK_COUNT 5 and BLINK_DELAY 500 ms a full blink lasts about 5 s: each cycle is
        // 500 ms at max level and 500 ms at min level.
        for (var j = 0; j < BLINK_COUNT; j++)
        {
            CommandSend(shortAddress, MAX_LEVEL_COMMAND, 0);
            Thread.Sleep(BLINK_DELAY);

            CommandSend(shortAddress, MIN_LEVEL_COMMAND, 0);
            Thread.Sleep(BLINK_DELAY);

            //Stop Blinking
            if (_stopBlinking)
                break;
        }

        // Runs whether the loop completed or was stopped early, so the lamp always ends at the
        // level read before blinking.
        CommandSend(shortAddress, DIRECT_ARC_POWER_CONTROL, oldLevel);
        _blinking = false;
    }

    /// <summary>
    /// Forwards the event with this module as sender, so subscribers never see the inner object
    /// that raised it.
    /// </summary>
    private void OnDiscovery(object sender, DiscoverEventArgs args)
    {
        OnDiscoverEvent?.Invoke(this, args);
    }

    private void OnCommissioning(object sender, DiscoverEventArgs args)
    {
        OnCommissioningEvent?.Invoke(this, args);
    }

    private void OnLogging(object sender, LoggingEventArgs e)
    {
        OnLoggingEvent?.Invoke(this, e);
    }


    private void OnSniffing(object sender, SniffingEventArgs e)
    {
        OnSniffingDataEvent?.Invoke(this, e);
    }

    /// <summary>
    /// Blinks every device on the bus, on the calling thread, without the stop handling that
    /// Blink(Byte) sets up.
    /// </summary>
    private void Blink()
    {
        BlinkLoop(BROADCAST_ADDRESS);
    }
    #endregion


}
