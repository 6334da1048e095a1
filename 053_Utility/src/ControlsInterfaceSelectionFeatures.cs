namespace Utility
{
    /// <summary>
    /// Keys of the Controls Interface Selection feature.
    /// </summary>
    public class ControlsInterfaceSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "ControlsInterfaceSelection";
        public string LongName => "Controls Interface Selection";
        public string ShortName => "Controls Interface Selection";
        public string SelectedInterface => "SelectedInterface";
        public string Values => "Values";
        public string OverrideInterfaces => "OverrideInterfaces";
    }
}
