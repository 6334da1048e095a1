namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// The defaults one device type and firmware version gives the ActiLume scene settings; the devices define none of their own.
    /// </summary>
    public interface IActiLumeSceneDeviceSpecificDefaults
    {
    }
}
