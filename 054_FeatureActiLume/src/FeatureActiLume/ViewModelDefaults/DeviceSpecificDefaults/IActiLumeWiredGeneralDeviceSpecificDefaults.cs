namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the wired ActiLume general settings.
    /// </summary>
    public interface IActiLumeWiredGeneralDeviceSpecificDefaults
    {
        int Configuration { get; }

        int Mode { get; }

        int IrChannel { get; }

        int Region { get; }

        int OccupancySharing { get; }

        bool LocalDaylightSensing { get; }

        bool LocalPresenceSensing { get; }

        int PresenceSensorSensitivity { get; }

        int CalibratedSetpoint { get; }

        int NightModeHoldTime { get; }

        int NightModeBackgroundLevel { get; }

        int NightModeProlongTime { get; }

        bool SendHvacMessages { get; }

        bool DaliOccupancyReporting { get; }
    }
}
