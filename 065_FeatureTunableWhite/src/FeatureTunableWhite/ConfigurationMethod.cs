namespace FeatureTunableWhite
{
    /// <summary>
    /// How the LED colour points are given: by chromaticity coordinates (XY) or by colour
    /// temperature (Tc), numbered as the configuration method defaults.
    /// </summary>
    internal enum ConfigurationMethod : byte
    {
        ChromaticityCoordinates = TunableWhiteDefaults.CONFIGURATION_BY_XY,
        ColorTemperature = TunableWhiteDefaults.CONFIGURATION_BY_TC
    }
}
