namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the ActiLume scene settings.
    /// </summary>
    public interface IActiLumeSceneDeviceSpecificDefaults
    {
        bool GetEnableDaylight(int scene, int group);

        int GetDimLevel(int scene, int group);

        bool GetOverrideDaylight(int scene, int group);
    }
}
