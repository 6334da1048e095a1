namespace FeatureComBox
{
    /// <summary>
    /// The switching values the validator accepts: no switching, switching by one and by three.
    /// </summary>
    internal static class ComBoxModelValidatorDefaults
    {
        internal const int SwitchingNo = 0;
        internal const int SwitchingBy1 = 1;
        internal const int SwitchingBy3 = 3;
    }
}
