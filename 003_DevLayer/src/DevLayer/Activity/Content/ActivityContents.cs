using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

namespace DevLayer.Activity.Content
{
    /// <summary>
    /// What <see cref="IdentifyDeviceActivity"/> reads from and writes to the workflow storage.
    /// </summary>
    public interface IIdentifyDeviceActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; }

        CommType CommunicationType { get; }

        /// <summary>
        /// The address the DALI scan is sent to; null scans every device.
        /// </summary>
        byte? CommunicationAddress { get; }

        IDeviceLayer DevLayer { get; }

        bool CommissionAll { get; }

        bool MultipleDeviceConfiguring { get; }

        /// <summary>
        /// The products the current profile supports; null accepts every device.
        /// </summary>
        SupportedDevicesCollection SupportedDevicesCollection { get; }

        /// <summary>
        /// Device names with the version that is not supported.
        /// </summary>
        IDictionary<string, string> UnsupportedDevices { get; }

        IDevice ReadDevice { get; set; }

        IDevice WriteDevice { get; set; }
    }

    /// <summary>
    /// What the initialize and finalize communication activities read from and write to the workflow storage.
    /// </summary>
    public interface IInitializeFinalizeCommunicationActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; }

        CommType CommunicationType { get; }

        ReadWriteStatus ReadWriteStatus { get; }

        bool EnableDeviceSideAuthentication { get; }

        IDevice WriteDevice { get; }

        List<ushort> InvalidDirtyBitsMemoryBanks { get; set; }

        List<string> UniqueDeviceIds { get; }

        uint BatchProgress { get; set; }
    }

    /// <summary>
    /// What the wait-for-device activities read from and write to the workflow storage.
    /// </summary>
    public interface IWaitForDeviceActivityBaseContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; }

        CommType CommunicationType { get; }

        void SetStepResult(string step, object result);
    }

    /// <summary>
    /// What <see cref="IdenticalDeviceComparisonActivity"/> reads from the workflow storage.
    /// </summary>
    public interface IIdenticalDeviceComparisonActivityContent : IActivityContent
    {
        IDeviceLayer DevLayer { get; }

        bool CommissionAll { get; }

        bool MultipleDeviceConfiguring { get; }

        bool WriteAndVerify { get; }
    }

    /// <summary>
    /// What <see cref="LogDevicePropertiesActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ILogDevicePropertiesActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; }

        IDeviceLayer DevLayer { get; }

        bool IdentifyOnly { get; }
    }

    /// <summary>
    /// What the set and reset access level activities read from the workflow storage.
    /// </summary>
    public interface IAccessLevelActivityContent : IActivityContent
    {
        IDevice ReadDevice { get; }
    }

    /// <summary>
    /// What <see cref="CheckIfDevicePresentActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ICheckIfDevicePresentActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; }
    }

    /// <summary>
    /// What <see cref="ResetShortAddressActivity"/> reads from the workflow storage.
    /// </summary>
    public interface IResetShortAddressActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; }

        IDevice ReadDevice { get; }

        bool CommissionAll { get; }
    }
}
