using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace DeviceLayerInterface
{
    /// <summary>
    /// A connected or virtual device as the application and feature layers see it.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Raised when the device values are loaded, also when the load was aborted.
        /// </summary>
        event EventHandler DeviceInitializedEvent;

        event EventHandler<DataChangedEventArgs> DiagnosticsReadDone;

        event EventHandler AccessLevelSet;

        event EventHandler<StatusEventArgs> CommInitializationDone;

        event EventHandler<StatusEventArgs> CommFinalizationDone;

        event EventHandler FinalizeMemorybankWriteDone;

        NetworkNode Node { get; }

        string DisplayName { get; }

        string Version { get; }

        string TwelveNC { get; }

        /// <summary>
        /// The device's MB file content; null or empty when the device has none.
        /// </summary>
        string MbContent { get; }

        List<IFeatureSettings> Features { get; }

        string DiagnosticsFileContent { get; }

        IDeviceProperties DeviceProperties { get; }

        void AbortLoadDevices();

        void SetDeviceNode(DeviceNode node);

        bool HasFeature(string featureId, int? featureIdExtension = null);

        string GetFeatureScriptId(string featureId, int? featureIdExtension = null);

        [Obsolete("Only used for legacy diagnostics")]
        IList<DiagnosticsLegacyValue> GetDiagnosticsStructure();

        [Obsolete("Only used for legacy diagnostics")]
        void LoadDiagnosticsValues(IList<DiagnosticsLegacyValue> structure);

        void SetAccessLevelsInAccessControl();

        void SetDefaultAccessLevel();

        void LoadDeviceValues(bool isAborted);

        void InitializeCommunication(ReadWriteStatus status, List<ushort> featuresToWrite = null, List<ushort> writableMemoryBanks = null);

        void FinalizeCommunication();

        void FinalizeMemorybankWrite();

        bool FinalizeMemorybankWriteRequired();
    }
}
