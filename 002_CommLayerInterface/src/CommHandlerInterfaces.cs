using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility.EventArgs;

namespace CommLayerInterface
{
    /// <summary>
    /// A communication handler: one per channel (DALI, NFC...), registered in the communication
    /// manager. It connects to the interface, sends messages and reports each answer through
    /// MessageReceivedEvent and GetLastMessage. The capabilities it may also offer are the other
    /// interfaces of this file.
    /// </summary>
    public interface ICommHandler : IDisposable
    {
        event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        event EventHandler<LogEventArgs> LogMessageEvent;

        /// <summary>Raised once per answered message; the message is taken with GetLastMessage.</summary>
        event EventHandler MessageReceivedEvent;

        event EventHandler<StringEventArgs> UpdateProgress;

        CommunicationSetting Settings { get; set; }

        bool SniffingAvailable { get; }

        bool IsUsbInterfaceDetected();

        ItemValue[] GetConnectedPorts();

        bool FindSelectedPort(string selectedPort, string selectedInterface);

        ItemValue GetFirstConnectedInterface();

        ItemValue GetPortOfFirstConnectedInterface();

        bool CanCommunicateWithNetworkNode(NetworkNode node);

        VirtualDeviceProperties GetVirtualDeviceProperties();

        void Send(CommunicationMessage message);

        CommunicationMessage GetLastMessage();

        Commands GetCommands();

        List<string> GetDeviceAddresses();

        string GetApplication();

        string GetApplicationUniqueId();

        string GetVersion();

        byte? GetHardwareVersion();

        void ShowSettingsWindow();

        InterfaceConnectionStatus Connect();

        bool Disconnect();

        void AbortCommunication();

        ConnectionStatus GetConnectionStatus();

        CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port);
    }

    /// <summary>
    /// Marks a handler that drives a bus interface directly; no member is called through it.
    /// </summary>
    public interface ICommunicationInterface
    {
    }

    /// <summary>
    /// Wake-up and close of the communication with a node before and after reading or writing it.
    /// </summary>
    public interface ICommInitialization
    {
        event EventHandler<StatusEventArgs> CommInitializationDone;

        event EventHandler<StatusEventArgs> CommFinalizationDone;

        bool AbortInitializationSupported { get; }

        bool InitializationRequiresUserAction(NetworkNode node, out string header, out string text);

        bool InitializationRequired(NetworkNode node);

        void InitializeCommunication(NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true);

        void FinalizeCommunication(NetworkNode node);

        void AbortInitialization();
    }

    /// <summary>
    /// Giving the devices on the bus their short addresses.
    /// </summary>
    public interface ICommissioning
    {
        event EventHandler<CommissioningResultEventArgs> CommissioningDone;

        event EventHandler<DiscoverStatusEventArgs> CommissioningStatusEvent;

        event EventHandler DeviceInitDone;

        void CommissionSingleDevice();

        void CommissionAllDevices();

        void CommissionUncommissionedDevices();

        void CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses);

        void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node);

        void AbortCommissioning();

        bool AbortCommissioningSupported();
    }

    /// <summary>
    /// Scanning a DALI bus for devices, by short or random address.
    /// </summary>
    public interface IDaliDiscover
    {
        event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;

        event EventHandler<ScanByShortAddressEventArgs> ScanByShortAddressDone;

        event EventHandler<ScanByRandomAddressAndCommissionEventArgs> ScanByRandomAddressAndCommissionDone;

        event EventHandler<ScanSingleDeviceAndCommissionEventArgs> ScanSingleDeviceAndCommissionDone;

        event EventHandler<BooleanResultEventArgs> CompleteResetDone;

        event EventHandler DeviceInitDone;

        void ScanByRandomAddressAndCommission(byte customAddress = 0xFF);

        void ScanByShortAddress();

        void ScanSingleDeviceAndCommission();

        void CompleteReset();

        void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node);

        void AbortScan();

        bool AbortScanSupported();
    }

    /// <summary>
    /// Discovering and identifying the devices of a network.
    /// </summary>
    public interface IDiscover
    {
        event EventHandler<DiscoverResultEventArgs> DiscoveryDone;

        event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;

        event EventHandler<IdentifyResultEventArgs> IdentifyDone;

        event EventHandler<IdentifyStatusEventArgs> IdentifyStatusEvent;

        void Discover(NetworkNode node);

        void Identify(NetworkNode node);

        bool AbortDiscover();

        bool AbortIdentify();

        bool AbortSupported();
    }

    /// <summary>
    /// Setting and resetting the bus addresses of nodes.
    /// </summary>
    public interface IAddressing
    {
        event EventHandler<ResultEventArgs> AllAddressesReset;

        event EventHandler<ResultEventArgs> AddressReset;

        event EventHandler<ResultEventArgs> AddressSet;

        void ResetAllAddresses(NetworkNode rootNode);

        void ResetAddress(NetworkNode nodeToReset);

        void SetAddress(NetworkNode nodeToSet, NetworkAddress addressToSet);
    }

    /// <summary>
    /// Checking the state of a DALI network.
    /// </summary>
    public interface IDaliSettings
    {
        event EventHandler<NetworkStatusEventArgs> NetworkStatusCheckDone;

        void CheckNetworkStatus(NetworkNode node);
    }

    /// <summary>
    /// Reading a device's software version and device information.
    /// </summary>
    public interface IDeviceInfo
    {
        event EventHandler<StringEventArgs> SwVersionReturned;

        event EventHandler<DeviceInfoEventArgs> DeviceInfoReturned;

        void GetSoftwareVersion(NetworkNode node);

        void GetDeviceInfo(NetworkNode node);
    }

    /// <summary>
    /// Marking memory banks as to be written (dirty bytes) before a write session.
    /// </summary>
    public interface IDirtyBytes
    {
        bool DirtyBytesSupported();

        Result SetMemorybanksToWrite(NetworkNode node, List<ushort> memorybankIds, List<ushort> writableMemoryBanks);
    }

    /// <summary>
    /// Updating the firmware of the communication interface.
    /// </summary>
    public interface IFirmwareUpdate
    {
        event EventHandler<FirmwareUpdateProgressEventArgs> FirmwareUpdateProgress;

        event EventHandler<ResultEventArgs> FirmwareUpdated;

        void UpdateFirmware(string updateFile);

        bool FirmwareUpdateRequired();

        bool FallbackInstalled(string fallbackDirectory);

        bool InstallFallbackFlag(string fallbackFlagDirectory);
    }

    /// <summary>
    /// Reading and changing the group membership of devices.
    /// </summary>
    public interface IGrouping
    {
        event EventHandler<ResultEventArgs> GroupsQueried;

        event EventHandler<ResultEventArgs> DeviceAddedToGroup;

        event EventHandler<ResultEventArgs> DeviceRemovedFromGroup;

        event EventHandler<ResultEventArgs> GroupRemoved;

        bool QueryGroupsAllowed(NetworkNode node);

        bool QueryGroups(NetworkNode node);

        bool AddToNewGroup(NetworkNode network, NetworkNode device, GroupType type);

        bool AddToGroup(NetworkNode device, NetworkNode group);

        bool RemoveFromGroup(NetworkNode node, NetworkNode group);

        bool MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup);

        bool RemoveGroup(NetworkNode network, NetworkNode group);

        void ClearGroups(NetworkNode network);
    }

    /// <summary>
    /// Building a wireless network: scanning, opening, joining and removing devices.
    /// </summary>
    public interface INetworkBuilder
    {
        event EventHandler<ResultEventArgs> AreaScanned;

        event EventHandler<ResultEventArgs> DeviceAdded;

        event EventHandler<ResultEventArgs> DeviceJoined;

        event EventHandler<ResultEventArgs> NetworkClosed;

        event EventHandler<ResultEventArgs> DeviceRemoved;

        event EventHandler<AddedToNetworkEventArgs> AddedToOpenNetwork;

        void ScanArea(NetworkNode node);

        bool AbortScanAreaSupported();

        void OpenNetwork(NetworkNode node);

        void AddToNewNetwork(NetworkNode node);

        void AddToOpenNetwork(NetworkNode node);

        void AddToNetwork(NetworkNode node, NetworkNode destinationNetwork);

        void RemoveFromNetwork(NetworkNode device, NetworkNode networkToRemoveFrom);
    }

    /// <summary>
    /// Reading the identification properties of a node into its node info.
    /// </summary>
    public interface INodeProperties
    {
        event EventHandler<System.EventArgs> NodePropertiesChanged;

        void ReadNodeProperties(NetworkNode node);

        string GetUniqueChipId(NetworkNode node);

        bool SupportsPropertyReading(NetworkNode node);
    }

    /// <summary>
    /// Making a device show itself (e.g. blink).
    /// </summary>
    public interface IRevealing
    {
        bool Reveal(NetworkNode node);

        bool SupportsRevealing(NetworkNode node);
    }

    /// <summary>
    /// Listening to all traffic on the bus.
    /// </summary>
    public interface ISniffer
    {
        event EventHandler<SniffingDataEventArgs> SniffingDataEvent;

        void StartSniffer();

        void StopSniffer();
    }

    /// <summary>
    /// Choosing the universe of a DMX line.
    /// </summary>
    public interface IUniverse
    {
        List<int> GetUniverses();

        void ChangeUniverse(int? universe);
    }
}
