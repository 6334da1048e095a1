/*
 * Implements the communication-handler side of the commissioning service on top of the shared
 * `_comm` object. Per-node setup and teardown send fixed command sequences and report the outcome
 * through status events. `Send` turns a `CommunicationMessage` into a read, write, power-supply or
 * command call. It converts memory bank numbers for bus-powered devices, maps the result code,
 * then enqueues the message and fires the received notification. Connected ports are collected
 * from the interface tree that the `Settings` getter builds.
 */
using System;
using System.Linq;
using System.Threading;
using NetworkLayout;
using CommLayerInterface;
using DaliCommunicationModule;
using Utility;

internal sealed partial class CommissioningService :
    ICommissioning,
    ICommunicationInterface,
    ICommHandler,
    IDisposable,
    ISniffer,
    ICommInitialization,
    IAddressing,
    IDaliDiscover,
    IDaliSettings,
    IGrouping,
    INodeProperties,
    IRevealing
{
    public event EventHandler<SniffingDataEventArgs> SniffingDataEvent
    {
        add
        {
            // Lock-free subscribe: combine into a new delegate and swap it in only if the field
            // still holds the value read; if another thread changed it meanwhile, retry with that
            // newer value.
            EventHandler<SniffingDataEventArgs> current = sniffingDataHandler;
            EventHandler<SniffingDataEventArgs> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<SniffingDataEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref sniffingDataHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            // Same compare-and-swap loop as subscribe; removing a handler that is not subscribed
            // leaves the list as it was and the loop still ends.
            EventHandler<SniffingDataEventArgs> current = sniffingDataHandler;
            EventHandler<SniffingDataEventArgs> previous;
            do
            {
                previous = current;
                var reduced = (EventHandler<SniffingDataEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref sniffingDataHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    public event EventHandler DeviceInitDone
    {
        add
        {
            EventHandler current = deviceInitDoneHandler;
            EventHandler previous;
            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref deviceInitDoneHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler current = deviceInitDoneHandler;
            EventHandler previous;
            do
            {
                previous = current;
                var reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref deviceInitDoneHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    #region ICommHandler implementation

    public CommunicationSetting Settings
    {
        // Built anew on every read, so `GetConnectedPorts` triggers a fresh build each time.
        get { return BuildCommunicationSetting(); }
        set { ApplySelectedInterface(value); }
    }

    public bool SniffingAvailable
    {
        get { return _comm.SniffingAvailable; }
    }

    public bool AbortInitializationSupported
    {
        get { return false; }
    }

    /// <summary>
    /// Never asks for user action; both outputs are always empty.
    /// </summary>
    public bool InitializationRequiresUserAction (NetworkNode node, out string header, out string text)
    {
        header = string.Empty;
        text   = string.Empty;
        return false;
    }

    /// <summary>
    /// Every node is reported as needing initialization.
    /// </summary>
    public bool InitializationRequired(NetworkNode node)
    {   
        return true;
    }

    public void InitializeCommunication(NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true)
    {
        // Both casts use `as`: a node whose address is not a `DaliAddress` gets a failed status
        // and no bus traffic.
        var address = node.Address as DaliAddress;
        var deviceNode = node as DeviceNode;
        if (address == null)
        {
            RaiseStatusChanged(false);
            return;
        }

        // Nodes that are not `DeviceNode`s, or whose device types include the constant type, get
        // this command twice in a row.
        if (deviceNode == null || deviceNode.DeviceType.Contains((DeviceType)NumericConstants.Get(4)))
        {
            _comm.CommandSend(address.Address, NumericConstants.Get(5), 0);
            _comm.CommandSend(address.Address, NumericConstants.Get(5), 0);
        }
        else if (IsLcpDevice(deviceNode))
        {
            // For LCP devices a one-byte read at bank 0, address 0 replaces the doubled command;
            // other device nodes get neither.
            _comm.Read(address.Address, 0, 0, 1);
        }

        // The factory-mode pair is optional, but the DTR reset below always runs.
        if (setFactoryMode)
        {
            _comm.CommandSend(address.Address, NumericConstants.Get(6), (byte)NumericConstants.Get(7));
            _comm.CommandSend(address.Address, NumericConstants.Get(8), 0);
        }
        _comm.ResetDtr();

        // For virtual devices with an unknown bank type, the type is derived from the first item
        // of the supported DALI version read back from the device.
        if (deviceNode != null && deviceNode.IsVirtualDevice && !deviceNode.IsMemorybankTypeKnown)
        {
            deviceNode.MemorybankType = MemoryBankTypeMapper.MapMemorybankType(DaliDeviceInfoReader.ReadSupportedDaliVersion(deviceNode, _comm).Item1);
        }

        // Success is raised without checking any of the send or read results above.
        RaiseStatusChanged(true);
    }

    public void FinalizeCommunication(NetworkNode node)
    {
        var address = node.Address as DaliAddress;

        if (address == null)
        {
            RaiseSecondaryStatusChanged(false);
            return;
        }

        // Sent twice, as in initialization; a non-DALI address only raises a failed secondary
        // status.
        _comm.CommandSend(address.Address, NumericConstants.Get(9), 0);
        _comm.CommandSend(address.Address, NumericConstants.Get(9), 0);
        RaiseSecondaryStatusChanged(true);
    }

    public void AbortInitialization()
    {
    }

    public void Send(CommunicationMessage message)
    {
        CommunicationData data = default(CommunicationData);
        byte deviceAddress = 0;
        bool memoryBankShift = false;

        // The power-supply message type reads no device address, so its node needs no
        // `DaliAddress`. Every other type casts directly and throws if the address is of another
        // kind.
        if ((int)message.Type != NumericConstants.Get(10))
        {
            deviceAddress = ((DaliAddress)message.Node.Address).Address;
        }

        // For bus-powered devices `DC` is always converted. It is converted back at the end only
        // when byte 1 of its big-endian form was non-zero.
        if (message.Node is DeviceNode deviceNode && IsDaliBusPowered(deviceNode))
        {
            if (Conversion.ToBigEndianByteArray(message.DC)[1] != 0)
            {
                memoryBankShift = true;
            }
            message.DC = MemoryBankConverter.ConvertMemorybankNumber(message.DC, true, deviceNode.SupportsSubMemoryBanks);
        }

        MessageType type = message.Type;
        if ((int)type == NumericConstants.Get(11))
        {
            data = _comm.Read(deviceAddress, message.DC, message.Addr, message.NrOfBytes);
            message.Data = data.Data;
            message.TimeStamp = DateTime.Now;
        }
        else if ((int)type == NumericConstants.Get(4))
        {
            data = _comm.Write(deviceAddress, message.DC, message.Addr, message.Data);
            message.TimeStamp = DateTime.Now;
        }
        else if ((int)type == NumericConstants.Get(10))
        {
            ControlPowerSupply(message);
            data = new CommunicationData(CommunicationResult.Success, null);
        }
        else
        {
            // A message without data sends 0 as the parameter. Only the first command byte and the
            // first data byte go on the bus.
            byte[] commandData = message.Data ?? new byte[1];
            data = _comm.CommandSend(deviceAddress, message.Cmd[0], commandData[0]);
            message.Data = data.Data;
            message.TimeStamp = DateTime.Now;
        }

        // Results without an explicit mapping, including any added later, become `Fail`.
        switch (data.Result)
        {
            case CommunicationResult.Success:
                message.Result = Result.Success;
                break;
            case CommunicationResult.NoDataAvail:
                message.Result = (Result)NumericConstants.Get(12);
                break;
            case CommunicationResult.Collision:
                message.Result = (Result)NumericConstants.Get(13);
                break;
            default:
                message.Result = Result.Fail;
                break;
        }

        if (memoryBankShift)
        {
            // Restores the caller's bank numbering using the node's own sub-bank support before
            // the message is queued.
            message.DC = MemoryBankConverter.ConvertMemorybankNumber(message.DC, false, message.Node.SupportsSubMemoryBanks);
        }

        // Queued before the notification fires, so listeners can already find the message.
        Enqueue(message);
        FireMessageReceived();
    }

    public Commands GetCommands()
    {
        return _comm.GetCommands();
    }

    public bool IsUsbInterfaceDetected()
    {
        return _comm.IsUsbInterfaceDetected();
    }

    public ItemValue[] GetConnectedPorts()
    {
        ItemValue[] ports = new ItemValue[0];
        // Follows a fixed path through the first entry of each level and assumes every level has
        // at least one.
        ItemValue[] interfaces = Settings.Groups[0].Values[0].Items[0].Items[0].Items;
        for (int i = 0; i < interfaces.Length; i++)
        {
            ItemValue itemValue = interfaces[i];
            // A leaf interface is itself a port. Otherwise only its first child's items are taken.
            // For example, interfaces [A (no items), B (child with p1, p2)] give [A, p1, p2].
            if (itemValue.Items == null)
            {
                ports = ports.Concat(new[] { itemValue }).ToArray();
            }
            else
            {
                ports = ports.Concat(itemValue.Items[0].Items).ToArray();
            }
        }
        return ports;
    }

    #endregion
}
