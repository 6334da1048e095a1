using System;
using System.Collections.Generic;
using System.Threading;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeaturesHandler.Export
{
    /// <summary>
    /// Shows the text of the device being exported and how many are left.
    /// </summary>
    public delegate void UpdateDeviceLabelDelegate(string label);

    /// <summary>
    /// Where a device is in an export run. The two export handlers name the same states in two
    /// ways, so those names share one value.
    /// </summary>
    public enum ExportProcessState
    {
        WaitingForExport,
        Exporting,
        ExportDone,
        Failed,

        Wait = WaitingForExport,
        Exported = ExportDone,
        Error = Failed
    }

    /// <summary>
    /// Whether an export handler can export a device.
    /// </summary>
    public enum ExportSupportedState
    {
        Supported,
        NotSupported
    }

    /// <summary>
    /// Exports data of many devices, one after the other, on its own thread.
    /// </summary>
    public interface IExportHandler
    {
        event EventHandler ActionFinished;

        bool IsExporting { get; set; }

        int ActionExecutionTryCount { get; set; }

        void AddDevice(IDevice device);

        void ClearDevices();

        void Export(UpdateDeviceLabelDelegate updateDeviceLabel, CancellationToken cancellationToken);

        void ExportClosing();
    }

    /// <summary>
    /// A device in an export run, with its selection, state and exported data.
    /// </summary>
    public interface IExportDevice
    {
        IDevice Device { get; }

        bool IsInUpdateMode { get; }

        bool Selected { get; set; }

        bool DeviceFailed { get; set; }

        ExportSupportedState SupportedState { get; set; }

        ExportProcessState ExportState { get; set; }

        List<SerializedFeatureItemData> ExportData { get; set; }
    }

    /// <summary>
    /// The devices an export handler works on, as the export view shows them.
    /// </summary>
    public interface IExportViewModel
    {
        List<IExportDevice> Devices { get; }

        void AddSelectedDevice(IExportDevice device);

        void ClearSelectedDevices();
    }

    public class ExportDevice : IExportDevice
    {
        public ExportDevice(IDevice device)
        {
            Device = device;
        }

        public IDevice Device { get; }

        /// <summary>
        /// A device in update mode runs its boot loader and has no features to read.
        /// </summary>
        public bool IsInUpdateMode => Device.Node is DeviceNode node && node.IsInUpdateMode;

        public bool Selected { get; set; }

        public bool DeviceFailed { get; set; }

        public ExportSupportedState SupportedState { get; set; }

        public ExportProcessState ExportState { get; set; }

        public List<SerializedFeatureItemData> ExportData { get; set; }
    }
}
