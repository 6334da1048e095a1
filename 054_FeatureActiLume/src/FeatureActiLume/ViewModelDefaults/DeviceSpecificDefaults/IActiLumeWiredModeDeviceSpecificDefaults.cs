namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the wired ActiLume mode settings, per mode and group.
    /// </summary>
    public interface IActiLumeWiredModeDeviceSpecificDefaults
    {
        int GetHoldTimer(int mode);

        int GetGraceTimer(int mode);

        int GetRetentionTime(int mode);

        bool GetGraceFading(int mode);

        int GetBackgroundLevel(int mode);

        int GetCalibratedSetpoint(int mode);

        int GetDwellTime(int mode);

        int GetLightStatus(int mode);

        int[] GetGroupBasedLinkingValues(int mode);

        bool GetDaylightOverride(int mode, int group);

        bool GetDaylightSwitching(int mode, int group);

        int GetDaylightRegulationOffset(int mode, int group);

        int GetProlongTimer(int mode);

        int GetSmartTimer(int mode);

        int[] GetModeBasedLinkingValues(int mode);

        int GetOccupancyMode(int mode, int group);

        bool GetDaylightRegulation(int mode, int group);

        int GetSwitchOnLevel(int mode, int group);
    }
}
