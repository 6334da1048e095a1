namespace FeatureMotorControl
{
    /// <summary>
    /// Units a motor speed can be shown in, and the metric prefixes that scale them.
    /// </summary>
    public enum SpeedUnit : byte
    {
        RevolutionsPerSecond,
        RevolutionsPerMinut,
        DegreePerSecond,
        RadianPerSecond,
        MeterPerSecond,
        KilometersPerHour,
        MilesPerHour,
        InchPerSecond,
        FootPerSecond,
        Knots,
        Micro,
        Milli,
        Centi,
        Deci,
        Hecto,
        Kilo,
    }
}
