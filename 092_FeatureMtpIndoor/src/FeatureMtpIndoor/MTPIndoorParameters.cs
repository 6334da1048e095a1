/*
 * Supplies the fixed display-name strings for the indoor settings. The schedule uses four of them
 * as its child parameters' names and as the keys of its parameter dictionary. Each property
 * returns the same literal on every read.
 */
namespace FeatureMtpIndoor
{
    public class MTPIndoorParameters
    {
        public static string Betavalue => "Beta Value";
        public static string Resistancevalue => "Resistance Value";
        public static string Schedule => "Schedule";
        public static string MinValueDistance => "Min Distance Value";
        public static string HasTurnOffPoint => "Has Turn Off Point";
        public static string RStartDim => "RStart Dim";
        public static string RStopDim => "RStop Dim";
        public static string RTurnOff => "RTurn Off";
        public static string DimLevel => "Dim Level";
        public static string LedLightEnginesEnabled => "LED light engines enabled";
        public static string SelectedResistance => "Ntc Reference Resistance";
    }
}
