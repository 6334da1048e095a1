/*
 * Picks scene defaults from a device's type name and firmware version. Every path returns a new
 * ActiLumeSceneDaliZentevikDefaults_1_0, whose GetEnableDaylight, GetDimLevel and
 * GetOverrideDaylight all throw NotSupportedException, so callers reaching those getters fail.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults;

internal class ActiLumeSceneDefaultsFactory : DaliZentevikDefaultsFactoryBase
{
    internal static IActiLumeSceneDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
    {
        int majorVersion, minorVersion;
        VersionParser.ParseVersion(firmwareVersion, out majorVersion, out minorVersion);
        if (IsDaliZentevikType(typeName))
            return GetDaliZentevikDefaults(majorVersion, minorVersion);
        return new ActiLumeSceneDaliZentevikDefaults_1_0();
    }

    private static IActiLumeSceneDeviceSpecificDefaults GetDaliZentevikDefaults(int firmwareVersionMajor, int firmwareVersionMinor)
    {
        // Major 2 or not, the same object type comes back; the minor is never read.
        if (firmwareVersionMajor == 2)
            return new ActiLumeSceneDaliZentevikDefaults_1_0();
        return new ActiLumeSceneDaliZentevikDefaults_1_0();
    }
}
