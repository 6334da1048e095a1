namespace FeatureMtpIndoor
{
    /// <summary>
    /// NTC setting of the device: one of the selectable NTCs or the LED light engines, or no single
    /// setting (Unknown, the default that is never written; DeviceDefault when the device reports
    /// none or several).
    /// </summary>
    public enum NtcSetting
    {
        Unknown,
        DeviceDefault,
        Custom,
        Ntc1,
        Ntc2,
        Ntc3,
        Ntc4,
        LedLightEnignes,
    }
}
