namespace FeatureAlo
{
    /// <summary>
    /// Limits of the ALO level that hold for every device until its properties narrow them.
    /// </summary>
    internal static class UniversalFeatures
    {
        internal static class Alo
        {
            /// <summary>
            /// The level is a percentage (the ALO scripts accept 0 to 100).
            /// </summary>
            internal const int AloReferenceCurrentModeMin = 0;

            internal const int AloReferenceCurrentModeMax = 100;

            /// <summary>
            /// Full output: no reduction until one is set.
            /// </summary>
            internal const int AloReferenceCurrentModeDefault = AloReferenceCurrentModeMax;
        }
    }
}
