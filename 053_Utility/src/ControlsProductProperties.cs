namespace Utility
{
    /// <summary>
    /// Keys of the Controls Product Properties.
    /// </summary>
    public class ControlsProductProperties : BaseFeatures, IFeatures
    {
        public string FeatureId => "ControlsProductProperties";
        public string LongName => "Controls Product Properties";
        public string ShortName => "Controls Product Properties";
    }
}
