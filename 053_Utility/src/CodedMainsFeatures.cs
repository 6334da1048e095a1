namespace Utility
{
    /// <summary>
    /// Keys of the Coded Mains feature.
    /// </summary>
    public class CodedMainsFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CodedMains";
        public string LongName => "Coded Mains";
        public string ShortName => "Coded Mains";
        public string Enabled => "Enabled";
        public string Override => "Override";
        public string FadeTime => "FadeTime";
        public string FastFadeTime => "FastFadeTime";
        public string FallbackDetectionTime => "FallbackDetectionTime";
        public string PowerOnLevel => "PowerOnLevel";
        public string Scene0 => "Scene0";
        public string Scene1 => "Scene1";
        public string Scene2 => "Scene2";
        public string Scene3 => "Scene3";
        public string Scene4 => "Scene4";
        public string Scene5 => "Scene5";
        public string Scene6 => "Scene6";
        public string Scene7 => "Scene7";
        public string Scene8 => "Scene8";
        public string Scene9 => "Scene9";
        public string Scene10 => "Scene10";
        public string Scene11 => "Scene11";
        public string Scene12 => "Scene12";
        public string Values => "Values";
    }
}
