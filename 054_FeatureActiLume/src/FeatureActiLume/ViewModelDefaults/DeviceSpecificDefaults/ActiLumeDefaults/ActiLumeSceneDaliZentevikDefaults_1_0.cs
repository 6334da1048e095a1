using System;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    /// <summary>
    /// Scene defaults of the Zentevik DALI device.
    /// </summary>
    public class ActiLumeSceneDaliZentevikDefaults_1_0 : IActiLumeSceneDeviceSpecificDefaults
    {
        // The device values below are used by the view model and defined nowhere in the tree;
        // they are unknown, so reaching one ends the job.
        public bool GetEnableDaylight(int scene, int group) => throw new NotSupportedException("ActiLumeSceneDaliZentevikDefaults_1_0.GetEnableDaylight");

        public int GetDimLevel(int scene, int group) => throw new NotSupportedException("ActiLumeSceneDaliZentevikDefaults_1_0.GetDimLevel");

        public bool GetOverrideDaylight(int scene, int group) => throw new NotSupportedException("ActiLumeSceneDaliZentevikDefaults_1_0.GetOverrideDaylight");
    }
}
