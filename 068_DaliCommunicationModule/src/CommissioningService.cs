/*
 * Provides DALI commissioning and related device services by passing each request to an injected
 * IDaliCommunicationModule. The constructor subscribes this service to the module's commissioning,
 * discovery, logging and sniffing events and then calls ResetCancellationToken. Each commissioning
 * method runs its module call synchronously, gathers the returned short addresses and passes them
 * to RaiseCommissioningDone. The status is Failure if cancellation was requested by the time that
 * call returned, even when devices were commissioned. The class also holds per-event handler
 * fields and protocol constants for commands, groups and memory-bank reads.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using CommLayerInterface;
using DaliCommunicationModule;
using DatabaseHandler;
using Utility;
using Utility.EventArgs;

internal sealed partial class CommissioningService : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    private const string DALI_BUSTER2 = "DALI_BUSTER2";

    private readonly List<string> _lcpDevices = new List<string>
    {
        "LCP210_16",
        "LCP210_48",
        "LCP210_70_225_E",
        "LCP210_70_225_I",
        "LCP210_220_1000_E",
        "LCP210_220_1000_I",
        "LCP210_100_400_E",
        "LCP210_100_400_I",
        "LCP210_100_120_DIM",
        "LCP210_220_240_DIM"
    };

    private readonly IMemoryBanksDatabaseHandler _memoryBanksDatabaseHandler;
    private const int INITIALISE = 258;
    private const int TERMINATE = 256;
    private const int SET_OPERATING_MODE = 35;
    private const int SET_DTR = 257;
    private const int STORE_DTR_AS_SHORT_ADDRESS = 0x80;
    private readonly IDaliCommunicationModule _comm;
    private const byte BROADCAST_ADDRESS = 0xFF;
    const int MAX_CHANNELS = 64;
    const int MAX_GROUPS = 16;
    private readonly Queue<CommunicationMessage> _messageQueue = new Queue<CommunicationMessage>();

    /// <summary>
    /// The token is read after every commissioning call, so a cancellation requested at any moment
    /// before that check turns the whole result into Failure.
    /// </summary>
    private System.Threading.CancellationTokenSource _cancellationSource;
    private System.Threading.CancellationToken _cancellationToken;

    private EventHandler<StatusEventArgs> commFinalizationDoneHandler;
    private EventHandler messageReceivedHandler;
    private EventHandler<StringEventArgs> updateProgressHandler;
    private EventHandler<ConnectionEventArgs> connectionStatusChangedHandler;
    private EventHandler<CommLayerInterface.LogEventArgs> logMessageHandler;
    private EventHandler<SniffingDataEventArgs> sniffingDataHandler;
    private EventHandler deviceInitDoneHandler;
    private EventHandler<ResultEventArgs> allAddressesResetHandler;
    private EventHandler<ResultEventArgs> addressResetHandler;
    private EventHandler<ResultEventArgs> addressSetHandler;
    private EventHandler<DiscoverStatusEventArgs> discoverStatusHandler;
    private EventHandler<ScanByShortAddressEventArgs> scanByShortAddressEvent;
    private EventHandler<ScanByRandomAddressAndCommissionEventArgs> randomAddressScanHandler;
    private EventHandler<ScanSingleDeviceAndCommissionEventArgs> scanSingleDeviceEvent;
    private EventHandler<BooleanResultEventArgs> completeResetDoneHandler;
    private EventHandler<NetworkStatusEventArgs> networkStatusCheckDone;
    private EventHandler<ResultEventArgs> groupingCompleted;
    private EventHandler<ResultEventArgs> commandCompleted;
    private EventHandler<ResultEventArgs> addressingCompleted;
    private EventHandler<ResultEventArgs> groupRemovedHandler;
    private EventHandler<EventArgs> nodePropertiesChangedHandler;

    public void CommissionSingleDevice()
    {
        // The list starts empty, so a null response from the module leaves it empty and the event
        // still receives a list.
        List<byte> commissionedDevice = new List<byte>();

        byte? response = _comm.CommissionSingleDevice();

        if (response != null)
            commissionedDevice.Add((byte) response);

        // Cancellation is checked only after the module returns, so the device gathered so far is
        // still reported, just with Failure status.
        if (_cancellationToken.IsCancellationRequested)
            RaiseCommissioningDone(commissionedDevice, CommissioningStatus.Failure);
        else
            RaiseCommissioningDone(commissionedDevice, CommissioningStatus.Success);
    }
    public event EventHandler<CommissioningResultEventArgs> CommissioningDone;

    public void CommissionAllDevices()
    {
        // The call blocks until the module finishes, and the module's own list is handed on to the
        // event.
        List<byte> commissionedDevices = _comm.CommissionAllDevices();

        if (_cancellationToken.IsCancellationRequested)
            RaiseCommissioningDone(commissionedDevices, CommissioningStatus.Failure);
        else
            RaiseCommissioningDone(commissionedDevices, CommissioningStatus.Success);
    }

    public void CommissionUncommissionedDevices()
    {
        List<byte> commissionedDevices = _comm.CommissionUncommissionedDevices();
        
        if (_cancellationToken.IsCancellationRequested)
            RaiseCommissioningDone(commissionedDevices, CommissioningStatus.Failure);
        else
            RaiseCommissioningDone(commissionedDevices, CommissioningStatus.Success);
    }

    public void CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses)
    {
        // The given short addresses go straight to the module, with no null, duplicate or range
        // check at this level.
        List<byte> commissionedDevices =
            _comm.CommissionUncommissionedDevicesAndDevicesOnShortAddress((shortAddresses));

        if (_cancellationToken.IsCancellationRequested)
            RaiseCommissioningDone(commissionedDevices, CommissioningStatus.Failure);
        else
            RaiseCommissioningDone(commissionedDevices, CommissioningStatus.Success);
    }

    public event EventHandler<DiscoverStatusEventArgs> CommissioningStatusEvent;

    /// <summary>
    /// Switches the peripherals power supply on or off
    /// </summary>
    public void SwitchPowerSupply(bool powerSupplyOn)
    {
        // The on/off flag is forwarded unchanged and nothing is returned or raised here.
        _comm.SwitchPowerSupply(powerSupplyOn);
    }

    /// <summary>
    /// Can the driver communicate with this node?
    /// </summary>
    public bool CanCommunicateWithNetworkNode(NetworkLayout.NetworkNode node)
    {
        // Any non-null node counts as reachable; no property of the node is inspected.
        return node != null;
    }

    /// <summary>
    /// Get the supported features of the virtual device for this driver
    /// </summary>
    public VirtualDeviceProperties GetVirtualDeviceProperties()
    {
        // All six capability flags are set to true regardless of the connected hardware.
        return new VirtualDeviceProperties(true, true, true, true, true, true);
    }

    public CommissioningService(IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler, IDaliCommunicationModule commModule)
    {
        _memoryBanksDatabaseHandler = memoryBanksDatabaseHandler;
        _comm = commModule;

        // Subscriptions are added once per instance and are made before the token reset, and
        // nothing in this constructor removes them.
        _comm.OnCommissioningEvent += Comm_DiscoverEvent;
        _comm.OnDiscoverEvent += OnDiscoverStatus;
        _comm.OnLoggingEvent += Comm_LoggingEvent;
        _comm.OnSniffingDataEvent += Comm_SniffingEvent;

        ResetCancellationToken();
    }

    public event EventHandler<StatusEventArgs> CommInitializationDone;

    /// <summary>
    /// Two group queries split the sixteen groups into two sets of eight, matching
    /// NUMBER_OF_GROUPS.
    /// </summary>
    const int QUERY_GROUPS_0_7 = 0xC0;
    const int QUERY_GROUPS_8_15 = 0xC1;
    const int QUERY_CONTROL_GEAR = 0x91;
    const int NUMBER_OF_GROUPS = 16;
    /// <summary>
    /// 0x40 through 0x4F gives 16 consecutive group addresses, one per group in NUMBER_OF_GROUPS.
    /// </summary>
    const byte GROUP_0_ADDRESS = 0x40;
    const byte GROUP_15_ADDRESS = 0x4F;        

    /// <summary>
    /// Memory bank 0 offsets and field lengths: the hardware version is read as 2 bytes, and the
    /// serial number as 4 bytes or as 8 bytes for the ED2 length.
    /// </summary>
    const byte MB0 = 0x00;
    const byte MB_ADDRESS_SERIALNUMBER = 0x0B;
    const byte MB_ADDRESS_HARDWAREVERSION = 0x13;
    const byte HARDWAREVERSION_LENGTH = 2;
    const byte SERIALNUMBER_LENGTH = 4;
    const byte SERIALNUMBER_LENGTH_DALI_ED2 = 8;

    const ushort MB_CONTROLS_PRODUCT_IDENTIFICATION = 0x6432; //MB 0x64 (MB100). Address: 0x32 (50)
    /// <summary>
    /// These major and minor values are paired with the product identification location above.
    /// </summary>
    const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 0x01;
    const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 0x45;
}
