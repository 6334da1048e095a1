/*
 * Supplies the fixed strings used as names and dictionary keys for the outdoor schedule's dim
 * temperature and dim level parameters.
 */
namespace FeatureMtpIndoor.Outdoor
{
    public static class MTPOutdoorParameters
    {
        public static string SelectedResistance => "SelectedResistance";

        public static string TempStartDim => "Temp Start (dim)";

        public static string TempStopDim => "Temp Stop (dim)";

        public static string Schedule => "MTP Outdoor Schedule";

        public static string DimLevel => "MTP Outdoor Dim Level";
    }
}
