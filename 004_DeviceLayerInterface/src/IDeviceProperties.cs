namespace DeviceLayerInterface
{
    /// <summary>
    /// The device-wide properties read through the device; the per-feature limits are read through
    /// the interfaces in DeviceLayerInterface.FeatureProperties.
    /// </summary>
    public interface IDeviceProperties
    {
        bool AccessLevelRequired { get; set; }

        bool? SupportsZentevikTraceability { get; set; }

        bool SupportsWriteProtectionError { get; set; }

        bool? AutoResetEnergyConsumedEnabled { get; set; }

        StoreSubmbToNvram? StoreSubmbToNvram { get; set; }
    }
}
