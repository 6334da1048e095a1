namespace Utility
{
    /// <summary>
    /// Keys of the Corridor Mode feature.
    /// </summary>
    public class CorridorModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CorridorMode";
        public string LongName => "Corridor Mode";
        public string ShortName => "Corridor Mode";
        public static string EnablePhaseModulatedCorridorMode_BR => "EnablePhaseModulatedCorridorMode_BR";
        public static string GetEnablePhaseModulatedCorridorModeDisplayLongName() => "Enable Phase Modulated Corridor Mode";
        public string Enabled => "Enabled";
        public string FadeDelayTime => "FadeDelayTime";
        public string ActivationTime => "ActivationTime";
        public string NormalLevel => "NormalLevel";
        public string BackgroundLevel => "BackgroundLevel";
        public string FadeTime => "FadeTime";
        public string ProlongTime => "ProlongTime";
    }
}
