namespace Utility.IO
{
    using System.Collections.Generic;

    /// <summary>
    /// Detects Zigbee USB sticks and maps them to their COM ports.
    /// </summary>
    public interface IZigbeeUsbDeviceDetector : IUsbDeviceDetector
    {
        bool IsComportInUseByUsbDevices(string comPort);

        List<string> GetListOfComPortsInUseByConnectedUsbDevices();

        string GetSerialNumberOfUsbDeviceByComPort(string comPort);
    }
}
