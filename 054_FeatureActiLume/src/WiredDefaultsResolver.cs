/*
 * Picks the wired defaults for a device from its type name and firmware version. Every path
 * returns a new ActiLumeWiredGeneralDaliZentevikDefaults_2_0, so the type name and version only
 * choose which path is taken.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults;

/// <summary>
/// Derives from the factory only to call its protected static IsDaliZentevikDevice.
/// </summary>
internal class WiredDefaultsResolver : ActiLumeWiredDefaultsFactory
{
    internal static IActiLumeWiredGeneralDeviceSpecificDefaults ResolveWiredDefaults(string typeName, string firmwareVersion)
    {
        int firmwareVersionMajor;
        int firmwareVersionMinor;
        // The version is parsed before the type check, so parsing runs for every type name.
        VersionParser.ParseVersion(firmwareVersion, out firmwareVersionMajor, out firmwareVersionMinor);

        if (IsDaliZentevikDevice(typeName))
        {
            return GetDaliZentevikDefaults(firmwareVersionMajor, firmwareVersionMinor);
        }
        else
        {
            // Unrecognised type names also get the Zentevik 2.0 defaults.
            return new ActiLumeWiredGeneralDaliZentevikDefaults_2_0();
        }
    }

    private static IActiLumeWiredGeneralDeviceSpecificDefaults GetDaliZentevikDefaults(
        int firmwareVersionMajor,
        int firmwareVersionMinor)
    {
        // Both branches return the same 2.0 defaults, so the major version does not change the
        // result.
        if (firmwareVersionMajor == ConstantTable.arr(4))
        {
            return new ActiLumeWiredGeneralDaliZentevikDefaults_2_0();
        }
        else
        {
            return new ActiLumeWiredGeneralDaliZentevikDefaults_2_0();
        }
    }
}
