namespace Utility
{
    /// <summary>
    /// Keys of the Mtp Indoor feature.
    /// </summary>
    public class MtpIndoorFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MtpIndoor";
        public string LongName => "Mtp Indoor";
        public string ShortName => "Mtp Indoor";
        public string Values => "Values";
        public string LedLightEnginesEnabled => "LedLightEnginesEnabled";
        public string Enabled => "Enabled";
        public string SelectedNtcSetting => "SelectedNtcSetting";
        public string Resistance => "Resistance";
        public string TempValues => "TempValues";
        public string DimLevel => "DimLevel";
        public string DimmingTemperatureLimit => "DimmingTemperatureLimit";
        public string ReturnTemperatureLimit => "ReturnTemperatureLimit";
        public string ReturnTemperatureTrigger => "ReturnTemperatureTrigger";
        public string DimmLevel => "DimmLevel";
        public string ResistanceBeta => "ResistanceBeta";
        public string DimmLevelColumn => "DimmLevelColumn";
        public string DimmStart => "DimmStart";
        public string DimmStop => "DimmStop";
        public string SwitchOff => "SwitchOff";
        public string ResistanceSetting => "ResistanceSetting";
        public string ReadID => "ReadID";
        public string WriteID => "WriteID";
        public string PllRfFrequency => "PllRfFrequency";
    }
}
