namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the ActiLume mode settings, per mode and group.
    /// </summary>
    public interface IActiLumeModeDeviceSpecificDefaults
    {
        int GetHoldTimer(int mode);

        int GetGraceTimer(int mode);

        int GetRetentionTime(int mode);

        bool GetGraceFading(int mode);

        int[] GetGroupBasedLinkingValues(int mode);

        bool GetDaylightOverride(int mode, int group);

        bool GetDaylightSwitching(int mode, int group);

        int GetDaylightRegulationOffset(int mode, int group);

        int GetProlongTimer(int mode);

        int GetSmartTimer(int mode);

        int GetBackgroundLevel(int mode);

        int GetLightStatus(int mode);

        int[] GetModeBasedLinkingValues(int mode);

        int GetOccupancyMode(int mode, int group);

        bool GetActivateDaylightRegulation(int mode, int group);

        bool GetDaylightRegulation(int mode, int group);
    }
}
