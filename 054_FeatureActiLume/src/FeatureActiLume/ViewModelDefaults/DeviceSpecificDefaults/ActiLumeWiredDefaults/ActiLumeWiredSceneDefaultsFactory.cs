/*
 * Chooses wired scene defaults from a device's type name and firmware version. Every path returns
 * a new ActiLumeWiredSceneDaliZentevikDefaults_2_0, whose GetDimLevel and GetDimBehavior both
 * throw NotSupportedException.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    public class ActiLumeWiredSceneDefaultsFactory : ActiLumeWiredDefaultsFactory
    {
        public static IActiLumeWiredSceneDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
        {
            int majorVersion, minorVersion;
            VersionParser.ParseVersion(firmwareVersion, out majorVersion, out minorVersion);
            if (IsDaliZentevikDevice(typeName))
                return GetDaliZentevikDefaults(majorVersion, minorVersion);
            return new ActiLumeWiredSceneDaliZentevikDefaults_2_0();
        }

        private static IActiLumeWiredSceneDeviceSpecificDefaults GetDaliZentevikDefaults(int firmwareVersionMajor, int firmwareVersionMinor)
        {
            // Major 4 and all other majors return the same type; the minor part is never read.
            if (firmwareVersionMajor == 4)
                return new ActiLumeWiredSceneDaliZentevikDefaults_2_0();
       
        
                return new ActiLumeWiredSceneDaliZentevikDefaults_2_0();
        }
    }
}
