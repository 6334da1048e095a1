using System;

/// <summary>
/// Temperature limits of the MTP schedule. No file of the project holds their values, so reaching
/// one ends with an exception naming it.
/// </summary>
internal static class Constants
{
    internal static class Temperature
    {
        internal static double ResetValueTemperature => throw new NotSupportedException("Constants.Temperature.ResetValueTemperature");
        internal static double MinimumTemperature => throw new NotSupportedException("Constants.Temperature.MinimumTemperature");
        internal static double MaximumTemperature => throw new NotSupportedException("Constants.Temperature.MaximumTemperature");
    }
}

/// <summary>
/// Start-dim temperature bounds of the schedule; no file holds their values.
/// </summary>
internal static class ScriptStrings
{
    internal static double MinStartDim => throw new NotSupportedException("ScriptStrings.MinStartDim");
    internal static double MaxStartDim => throw new NotSupportedException("ScriptStrings.MaxStartDim");
}

/// <summary>
/// Resistance choices of MTP Outdoor; no file holds the value of the extended choice.
/// </summary>
internal static class RESISTANCES
{
    internal static int NTC_EXTEND => throw new NotSupportedException("RESISTANCES.NTC_EXTEND");
}
