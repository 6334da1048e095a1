namespace Utility
{
    /// <summary>
    /// Keys of the Lamp Selection feature.
    /// </summary>
    public class LampSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "LampSelection";
        public string LongName => "Lamp Selection";
        public string ShortName => "Lamp Selection";
        public string AvailableLamps => "AvailableLamps";
        public string SelectedLamp => "SelectedLamp";
    }
}
