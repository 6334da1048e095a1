/*
 * Picks general defaults from a device's type name and firmware version; the version is parsed
 * first, and only a matching type reaches the version branch. Every path returns a new
 * ActiLumeGeneralDaliZentevikDefaults_1_0.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults;

internal class ActiLumeGeneralDefaultsFactory : DaliZentevikDefaultsFactoryBase
{
    /// <summary>
    /// Unlike the wired factories, this uses IsDaliZentevikType from
    /// DaliZentevikDefaultsFactoryBase, which needs an exact, case-sensitive type name.
    /// </summary>
    internal static IActiLumeGeneralDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
    {
        int majorVersion, minorVersion;
        VersionParser.ParseVersion(firmwareVersion, out majorVersion, out minorVersion);
        if (IsDaliZentevikType(typeName))
            return GetDaliZentevikDefaults(majorVersion, minorVersion);
        return new ActiLumeGeneralDaliZentevikDefaults_1_0();
    }

    private static IActiLumeGeneralDeviceSpecificDefaults GetDaliZentevikDefaults(int firmwareVersionMajor, int firmwareVersionMinor)
    {
        // Major 2 and every other major return the same 1.0 defaults; the minor part is not read.
        if (firmwareVersionMajor == 2)
            return new ActiLumeGeneralDaliZentevikDefaults_1_0();
        return new ActiLumeGeneralDaliZentevikDefaults_1_0();
    }
}
