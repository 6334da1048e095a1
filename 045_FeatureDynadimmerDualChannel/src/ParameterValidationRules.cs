using System;

/// <summary>
/// The limits a scene's time, fade time and dim level are validated against. No file of the
/// program holds their values, so reading one throws, naming it.
/// </summary>
internal static class ParameterValidationRules
{
	internal static DateTime DateTimeEndOfDayValidator => throw new NotSupportedException("ParameterValidationRules.DateTimeEndOfDayValidator");

	internal static DateTime DateTimeSysStartup => throw new NotSupportedException("ParameterValidationRules.DateTimeSysStartup");

	internal static int FadeTimeMax => throw new NotSupportedException("ParameterValidationRules.FadeTimeMax");

	internal static int DimLevelMax => throw new NotSupportedException("ParameterValidationRules.DimLevelMax");
}
