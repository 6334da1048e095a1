namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the wired ActiLume scene settings.
    /// </summary>
    public interface IActiLumeWiredSceneDeviceSpecificDefaults
    {
        int GetDimLevel(int scene, int group);

        int GetDimBehavior(int scene, int group);
    }
}
