using NetworkLayout;

namespace NfcCommunication
{
    /// <summary>
    /// Fills in a device's name, version and type from its identification memory bank
    /// (DeviceInfoLoader).
    /// </summary>
    internal interface IProductIdentificationReader
    {
        void ReadDeviceDetails(DeviceNode device);
    }
}
