namespace Utility.IO
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Watches for one USB device (by vendor and product id) being plugged in or out.
    /// </summary>
    public interface IUsbDetector : IDisposable
    {
        event EventHandler UsbDeviceInserted;

        event EventHandler UsbDeviceRemoved;

        List<string> GetComPortsForUsbDevice();

        bool IsConnected();

        bool ComportMatchesDevice(string port);
    }
}
