namespace FeatureAPL
{
    /// <summary>
    /// Keys of the parameters every feature with an enable parameter shares.
    /// </summary>
    internal static class FeatureGenericParameters
    {
        internal static string FeatureEnable => "FeatureEnable";
    }
}
