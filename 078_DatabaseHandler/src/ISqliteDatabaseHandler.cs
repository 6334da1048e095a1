using System;
using System.Collections.Generic;
using System.Data;

namespace DatabaseHandler
{
    /// <summary>
    /// Read access to the local device and feature database, as the device layer and the feature
    /// handler use it.
    /// </summary>
    public interface ISqliteDatabaseHandler : IDisposable
    {
        /// <summary>
        /// Opens the connection to the device database; throws FileNotFoundException when the file is missing.
        /// </summary>
        void ValidateDatabaseConnection();

        /// <summary>
        /// Gets the device identifier, version and data container file of a device.
        /// </summary>
        DataTable GetDeviceIdAndDataContainerFile(string deviceName, string version, string protocol);

        /// <summary>
        /// Gets whether the device supports traceability, OEM read-out protection and firmware update.
        /// </summary>
        void GetDeviceProperties(int deviceId, out bool supportsTraceability, out bool supportsOemReadoutProtection, out bool supportsFirmwareUpdate);

        /// <summary>
        /// Gets the access level and password of the device's firmware update.
        /// </summary>
        bool GetFirmwareUpdateAccessLevel(int deviceId, out int firmwareUpdateLevelId, out string firmwareUpdatePassword);

        /// <summary>
        /// Gets the features of the device and their parameters for the Engineering profile.
        /// </summary>
        DataTable GetFeaturesForDeviceEngineering(int deviceId, string protocol);

        /// <summary>
        /// Gets the features of the device and their parameters for the Expert profile.
        /// </summary>
        DataTable GetFeaturesForDeviceExpert(int deviceId, string protocol);

        /// <summary>
        /// Gets the type of each feature.
        /// </summary>
        DataTable GetFeatureTypeByFeatures();

        /// <summary>
        /// Gets the diagnostics file of the device.
        /// </summary>
        string GetDiagnosticsFileForDevice(int deviceId);

        /// <summary>
        /// Gets the access levels, their policies and passwords of the device.
        /// </summary>
        DataTable GetAccessLevelsForDevice(int deviceId);

        /// <summary>
        /// Gets the parameters of each feature the device supports.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> GetFeatureParameters(int deviceId);

        /// <summary>
        /// Gets the device specific parameters.
        /// </summary>
        Dictionary<string, string> GetDeviceParameters(int deviceId);

        /// <summary>
        /// Gets the name, protocol, version and 12NC of the device.
        /// </summary>
        DatabaseDeviceInfo GetDeviceInformationByDeviceId(int deviceId, bool allProtocols);
    }
}
