using System.Linq;
using FeatureGenerics;
using FeatureMtpIndoor;
using Utility;

/// <summary>
/// Converts the sensor parameters into resistance limits for a schedule and builds the parameter
/// set from the view model's selection.
/// </summary>
internal static class MtpIndoorScheduleBuilder
{
    /// <summary>
    /// Calculate the resistance limits of the schedule from the NTC parameters.
    /// </summary>
    /// <param name="schedule">The output schedule in resistance</param>
    /// <param name="resistance">The NTC parameters</param>
    internal static void ApplyResistanceToSchedule(MTPIndoorSchedule schedule, MtpIndoorResistance resistance)
    {
        // Only the start-dim temperature bounds are converted, and the resulting pair is reused
        // below as the limits for all three schedule values.
        var minStartDim = Utility.Calculation.TemperatureToResistance(ScriptStrings.MinStartDim, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        var maxStartDim = Utility.Calculation.TemperatureToResistance(ScriptStrings.MaxStartDim, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);

        // Max and Min are assigned from the max and min temperature results directly; which one is
        // numerically larger depends on how TemperatureToResistance maps temperature.
        schedule.RStartDim.Max = maxStartDim;
        schedule.RStartDim.Min = minStartDim;
        schedule.RStopDim.Max = maxStartDim;
        schedule.RStopDim.Min = minStartDim;
        schedule.RTurnOff.Max = maxStartDim;
        schedule.RTurnOff.Min = minStartDim;
    }
    /// <summary>
    /// Always returns an object named Custom with the final flag set, whichever entry was selected,
    /// so a preset is copied into a custom set of values.
    /// </summary>
    internal static MtpIndoorResistance BuildResistance(FeatureMtpIndoor.MTPIndoorViewModelData model)
    {
        // An index at or past the end of the list is treated as the custom entry, using the user's
        // beta and resistance with no series resistor; a negative index is not caught here.
        if (model.SelectedResistanceIndex.Value >= model.AvailableResistances.Count)
            return new MtpIndoorResistance(MTPIndoorViewModelData.NtcOptions.Custom, model.BetaValue.Value, model.ResistanceValue.Value, 0, true);
        // Get the resistance value from the list (show the user prepopulated values
        MtpIndoorResistance resistance = model.AvailableResistances.ElementAt(model.SelectedResistanceIndex.Value);

        // Get the parameter that we need
        var beta = resistance.Name == MTPIndoorViewModelData.NtcOptions.Custom ? model.BetaValue.Value : resistance.BetaValue;
        // For the custom entry the user-entered values replace the list entry's own, the same way
        // as beta above.
        var res = resistance.Name == MTPIndoorViewModelData.NtcOptions.Custom ? model.ResistanceValue.Value : resistance.ResistanceValue;
        // A custom sensor always gets a series resistor of 0; only preset entries carry their own.
        var series = resistance.Name == MTPIndoorViewModelData.NtcOptions.Custom ? 0 : resistance.SeriesResistor;

        // Return the new object
        return new MtpIndoorResistance(MTPIndoorViewModelData.NtcOptions.Custom, beta, res, series, true);
    }
}
