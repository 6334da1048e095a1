using System;
using System.Collections.Generic;
using IOLab.Dali;

namespace DaliCommunicationModule
{
    /// <summary>
    /// A handler of one kind of DALI interface. The communication module keeps a list of them and
    /// talks through the active one.
    /// </summary>
    internal abstract class DaliCommLayerBase
    {
        #region Events

        public abstract event EventHandler<LoggingEventArgs> LoggingEvent;

        public abstract event EventHandler<SniffingEventArgs> SniffingDataEvent;

        public abstract event EventHandler<DiscoverEventArgs> CommissioningEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this handler serves the selected interface.
        /// </summary>
        public abstract bool IsActive { get; }

        /// <summary>
        /// Gets a value indicating whether the interface is connected to the bus.
        /// </summary>
        public abstract bool IsConnected { get; }

        public abstract bool SnifferAvailable { get; }

        public abstract bool PowerSwitchAvailable { get; }

        public abstract string SelectedInterface { get; set; }

        #endregion Properties

        #region Methods

        public abstract CommLayerInterface.Commands GetCommands();

        public abstract void SelectInterface();

        public abstract Dictionary<string, string> GetAvailablePorts(string selectedInterface);

        public abstract Dictionary<string, string> GetInterfaceTypes();

        public abstract void ConnectDali();

        public abstract void DisconnectDali();

        public abstract DaliResults Read(byte shortAddress, IDaliObject cmd, ref byte data);

        public abstract DaliResults Write(byte shortAddress, IDaliObject cmd, byte data);

        public abstract bool StartSniffing();

        public abstract void ResetSniffingState();

        public abstract void SwitchPowerSupply(bool on);

        public abstract void SetRecordingFlag(bool on);

        public abstract string ReadSerialNumber();

        public abstract string GetSerialNumberById(int? id = null);

        public abstract string ReadDeviceString();

        public abstract byte? ReadDeviceByte();

        public abstract List<byte> CommissionDevices(bool keepShortAddress, bool automatic);

        public abstract List<byte> GetShortAddresses();

        public abstract bool IsUsbConnected();

        #endregion Methods
    }
}
