namespace Utility
{
    /// <summary>
    /// Keys of the Interface Selection feature.
    /// </summary>
    public class InterfaceSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "InterfaceSelection";
        public string LongName => "Interface Selection";
        public string ShortName => "Interface Selection";
        public string SelectedInterface => "SelectedInterface";
        public string DaliDimmingCurve => "DaliDimmingCurve";
    }
}
