/*
 * Picks the general device-defaults object for a device from its llc code and firmware version
 * string. CreateForFirmware parses the version into major, minor and micro parts, then tests the
 * llc against three recognisers in order and hands off to one private builder for each match. The
 * version decides the class only on the Zentevik DALI path.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults;

internal class DeviceDefaultsFactory : CodeMatcher
{
    /// <summary>
    /// Every path ends in a new expression, so each call returns a fresh instance and no two
    /// callers share one.
    /// </summary>
    internal static IActiLumeWirelessGeneralDeviceSpecificDefaults CreateForFirmware(string llc, string firmwareVersion)
    {
        VersionParser.ParseVersion(firmwareVersion, out var major, out var minor, out var micro);
        // The checks run in order and the first recognised key wins; an llc that matches none of
        // them falls through to the Zentevik DALI 4_1_2 defaults.
        if (CodeMatcher.IsRecognizedKeyA(llc))
        {
            return CreateZentevikDaliDefaults(major, minor, micro);
        }
        if (CodeMatcher.IsRecognizedKeyB(llc))
        {
            return CreateOemDaliDefaults(major, minor, micro);
        }
        if (CodeMatcher.IsRecognizedKeyC(llc))
        {
            return CreateZentevikOneToTenVDefaults(major, minor, micro);
        }
        return new ActiLumeWirelessGeneralDaliZentevikDefaults_4_1_2();
    }

    private static IActiLumeWirelessGeneralDeviceSpecificDefaults CreateZentevikDaliDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)
    {
        // All three levels must match exactly, against ConstantTable entries 8, 2 and 3. A version
        // whose major and minor match but whose micro differs drops out of the inner if and gets
        // the 4_1_2 class.
        if (firmwareVersionMajor == ConstantTable.arr(8))
        {
            if (firmwareVersionMinor == ConstantTable.arr(2))
            {
                if (firmwareVersionMicro == ConstantTable.arr(3))
                {
                    return new ActiLumeWirelessGeneralDaliZentevikDefaults_4_1_13();
                }
            }
        }
        return new ActiLumeWirelessGeneralDaliZentevikDefaults_4_1_2();
    }

    private static IActiLumeWirelessGeneralDeviceSpecificDefaults CreateOemDaliDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)
    {
        return new ActiLumeWirelessGeneralDaliOemDefaults_4_1_2();
    }

    private static IActiLumeWirelessGeneralDeviceSpecificDefaults CreateZentevikOneToTenVDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)
    {
        return new ActiLumeWirelessGeneralOneToTenVZentevikDefaults_4_1_2();
    }
}
