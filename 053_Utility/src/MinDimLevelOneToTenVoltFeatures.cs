namespace Utility
{
    /// <summary>
    /// Keys of the Min Dim Level One To Ten Volt feature.
    /// </summary>
    public class MinDimLevelOneToTenVoltFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MinDimLevelOneToTenVolt";
        public string LongName => "Min Dim Level One To Ten Volt";
        public string ShortName => "Min Dim Level One To Ten Volt";
        public string DimToOffValues => "DimToOffValues";
        public string DimToOffValuesDisplayLongName => "Dim To Off Values";
        public string FastFadeValues => "FastFadeValues";
        public string FastFadeValuesDisplayLongName => "Fast Fade Values";
        public string MinDimCurrentLevel => "MinDimCurrentLevel";
        public string MinDimCurrentLevelDisplayLongName => "Min Dim Current Level";
        public string Enabled => "Enabled";
        public string MinDimLevel => "MinDimLevel";
        public string EnabledDimToOff => "EnabledDimToOff";
        public string EnabledFastFade => "EnabledFastFade";
        public string CurveSelection => "CurveSelection";
        public string DimOffThresholdValues => "DimOffThresholdValues";
        public string DimOff_05 => "DimOff_05";
        public string FadeOnTime => "FadeOnTime";
        public string FadeOffTime => "FadeOffTime";
        public string FadeOnOffValues => "FadeOnOffValues";
        public string DimOff_10 => "DimOff_10";
        public string EnableMinDimCurrentLevel => "EnableMinDimCurrentLevel";
        public string EnabledDimtoOffthreshold => "EnabledDimtoOffthreshold";
    }
}
