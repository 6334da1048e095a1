namespace Utility
{
    /// <summary>
    /// Keys of the Programmable Dipswitch Settings feature.
    /// </summary>
    public class ProgrammableDipswitchSettings : BaseFeatures, IFeatures
    {
        public string FeatureId => "ProgrammableDipswitchSettings";
        public string LongName => "Programmable Dipswitch Settings";
        public string ShortName => "Programmable Dipswitch Settings";
        public string Settings => "Settings";
        public string GetSettingsDisplayLongName() => "Settings";
        public string NrOfProgDipswitchSettings => "NrOfProgDipswitchSettings";
        public string GetNrOfProgDipswitchSettingsDisplayLongName() => "Nr Of Prog Dipswitch Settings";
        public string Current_Dipswitch_Setting_0 => "Current_Dipswitch_Setting_0";
        public string Current_Dipswitch_Setting_1 => "Current_Dipswitch_Setting_1";
        public string Current_Dipswitch_Setting_2 => "Current_Dipswitch_Setting_2";
        public string Current_Dipswitch_Setting_3 => "Current_Dipswitch_Setting_3";
        public string Current_Dipswitch_Setting_4 => "Current_Dipswitch_Setting_4";
        public string Current_Dipswitch_Setting_5 => "Current_Dipswitch_Setting_5";
        public string Current_Dipswitch_Setting_6 => "Current_Dipswitch_Setting_6";
        public string Current_Dipswitch_Setting_7 => "Current_Dipswitch_Setting_7";
    }
}
