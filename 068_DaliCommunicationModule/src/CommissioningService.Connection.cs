/*
 * Connects a commissioning layer to an underlying DALI communication object held in _comm. It
 * connects and disconnects the interface, reads the interface's identity and version, starts and
 * stops bus sniffing, and reshapes the Settings tree when an interface and port are picked. Events
 * from _comm are converted into CommLayerInterface argument types and passed to whichever handler
 * is set; nothing is raised when no handler is attached. Messages go into a first-in, first-out
 * queue that Enqueue fills and GetLastMessage drains. Both abort methods cancel one shared
 * cancellation source, and RaiseCommissioningDone resets it after notifying listeners.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using LogEventArgs = CommLayerInterface.LogEventArgs;

internal sealed partial class CommissioningService : ICommissioning
{
    /// <summary>
    /// Checks only the port list under the first group, first value, first interface and that
    /// interface's first item, so an empty level on this path throws rather than returning false;
    /// selectedInterface is only written to the log.
    /// </summary>
    public bool FindSelectedPort(string selectedPort, string selectedInterface)
    {
        #region Fields

        var searchedPort = selectedPort;
        // The entry is appended to a temp-folder file named after this method.
        Log(nameof(FindSelectedPort),
            $@"{"Available Ports: " + searchedPort + @" ,"}{@" "}{selectedInterface}{@" "}{
                    DateTime.Now
                }");

        #endregion

        return Settings.Groups[0].Values[0].Items[0].Items[0].Items.Any(x => x.Name == searchedPort);
    }

    /// <summary>
    /// Appends one line to a file of the given name in the user's temporary folder, creating the
    /// file if it is absent; any exception is caught and shows up only as a false return value.
    /// </summary>
    public static bool Log(string strFileName, string strMessage)
    {
        #region Fields

        var strExceptionMessage = "";
        var hasSucceeded = false;

        #endregion

        try
        {
            FileStream objFileStream =
                new FileStream(string.Format(@"{0}{1}", Path.GetTempPath(), strFileName), FileMode.Append,
                    FileAccess.Write);
            StreamWriter objStreamWriter = new StreamWriter((Stream) objFileStream);
            objStreamWriter.WriteLine(strMessage);
            objStreamWriter.Close();
            hasSucceeded = true;
            objFileStream.Close();
        }
        catch (Exception exc)
        {
            strExceptionMessage = exc.Message;
            hasSucceeded = false;
        }

        return hasSucceeded;
    }

    /// <summary>
    /// Returns the first item of the first settings value, or null when that value has no items.
    /// </summary>
    public ItemValue GetFirstConnectedInterface()
    {
        return Settings.Groups[0].Values[0].Items.Any() ? Settings.Groups[0].Values[0].Items.First() : null;
    }

    /// <summary>
    /// Returns the first entry from GetConnectedPorts, or null when it yields none.
    /// </summary>
    public ItemValue GetPortOfFirstConnectedInterface()
    {
        var connectedPorts = GetConnectedPorts();
        return connectedPorts.Any() ? connectedPorts[0] : null;
    }

    /// <summary>
    /// Method for creating addresses of individual devices
    /// </summary>
    /// <returns>A list of device addresses</returns>
    public List<string> GetDeviceAddresses()
    {
        // Produces 128 strings: the numbers 0 to 63 passed through FormatNumber, followed by the
        // same 64 numbers passed through FormatResourceNumber, so index 64 holds the second form
        // of 0.
        var tempAddresses = Enumerable.Range(0, 64).Select<int, string>(DelegateCache.Instance.FormatNumber).ToList();
        tempAddresses.AddRange(Enumerable.Range(0, 64).Select<int, string>(DelegateCache.Instance.FormatResourceNumber).ToList());
        return tempAddresses;
    }

    public string GetApplication()
    {
        // Returns null without querying _comm while IsCommunicationReady is false; the next three
        // getters follow the same rule.
        return IsCommunicationReady() ? _comm.GetApplication() : null;
    }

    public string GetApplicationUniqueId()
    {
        return IsCommunicationReady() ? _comm.GetApplicationUniqueId(null) : null;
    }

    public string GetVersion()
    {
        return IsCommunicationReady() ? _comm.GetVersion() : null;
    }

    public byte? GetHardwareVersion()
    {
        return IsCommunicationReady() ? _comm.GetHardwareVersion() : null;
    }

    public void AbortCommunication()
    {
        // Shares the cancellation source with AbortCommissioning, so either call cancels any work
        // observing that token until RaiseCommissioningDone calls ResetCancellationToken.
        _cancellationSource.Cancel();
    }

    public void AbortCommissioning()
    {
        _cancellationSource.Cancel();
    }

    public bool AbortCommissioningSupported()
    {
        return true;
    }

    public void ShowSettingsWindow()
    {
        _comm.ShowSettingsWindow();
    }

    public InterfaceConnectionStatus Connect()
    {
        _comm.Connect();
        // Listeners are notified whether or not the connect succeeded, and the returned status is
        // then read from IsConnected.
        FireConnectionChanged();

        return _comm.IsConnected ? InterfaceConnectionStatus.DEVICE_CONNECTED : InterfaceConnectionStatus.DEVICE_NOT_CONNECTED;
    }

    public bool Disconnect()
    {
        _comm.Disconnect();
        FireConnectionChanged();

        // Returns true when the interface is no longer connected, so a failed disconnect yields
        // false.
        return !_comm.IsConnected;
    }

    public ConnectionStatus GetConnectionStatus()
    {
        // Also reads the application name and unique id, which come back null when communication
        // is not ready.
        return new ConnectionStatus(_comm.IsConnected ? InterfaceConnectionStatus.DEVICE_CONNECTED : InterfaceConnectionStatus.DEVICE_NOT_CONNECTED, GetApplication(), GetApplicationUniqueId());
    }

    public void StartSniffer()
    {
        // When sniffing is unavailable the call does nothing; StopSniffer has no such check.
        if (SniffingAvailable)
            _comm.StartSniffing();
    }

    public void StopSniffer()
    {
        _comm.StopSniffing();
    }

    /// <summary>
    /// Removes and returns the oldest queued message; an empty queue throws
    /// IndexOutOfRangeException rather than returning null.
    /// </summary>
    public CommunicationMessage GetLastMessage()
    {
        if (_messageQueue.Count != 0)
            return _messageQueue.Dequeue();

        throw new IndexOutOfRangeException("Queue is empty.");
    }

    /// <summary>
    /// The steps run in a fixed order: communication is opened with read and write allowed, the
    /// node tree is filled from devices, memory banks are loaded for the first child node only, and
    /// communication is finalized before the reset-completed notice. First throws if node has no
    /// children after population.
    /// </summary>
    public void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node)
    {
        InitializeCommunication(node, ReadWriteStatus.READ_WRITE_ALLOWED, true);
        PopulateNetworkNodes(devices, node);
        LoadNodeMemoryBanks(node.Nodes.First());
        FinalizeCommunication(node);
        OnResetCompleted();
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Builds a new single-group settings object holding just the interface whose name matches
    /// interfaceStr, or returns the whole Settings unchanged when no item matches.
    /// </summary>
    public CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port)
    {
        SettingsGroup[] groups = null;
        SettingsGroup group = null;
        ItemValue[] values = null;
        ItemValue[] subValues;
        var i = 0;
        var y = 0;

        ItemValue chosenInterface = null;
        groups = Settings.Groups;
        group = groups[0];
        values = group.Values;
        // The inner break does not stop the outer loop, so every value is searched and the last
        // item with the matching name is kept.
        for (; i < values.Length; i++)
        {
            var value = values[i];
            subValues = value.XmlItems;
            for (y = 0; y < subValues.Length; y++)
            {
                var item = subValues[y];
                if (item.Name != interfaceStr) continue;
                chosenInterface = item;
                break;
            }
        }

        var selectedInterface = new CommunicationSetting();

        if (chosenInterface != null)
        {
            selectedInterface.Groups = new[]
            {
                new SettingsGroup
                {
                    Name = "Connection",
                    Values = new[]
                    {
                        new ItemValue
                        {
                            Name = EmbeddedCodeLoader.LookupString(14703),
                            Value = "Selected Interface",
                            ItemType = SettingsType.COMBO,
                            Items = new[] {chosenInterface},
                            ChosenValue = chosenInterface
                        }
                    }
                }
            };

            // Auto-selection happens only when the interface holds exactly one item; otherwise its
            // ChosenValue is left as it was.
            if (chosenInterface.Items != null && chosenInterface.Items.Length == 1)
            {
                // Choose First Connected Interface
                chosenInterface.ChosenValue = chosenInterface.Items[0];
                var ports = chosenInterface.ChosenValue.Items;
                if (ports != null)
                {
                    // With one port, that port is chosen whatever the port argument says; with
                    // several, the first one whose name equals port is chosen, and no match leaves
                    // the earlier choice in place.
                    if (ports.Length == 1)
                        chosenInterface.ChosenValue.ChosenValue = ports[0];
                    else if (ports.Length > 1)
                    {
                        foreach (var selectedPort in ports)
                            if (selectedPort.Name == port)
                            {
                                chosenInterface.ChosenValue.ChosenValue = selectedPort;
                                break;
                            }
                    }
                }
            }
        }
        else return Settings;

        return selectedInterface;
    }

    #region Private Methods

    private bool IsDaliBusPowered(DeviceNode node)
    {
        // The cast means any DeviceNode that is not a NetworkNode throws InvalidCastException; the
        // result is true only for the DALI memory bank type.
        return ((NetworkNode) node).MemorybankType == MemorybankType.DALI;
    }

    private void Enqueue(CommunicationMessage message)
    {
        _messageQueue.Enqueue(message);
    }

    private void RaiseCommissioningDone(List<byte> commissionedDevices, CommissioningStatus success)
    {
        if (CommissioningDone != null)
            CommissioningDone(this, new CommissioningResultEventArgs(commissionedDevices, success));
        // ResetCancellationToken runs after the handlers return, and also when no handler is
        // attached.
        ResetCancellationToken();
    }

    private void FireMessageReceived()
    {
        if (messageReceivedHandler == null)
            return;

        messageReceivedHandler(this, new EventArgs());
    }

    private void FireConnectionChanged()
    {
        if (connectionStatusChangedHandler == null)
            return;

        connectionStatusChangedHandler(this, new ConnectionEventArgs(GetConnectionStatus().InterfaceConnectionStatus));
    }

    private void ControlPowerSupply(CommunicationMessage message)
    {
        // Without a connection the message is marked NOT_SUPPORTED; on the connected path Result
        // is not set here.
        if (!_comm.IsConnected)
        {
            message.Result = Result.NOT_SUPPORTED;
            return;
        }

        var id = message.Cmd[0];

        switch (id)
        {
            // Id 0 switches the power supply from the first data byte converted to a Boolean, but
            // only if the interface reports it as switchable.
            case 0:
                if (_comm.PowerSwitchable)
                    _comm.SwitchPowerSupply(Convert.ToBoolean(message.Data[0]));
                break;
            // Id 1 sets the glitch filter only for interfaces whose name contains the given text;
            // any other id is ignored.
            case 1:
                if (_comm.SelectedInterface != null &&
                    _comm.SelectedInterface.Contains("BBxx"))
                    _comm.SetGlitchFilter(Convert.ToBoolean(message.Data[0]));
                break;
        }
    }

    private void Comm_LoggingEvent(object sender, DaliCommunicationModule.LoggingEventArgs e)
    {
        if (logMessageHandler == null)
            return;

        // Only the message and timestamp are carried over to the outgoing log arguments.
        var args = new LogEventArgs
        {
            Message = e.Message,
            TimeStamp = e.TimeStamp
        };
        logMessageHandler(this, args);
    }

    private void Comm_SniffingEvent(object sender, DaliCommunicationModule.SniffingEventArgs e)
    {
        var args = new SniffingDataEventArgs
        {
            Data = e.Data,
            ErrorCode = e.ErrorCode,
            ErrorMessage = e.ErrorMessage,
            TimeStamp = e.TimeStamp,
            IsAnswer = e.IsAnswer,
            FrameTimeStamp = e.FrameTimeStamp,
            CommandId = e.CommandId,
            CommandName = e.CommandName,
            CommandType = e.CommandType,
            CommandAddress = e.CommandAddress
        };
        // Unlike the other forwarders, the event args are built before the null check, which is
        // inside RaiseSniffingDataEvent.
        RaiseSniffingDataEvent(args);
    }

    private void Comm_DiscoverEvent(object sender, DaliCommunicationModule.DiscoverEventArgs e)
    {
        if (CommissioningStatusEvent == null)
            return;
        // Forwards discovery progress as a status message together with the device count from the
        // event.
        CommissioningStatusEvent(this, new DiscoverStatusEventArgs(e.StatusMessage, e.NumberOfDevicesFound));
    }

    private void RaiseSniffingDataEvent(SniffingDataEventArgs args)
    {
        // The sniffing data is dropped when no handler is attached.
        if (sniffingDataHandler == null)
            return;
        sniffingDataHandler(this, args);
    }

    #endregion
}
