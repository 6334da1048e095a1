using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility;

namespace DeviceLayerInterface
{
    /// <summary>
    /// The devices found on the current communication channel and the one selected among them.
    /// </summary>
    public interface IDeviceLayer
    {
        event EventHandler DevicesLoaded;

        IMemoryBankLoader MemBankLoader { get; }

        /// <summary>
        /// The device selected on the current channel, or null.
        /// </summary>
        IDevice SelectedDevice { get; }

        void LoadDevices(NetworkNode rootNode, ApplicationProfile applicationType);

        void ClearDevices();

        List<IDevice> GetPhysicalDevices();
    }
}
