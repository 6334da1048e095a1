namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the ActiLume general settings.
    /// </summary>
    public interface IActiLumeGeneralDeviceSpecificDefaults
    {
        int Region { get; }

        int Mode { get; }

        int CalibratedSetpoint { get; }

        int Configuration { get; }

        bool SendHvacMessages { get; }

        int OccupancySharing { get; }

        int FadeTime { get; }

        int IrChannel { get; }

        bool BurnIn { get; }

        bool WalkTest { get; }
    }
}
