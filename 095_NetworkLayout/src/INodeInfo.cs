using System.Data;

namespace NetworkLayout
{
    /// <summary>
    /// Protocol specific information of a <see cref="NetworkNode"/>.
    /// </summary>
    public interface INodeInfo
    {
        bool PropertiesRead { get; set; }

        int? FirmwareRevision { get; set; }

        int? FamilyType { get; set; }

        byte[] TwelveNumberedCode { get; set; }

        DeviceType DeviceType { get; set; }

        UidType UidType { get; set; }

        string DeviceIdentifier { get; set; }

        string FirmwareReleaseLevel { get; set; }

        DataTable GetProperties();

        string GetDisplayableHardwareVersion();

        string GetDisplayableFirmwareVersion();

        string GetDisplayableTwelveNumberedCode();

        string GetDisplayableDeviceType();

        string GetDisplayableDeviceIdentifier();

        string GetDisplayableFirmwareReleaseLevel();
    }
}
