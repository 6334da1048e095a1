/*
 * Chooses the wireless mode defaults for a device from its code and firmware version. The version
 * is split into major, minor and micro parts. The code is then tested against three keys from
 * CodeMatcher in order, and the first match picks a per-device helper that may narrow the choice
 * by version. A code matching no key gets the DALI Zentevik 4.1.2 defaults, and each call returns
 * a new object.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults;

internal class WirelessModeDefaultsResolver : CodeMatcher
{
    internal static IActiLumeWirelessModeDeviceSpecificDefaults ResolveWirelessDefaults(
        string llc,
        string firmwareVersion)
    {
        int firmwareVersionMajor;
        int firmwareVersionMinor;
        int firmwareVersionMicro;
        // Parsed before any key is tested, so the parse runs even when no key matches.
        VersionParser.ParseVersion(
            firmwareVersion,
            out firmwareVersionMajor,
            out firmwareVersionMinor,
            out firmwareVersionMicro);

        // Keys are tested in order A, B, C; if a code matched more than one, the earliest wins.
        if (IsRecognizedKeyA(llc))
        {
            return GetDali7XBit0_10Vt90fWvpDefaults(
                firmwareVersionMajor,
                firmwareVersionMinor,
                firmwareVersionMicro);
        }
        else if (IsRecognizedKeyB(llc))
        {
            return GetDali7XBit0_10Vt90fWvpSmDefaults(
                firmwareVersionMajor,
                firmwareVersionMinor,
                firmwareVersionMicro);
        }
        else if (IsRecognizedKeyC(llc))
        {
            return GetDali7XBit0_10Vt90WvpOemDefaults(
                firmwareVersionMajor,
                firmwareVersionMinor,
                firmwareVersionMicro);
        }
        else
        {
            // Any code that matches none of the keys falls back to the DALI Zentevik 4.1.2
            // defaults.
            return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_2();
        }
    }

    private static IActiLumeWirelessModeDeviceSpecificDefaults
        GetDali7XBit0_10Vt90fWvpDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)
    {
        // Only a version whose major, minor and micro parts all equal these three constants gets
        // the 4.1.13 defaults; for example, a matching major and minor with a different micro
        // falls through to 4.1.2.
        if (firmwareVersionMajor == ConstantTable.arr(8))
        {
            if (firmwareVersionMinor == ConstantTable.arr(2))
            {
                if (firmwareVersionMicro == ConstantTable.arr(3))
                {
                    return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_13();
                }
                
                return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_2();
            }

            return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_2();
        }

        return new ActiLumeWirelessModeDaliZentevikDefaults_4_1_2();
    }

    private static IActiLumeWirelessModeDeviceSpecificDefaults
        GetDali7XBit0_10Vt90fWvpSmDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)
    {
        // Every branch returns the OEM 4.1.2 defaults, so the version has no effect for this key.
        if (firmwareVersionMajor == ConstantTable.arr(8))
        {
            if (firmwareVersionMinor == ConstantTable.arr(2))
            {
                return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
            }

            return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
        }

        return new ActiLumeWirelessModeDaliOemDefaults_4_1_2();
    }

    /// <summary>
    /// Every branch returns the same 1-10V Zentevik 4.1.2 defaults, whatever the firmware version.
    /// </summary>
    private static IActiLumeWirelessModeDeviceSpecificDefaults
        GetDali7XBit0_10Vt90WvpOemDefaults(int firmwareVersionMajor, int firmwareVersionMinor, int firmwareVersionMicro)
    {
        if (firmwareVersionMajor == ConstantTable.arr(8))
        {
            if (firmwareVersionMinor == ConstantTable.arr(2))
            {
                return new ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2();
            }

            return new ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2();
        }

        return new ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2();
    }
}
