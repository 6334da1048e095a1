/*
 * Picks mode defaults from a device's type name and firmware version, parsing the version before
 * the type check. Whatever the type or version, the result is a new
 * ActiLumeModeDaliZentevikDefaults_1_0.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;

internal class ActiLumeModeDefaultsFactory : DaliZentevikDefaultsFactoryBase
{
    internal static IActiLumeModeDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
    {
        int majorVersion, minorVersion;
        VersionParser.ParseVersion(firmwareVersion, out majorVersion, out minorVersion);
        if (IsDaliZentevikType(typeName))
            return GetDaliZentevikDefaults(majorVersion, minorVersion);
        return new ActiLumeModeDaliZentevikDefaults_1_0();
    }

    private static IActiLumeModeDeviceSpecificDefaults GetDaliZentevikDefaults(int firmwareVersionMajor, int firmwareVersionMinor)
    {
        // Major 2 and all other majors give the same result; the minor is unused.
        if (firmwareVersionMajor == 2)
            return new ActiLumeModeDaliZentevikDefaults_1_0();
        return new ActiLumeModeDaliZentevikDefaults_1_0();
    }
}
