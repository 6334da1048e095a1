namespace Utility
{
    /// <summary>
    /// Keys of the Generic Lamp Selection feature.
    /// </summary>
    public class GenericLampSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "GenericLampSelection";
        public string LongName => "Generic Lamp Selection";
        public string ShortName => "Generic Lamp Selection";
        public string AvailableLamps => "AvailableLamps";
        public string SelectedLamp => "SelectedLamp";
    }
}
