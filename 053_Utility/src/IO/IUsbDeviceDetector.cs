namespace Utility.IO
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Keeps the list of connected USB devices of one vendor and product id.
    /// </summary>
    public interface IUsbDeviceDetector : IDisposable
    {
        event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceInserted;

        event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceRemoved;

        int VendorId { get; }

        int ProductId { get; }

        string VendorIdAsString { get; }

        string ProductIdAsString { get; }

        bool IsUsbDeviceConnected(UsbDevice usbDevice);

        void AddConnectedUsbDevices(List<UsbDevice> listOfUsbDevices);

        void InvokeUsbDeviceInserted(UsbDevice usbDevice);

        void InvokeUsbDeviceRemoved(UsbDevice usbDevice);
    }
}
