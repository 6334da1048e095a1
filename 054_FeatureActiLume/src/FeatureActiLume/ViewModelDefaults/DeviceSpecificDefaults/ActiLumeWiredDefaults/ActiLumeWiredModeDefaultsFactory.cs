/*
 * Chooses wired mode defaults from a device's type name and firmware version, parsing the version
 * before the type check. Matching devices are split by firmware: only major 4 with a minor below 5
 * keeps the 2.0 set.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
    {
    public class ActiLumeWiredModeDefaultsFactory : ActiLumeWiredDefaultsFactory
    {

        /// <summary>
        /// A type that is not the Zentevik type gets the 2.0 defaults whatever its firmware
        /// version.
        /// </summary>
        public static IActiLumeWiredModeDeviceSpecificDefaults GetDefaults(string typeName, string firmwareVersion)
        {
            int majorVersion, minorVersion;
            VersionParser.ParseVersion(firmwareVersion, out majorVersion, out minorVersion);
            if (IsDaliZentevikDevice(typeName))
                return GetDaliZentevikDefaults(majorVersion, minorVersion);
            return new ActiLumeWiredModeDaliZentevikDefaults_2_0();
        }

        private static IActiLumeWiredModeDeviceSpecificDefaults GetDaliZentevikDefaults(int firmwareVersionMajor, int firmwareVersionMinor)
        {
            // Example: major 4, minor 3 gives 2.0, while 4.5, 3.9 and 5.0 all give 2.3, as any
            // major other than 4 does.
            if (firmwareVersionMajor == 4 && firmwareVersionMinor < 5)
                return new ActiLumeWiredModeDaliZentevikDefaults_2_0();
            else
                return new ActiLumeWiredModeDaliZentevikDefaults_2_3();
        }
    }
}
