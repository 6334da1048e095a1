/*
 * Supplies the parameter names used for CCT settings. CctCurves uses four of these strings both as
 * parameter names and as dictionary keys, so changing one changes those keys too.
 */
namespace FeatureCctMultiChannel
{
    /// <summary>
    ///     Parameter definitions for the CCT curves.
    /// </summary>
    public static class CctMultiChannelParameters
    {
        public static string MinCctValue => "Min CCT Value";

        public static string MaxCctValue => "Max CCT Value";

        public static string CctValue => "CCT Value";

        public static string WarmEfficacy => "Warm Efficacy";

        public static string ColdEfficacy => "Cold Efficacy";

        public static string CctCurves => "CCT Curves";

        public static string CctCurveValue => "CCT Curve Value";

        public static string WarmPercentage => "Warm Percentage";

        public static string ColdPercentage => "Cold Percentage";

        public static string NumberOfActiveCurves => "Number of Active Curves";
    }
}
