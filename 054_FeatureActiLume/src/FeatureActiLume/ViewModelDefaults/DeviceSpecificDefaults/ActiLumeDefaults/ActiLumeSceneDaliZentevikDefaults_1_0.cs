namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    /// <summary>
    /// Declares no members, so it adds nothing beyond what the interface itself provides.
    /// </summary>
    public class ActiLumeSceneDaliZentevikDefaults_1_0 : IActiLumeSceneDeviceSpecificDefaults
    {
     
    }
}
