using System;
using Utility;
using NetworkLayout;
using NfcCommunication;

/// <summary>
/// Handles the connection and communication
/// </summary>
internal class DeviceDiscoverer : INfcDiscover
{
    const int RF_BLOCK_ADDRESS_SECTOR_1 = 32;
    const int HEADER_VERSION_V1 = 1;

    private readonly INfcAdapter _adapter;
    private readonly IProductIdentificationReader _identification;
    private DeviceNode _device;

    /// <summary>
    /// Event that is raised when a discover operation has finished
    /// </summary>
    public event System.EventHandler DiscoverFinished;

    /// <summary>
    /// Event that is raised when a identify operation has finished
    /// </summary>
    public event System.EventHandler IdentifyFinished;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceDiscoverer"/> class.
    /// </summary>
    /// <param name="adapter">Adapter used for connection</param>
    /// <param name="identification">Identification of modules</param>
    internal DeviceDiscoverer(INfcAdapter adapter, IProductIdentificationReader identification)
    {
        _adapter = adapter;
        _identification = identification;
    }

    /// <summary>
    /// Scan for connectable modules (nodes) in the c-list.
    /// </summary>
    /// <param name="rootNode">Root node of the network layout</param>
    /// <exception cref="System.ArgumentException">If the root node has an unsupported type.</exception>
    /// <remarks>Raises <see cref="DiscoverFinished"/> after discover is complete (successfully or not).</remarks>
    public void ReadDeviceInfo(NetworkNode rootNode)
    {
        rootNode.ClearNodes();

        var protocolType = rootNode.Type;
        if ((int)protocolType != NfcNativeConstants.Get(8))
        {
            throw new ArgumentException(Strings.LocalizedText13);
        }

        var isReaderConnected = _adapter.IsReaderConnected();
        if (!isReaderConnected)
        {
            OnDiscoverDone();
            return;
        }

        if (!_adapter.IsTagInField())
        {
            OnDiscoverDone();
            return;
        }

        _device = new DeviceNode((ProtocolType)NfcNativeConstants.Get(8));
        byte[] sectorData;
        ResultValue readResult;

        _device.Address = new NullAddress();
        _device.Name = Strings.LocalizedText22;
        _device.NodeInfo = new NfcNodeInfo();
        _device.MemorybankType = (MemorybankType)NfcNativeConstants.Get(6);
        readResult = _adapter.ReadBlock(NfcNativeConstants.Get(RF_BLOCK_ADDRESS_SECTOR_1), out sectorData);

        if (readResult == ResultValue.Success)
        {
            if (sectorData[NfcNativeConstants.Get(4)] == NfcNativeConstants.Get(4))
                _device.MemorybankType = (MemorybankType)NfcNativeConstants.Get(4);
        }

        rootNode.AddNode(_device);

        OnDiscoverDone();
    }

    /// <summary>
    /// Identifies device node.
    /// </summary>
    /// <remarks>
    /// Raises <see cref="IdentifyFinished"/> after identify is complete (successfully or not). 
    /// Use <see cref="DeviceNode.IsIdentified">IsIdentified</see> to check the result.
    /// </remarks>
    public void Identify()
    {
        var dn = this._device;
        if (dn is null)
        {
            OnIdentifyDone();
            return;
        }

        _identification.ReadDeviceDetails(_device);

        // ...and raise the event
        OnIdentifyDone();
    }

    /// <summary>
    /// Raises the <see cref="DiscoverFinished"/> event.
    /// </summary>
    /// <remarks>Raises the <see cref="DiscoverFinished"/> event.</remarks>
    private void OnDiscoverDone()
    {
        var handler = DiscoverFinished;
        if (!(handler is null))
        {
            handler(this, new EventArgs());
        }
    }

    /// <summary>
    /// Raises the <see cref="IdentifyFinished"/> event.
    /// </summary>
    /// <remarks>Raises the <see cref="IdentifyFinished"/> event.</remarks>
    private void OnIdentifyDone()
    {
        var handler = IdentifyFinished;
        if (!(handler is null))
        {
            handler(this, new EventArgs());
        }
    }
}
