namespace Utility
{
    /// <summary>
    /// Keys of the Cct Multi Channel feature.
    /// </summary>
    public class CctMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CctMultiChannel";
        public string LongName => "Cct Multi Channel";
        public string ShortName => "Cct Multi Channel";
        public string CurveRecords => "CurveRecords";
        public string DefaultValues => "DefaultValues";
        public string MinCctValue => "MinCctValue";
        public string MaxCctValue => "MaxCctValue";
        public string CctValue => "CctValue";
        public string WarmEfficacy => "WarmEfficacy";
        public string ColdEfficacy => "ColdEfficacy";
        public string NumberOfCctCurves => "NumberOfCctCurves";
        public string CurveValue => "CurveValue";
        public string WarmPercentage => "WarmPercentage";
        public string ColdPercentage => "ColdPercentage";
        public string Values => "Values";
    }
}
