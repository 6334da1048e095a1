namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the wireless ActiLume mode settings, per mode and group.
    /// </summary>
    public interface IActiLumeWirelessModeDeviceSpecificDefaults
    {
        int GetOccupancyMode(int mode, int group);

        int GetHoldTimer(int mode);

        int GetProlongTimer(int mode);

        int GetLightStatus(int mode);

        int GetBackgroundLevel(int mode);

        int GetCalibratedSetpoint(int mode);

        int GetRetentionTime(int mode);
    }
}
