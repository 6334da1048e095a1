using System;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;

namespace DaliCommunicationModule
{
    /// <summary>
    /// The DALI communication stack as the handler uses it: the selected interface, commands and
    /// memory banks of the devices on the bus, discovery, commissioning and sniffing.
    /// </summary>
    public interface IDaliCommunicationModule
    {
        #region Events

        event EventHandler<LoggingEventArgs> OnLoggingEvent;

        event EventHandler<SniffingEventArgs> OnSniffingDataEvent;

        event EventHandler<DiscoverEventArgs> OnDiscoverEvent;

        event EventHandler<DiscoverEventArgs> OnCommissioningEvent;

        #endregion Events

        #region Properties

        String SelectedInterface { get; set; }

        Boolean IsConnected { get; }

        bool SniffingAvailable { get; }

        bool PowerSwitchable { get; }

        #endregion Properties

        #region Methods

        void ShowSettingsWindow();

        Dictionary<String, String> GetAvailableInterfaces();

        Dictionary<String, String> GetAvailablePorts(String daliInterface);

        void Connect();

        void Disconnect();

        CommunicationData CommandSend(byte shortAddress, int cmdId, byte data);

        CommunicationData Read(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes);

        CommunicationData Write(byte shortAddress, ushort memoryBank, byte address, byte[] data);

        void ResetDtr();

        NumberOfDevices ScanByRandomAddress(Byte customAddress = 0xFF);

        DiscoveredDevices ScanByShortAddress(CancellationToken cancellationToken);

        byte? ScanSingleDeviceByShortAddress(CancellationToken cancellationToken);

        byte? CommissionSingleDevice();

        List<byte> CommissionAllDevices();

        List<byte> CommissionUncommissionedDevices();

        List<byte> CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses);

        bool CompleteReset();

        Commands GetCommands();

        bool StartSniffing();

        void StopSniffing();

        void SwitchPowerSupply(Boolean on);

        String GetApplication();

        String GetApplicationUniqueId(int? id = null);

        String GetVersion();

        Byte? GetHardwareVersion();

        void Blink(Byte shortAddress);

        CommunicationData RemoveFromGroup(Byte shortAddress, Int32 groupNumber);

        CommunicationData AddToGroup(Byte shortAddress, Int32 groupNumber);

        void SetGlitchFilter(bool enabled);

        bool IsUsbInterfaceDetected();

        #endregion Methods
    }
}
