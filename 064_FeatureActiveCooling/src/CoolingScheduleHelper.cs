using System;
using System.Linq;
using FeatureActiveCooling;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Class defining validation and auto correction of the active cooling schedule.
/// </summary>
internal static class CoolingScheduleHelper
{
    /// <summary>
    /// Determine whether this instance is valid and auto correct the schedule.
    /// </summary>
    /// <param name="viewModel">The view model to be validated.</param>
    internal static void CheckScheduleValidity(FeatureViewModel viewModel)
    {
        // Any other view model type yields null here and is rejected with an ArgumentException
        // instead of a cast exception.
        ActiveCoolingViewModelData model = viewModel as ActiveCoolingViewModelData;
        if (null == model)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.Lookup(23670)));
        }

        // Correction runs only on a model that already reports itself valid, so invalid input is
        // left as entered.
        if (model.IsValid)
        {
            NormalizeFanSchedule(model);
        }
    }

    /// <summary>
    /// Validate Resistance value to Temperature.
    /// </summary>
    /// <param name="viewModel">Model which contain detected and scheduled values of resistance.</param>
    internal static void UpdateFanScheduleStatus(FeatureViewModel viewModel)
    {
        ActiveCoolingViewModelData viewModelForValidation = viewModel as ActiveCoolingViewModelData;
        if (null == viewModelForValidation)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.Lookup(23955)));
        }

        // An invalid model is left without any new error status, so earlier messages stay as they
        // are.
        if (!viewModelForValidation.IsValid)
        {
            return;
        }

        int beta = viewModelForValidation.BetaValue.Value;
        int resistanceValue = viewModelForValidation.ResistanceValue.Value;

        ////Find Start temperature value for the given resistance value
        int resistanceValueMinPosition = Calculation.ResistanceToTemperature(viewModelForValidation.Schedule.RFanStartTemperature.Value, beta, resistanceValue, 0);
        ////Find Maximum temperature value for the given resistance value
        int resistanceValueMaxPosition = Calculation.ResistanceToTemperature(viewModelForValidation.Schedule.RFanMaxTemperature.Value, beta, resistanceValue, 0);

        int fanMinLevel = viewModelForValidation.Schedule.FanMinLevel.Value;
        int fanStartLevel = viewModelForValidation.Schedule.FanStartLevel.Value;
        int fanMaxlevel = viewModelForValidation.Schedule.FanMaxLevel.Value;

        // Both temperatures are compared only after conversion with the same beta and resistance,
        // so the check is on converted values, not on the raw entries.
        if (resistanceValueMinPosition > resistanceValueMaxPosition)
        {
            viewModelForValidation.Schedule.RFanStartTemperature.Status = ParameterStatus.Error;
            viewModelForValidation.Schedule.RFanMaxTemperature.Status = ParameterStatus.Error;
            viewModelForValidation.Schedule.RFanStartTemperature.StatusMessage = Strings.Message07;
            viewModelForValidation.Schedule.RFanMaxTemperature.StatusMessage = viewModelForValidation.Schedule.RFanStartTemperature.StatusMessage;
        }

        // Only one level pair is flagged at a time, and min above start takes priority. With min
        // 5, start 3 and max 2, only min and start are marked, and start against max is checked on
        // a later pass.
        if (fanMinLevel > fanStartLevel)
        {
            viewModelForValidation.Schedule.FanMinLevel.Status = ParameterStatus.Error;
            viewModelForValidation.Schedule.FanStartLevel.Status = ParameterStatus.Error;
            viewModelForValidation.Schedule.FanMinLevel.StatusMessage = Strings.Message06;
            viewModelForValidation.Schedule.FanStartLevel.StatusMessage = viewModelForValidation.Schedule.FanMinLevel.StatusMessage;
            return;
        }
        else if (fanStartLevel > fanMaxlevel)
        {
            viewModelForValidation.Schedule.FanStartLevel.Status = ParameterStatus.Error;
            viewModelForValidation.Schedule.FanMaxLevel.Status = ParameterStatus.Error;
            viewModelForValidation.Schedule.FanStartLevel.StatusMessage = Strings.Message08;
            viewModelForValidation.Schedule.FanMaxLevel.StatusMessage = viewModelForValidation.Schedule.FanStartLevel.StatusMessage;
        }
    }

    /// <summary>
    /// Auto correct the fan levels and the start temperature if they exceed the next higher value.
    /// </summary>
    /// <param name="model">ViewModel.</param>
    internal static void NormalizeFanSchedule(ActiveCoolingViewModelData model)
    {
        // Corrections are made on a clone so the model is changed, through Copy, only when at
        // least one value was crossed.
        ActiveCoolingViewModelData viewModel = (FeatureActiveCooling.ActiveCoolingViewModelData)model.Clone();
        int currentBetaValue = model.BetaValue.Value;
        int currentResistanceValue = model.ResistanceValue.Value;

        int minResistanceValue = Calculation.ResistanceToTemperature(model.Schedule.RFanStartTemperature.Value, currentBetaValue, currentResistanceValue, 0);
        int maxResistanceValue = Calculation.ResistanceToTemperature(model.Schedule.RFanMaxTemperature.Value, currentBetaValue, currentResistanceValue, 0);
        int minFanSpeedValue = model.Schedule.FanMinLevel.Value;
        int fanSpeedValue = model.Schedule.FanStartLevel.Value;
        int maxFanSpeedValue = model.Schedule.FanMaxLevel.Value;

        // Index order is fixed as start temperature, max temperature, min level, start level, max
        // level, and the checks below rely on it.
        int[] nearestValue = new int[] { minResistanceValue, maxResistanceValue, minFanSpeedValue, fanSpeedValue, maxFanSpeedValue };

        ////Nothing is corrected if any value is negative
        if (nearestValue.Any(x => x < 0))
        {
            return;
        }

        bool crossed = false;

        ////Auto correct the fan start level exceeding the fan max level
        if (nearestValue[3] > nearestValue[4])
        {
            viewModel.Schedule.FanStartLevel.Value = nearestValue[4];
            nearestValue[3] = nearestValue[4];
            crossed = true;
        }

        ////Auto correct the fan min level exceeding the fan start level
        if (nearestValue[2] > nearestValue[3])
        {
            viewModel.Schedule.FanMinLevel.Value = nearestValue[3];
            crossed = true;
        }

        ////Auto correct the start temperature exceeding the max temperature
        if (nearestValue[0] > nearestValue[1])
        {
            // The start temperature is set to the raw max temperature entry, not to the converted
            // max value from the array.
            viewModel.Schedule.RFanStartTemperature.Value = model.Schedule.RFanMaxTemperature.Value;
            crossed = true;
        }

        if (crossed)
        {
            // Only the clone's values are copied back, so a model that needed no correction is
            // never written to.
            model.Copy(viewModel);
        }
    }
}
