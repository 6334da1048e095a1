namespace FeatureFcc
{
    /// <summary>
    /// The FCC tests a device runs, numbered as the test kinds the script accepts.
    /// </summary>
    public enum TestIds
    {
        CenterFrequency = 1,
        ModulatedCarrier = 2,
        LightEmittingDiode = 3,
        LightLevel = 4
    }
}
