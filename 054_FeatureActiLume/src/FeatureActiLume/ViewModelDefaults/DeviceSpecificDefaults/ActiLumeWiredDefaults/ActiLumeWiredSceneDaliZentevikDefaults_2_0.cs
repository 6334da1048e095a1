using System;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Wired scene defaults of the Zentevik DALI device.
    /// </summary>
    public class ActiLumeWiredSceneDaliZentevikDefaults_2_0 : IActiLumeWiredSceneDeviceSpecificDefaults
    {
        // The device values below are used by the view model and defined nowhere in the tree;
        // they are unknown, so reaching one ends the job.
        public int GetDimLevel(int scene, int group) => throw new NotSupportedException("ActiLumeWiredSceneDaliZentevikDefaults_2_0.GetDimLevel");

        public int GetDimBehavior(int scene, int group) => throw new NotSupportedException("ActiLumeWiredSceneDaliZentevikDefaults_2_0.GetDimBehavior");
    }
}
