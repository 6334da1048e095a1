namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the wireless ActiLume general settings.
    /// </summary>
    public interface IActiLumeWirelessGeneralDeviceSpecificDefaults
    {
        int Region { get; }

        int Mode { get; }

        int IrChannel { get; }

        int CalibratedSetpoint { get; }

        bool BurnIn { get; }

        int SetpointCorrectionFactor { get; }

        int OccupancyModeOverride { get; }
    }
}
