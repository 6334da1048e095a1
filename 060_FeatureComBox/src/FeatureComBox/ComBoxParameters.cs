namespace FeatureComBox
{
    /// <summary>
    /// The ComBox settings in the column order of the script's values table.
    /// </summary>
    internal enum ComBoxParameters
    {
        DimmingInterface,
        IntelligentLuminaire,
        LampLifeTime,
        LampTechnology,
        LuxLumGain,
        NumberOfDrivers,
        NumberOfLamps,
        PhotocellOffLevel,
        PhotocellOnLevel,
        Switching
    }
}
