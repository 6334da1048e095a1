namespace Utility
{
    /// <summary>
    /// Keys of the Lcu 2070 feature.
    /// </summary>
    public class Lcu2070Features : BaseFeatures, IFeatures
    {
        public string FeatureId => "Lcu2070";
        public string LongName => "Lcu 2070";
        public string ShortName => "Lcu 2070";
        public string GroupValues => "GroupValues";
        public string GetGroupValuesDisplayLongName() => "Group Values";
        public string RedGroupSettings => "RedGroupSettings";
        public string GetRedGroupSettingsDisplayLongName() => "Red Group Settings";
        public string PurpleGroupSettings => "PurpleGroupSettings";
        public string GetPurpleGroupSettingsDisplayLongName() => "Purple Group Settings";
        public string GreenGroupSettings => "GreenGroupSettings";
        public string GetGreenGroupSettingsDisplayLongName() => "Green Group Settings";
        public string YellowGroupSettings => "YellowGroupSettings";
        public string GetYellowGroupSettingsDisplayLongName() => "Yellow Group Settings";
    }
}
