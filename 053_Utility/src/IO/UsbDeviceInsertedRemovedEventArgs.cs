/*
 * Event data that carries one UsbDevice, set once in the constructor and exposed read-only
 * afterwards.
 */
namespace Utility.IO
{
    using System;

    public class UsbDeviceInsertedRemovedEventArgs : EventArgs
    {
        private readonly UsbDevice _usbDevice;

        public UsbDeviceInsertedRemovedEventArgs(UsbDevice usbDevice)
        {
            _usbDevice = usbDevice;
        }

        public UsbDevice UsbDevice => _usbDevice;
    }
}
