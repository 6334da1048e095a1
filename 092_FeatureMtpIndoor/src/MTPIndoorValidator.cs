/*
 * Checks and corrects the dimming schedule of an MTPIndoorViewModelData model, whose start-dim,
 * stop-dim and turn-off points are stored as resistances. ValidateIndoorModel only marks offending
 * parameters with error statuses and messages. ValidateAndApply rewrites values instead, then
 * calls model.Validate() last. Both pick one of two paths: a light-engine path when LED light
 * engines exist and are enabled, otherwise a path that converts resistances to temperatures with
 * the beta, resistance and series-resistor values from MtpIndoorScheduleBuilder.BuildResistance.
 * It compares gaps in temperature and writes corrected values back as resistances.
 */
using FeatureGenerics.ViewModel;
using FeatureMtpIndoor;
using System;
using Utility;

internal static class MtpIndoorValidator
{
    /// <summary>
    /// Required start-dim resistance on the light-engine path when Startstopdimhasvalue is false;
    /// other values are flagged and ValidateLightEngineForAdvanceTemperatureSetting writes this one
    /// back.
    /// </summary>
    private const Int32 DEFAULT_LLE_START_DIM = 2263;
    /// <summary>
    /// Stop-dim counterpart of DEFAULT_LLE_START_DIM, flagged and written back under the same
    /// conditions.
    /// </summary>
    private const Int32 DEFAULT_LLE_STOP_DIM = 1757;

    /// <summary>
    /// Minimum temperature gap between stop-dim and turn-off. It is used both to flag errors and to
    /// decide how far ValidateTurnOffForAdvanceDimming moves a value.
    /// </summary>
    private const Int32 _minValuesDeltaturnoff = 5;

    internal static void ValidateIndoorModel(FeatureViewModel viewModel)
    {
        // A null or differently typed view model fails this pattern match and raises
        // ArgumentException.
        if (!(viewModel is MTPIndoorViewModelData model))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(MTPIndoorViewModelData)));
        }

        // Models that are already invalid are left untouched, so no parameter status changes.
        if (model.IsValid)
        {
            // LightEnginesEnabled is only read when HasLedLightEngines is true.
            if (model.HasLedLightEngines && model.LightEnginesEnabled.Value)
            {
                ValidateLightEngineForAdvanceStartStopDimming(model);
            }
            else
            {
                ValidateLLEForAdvanceStartStopDimming(model);
            }
        }
    }

    internal static void ValidateAndApply(FeatureViewModel viewModel)
    {
        if (!(viewModel is MTPIndoorViewModelData model))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(MTPIndoorViewModelData)));
        }

        if (model.IsValid)
        {
            // The resistance built from the model is applied to the schedule before any dimming
            // value is adjusted.
            MtpIndoorScheduleBuilder.ApplyResistanceToSchedule(model.Schedule, MtpIndoorScheduleBuilder.BuildResistance(model));
            if (model.HasLedLightEngines && model.LightEnginesEnabled.Value)
            {
                ValidateLightEngineForAdvanceTemperatureSetting(model);
            }
            else
            {
                ValidateLLEForAdvanceTemperatureSetting(model);
            }

            // Runs after all adjustments, so the model's own validation sees the corrected values.
            model.Validate();
        }
    }

    /// <summary>
    /// Validates the light engine only for advance start stop dimming.
    /// </summary>
    /// <param name="model">The model.</param>
    private static void ValidateLightEngineForAdvanceStartStopDimming(MTPIndoorViewModelData model)
    {
        // Only the false case does anything; when start and stop values are given, no start/stop
        // check is made on this path.
        switch (model.Startstopdimhasvalue)
        {
            case true:
                break;

            case false:
                // Each point is checked on its own, so either field or both can end up in error.
                if (model.Schedule.RStartDim.Value != DEFAULT_LLE_START_DIM)
                {
                    model.Schedule.RStartDim.Status = ParameterStatus.Error;
                    model.Schedule.RStartDim.StatusMessage = Strings.ResourceString20;
                }

                if (model.Schedule.RStopDim.Value != DEFAULT_LLE_STOP_DIM)
                {
                    model.Schedule.RStopDim.Status = ParameterStatus.Error;
                    model.Schedule.RStopDim.StatusMessage = Strings.ResourceString21;
                }
                break;
        }

        if (model.HasTurnOffPoint.Value)
        {
            model.Schedule.RTurnOff.Clip();
        }
    }

    /// <summary>
    /// Validates the LLE only for advance start stop dimming.
    /// </summary>
    /// <param name="model">The model.</param>
    private static void ValidateLLEForAdvanceStartStopDimming(MTPIndoorViewModelData model)
    {
        MtpIndoorResistance resistance = MtpIndoorScheduleBuilder.BuildResistance(model);

        Int32 minvalueDistance = model.MinValueDistance.Value;

        // Every point is converted with the same resistance parameters, so the comparisons below
        // are in temperature, not in resistance.
        Double turnOffInTemperature =
            Calculation.ResistanceToTemperature(model.Schedule.RTurnOff.Value, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);

        Double startInTemerature =
            Calculation.ResistanceToTemperature(model.Schedule.RStartDim.Value, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        Double stopInTemperature =
            Calculation.ResistanceToTemperature(model.Schedule.RStopDim.Value, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);

        #region Check starDim and stopDim normal values

        // Start must not exceed stop. For example, start 70 and stop 65 flags both fields with the
        // same message.
        if (startInTemerature > stopInTemperature)
        {
            model.Schedule.RStartDim.Status = ParameterStatus.Error;
            model.Schedule.RStopDim.Status = ParameterStatus.Error;

            model.Schedule.RStartDim.StatusMessage = Strings.Error_MessageStartValueShouldBeExceedStopValue;

            model.Schedule.RStopDim.StatusMessage = model.Schedule.RStartDim.StatusMessage;
        }
        else if (stopInTemperature - startInTemerature < minvalueDistance)
        {
            model.Schedule.RStartDim.Status = ParameterStatus.Error;
            model.Schedule.RStopDim.Status = ParameterStatus.Error;

            model.Schedule.RStartDim.StatusMessage = $"{Strings.Error_MessageMinValueDistance}{minvalueDistance}{Strings.Error_MessageStartStopChange}";

            model.Schedule.RStopDim.StatusMessage = model.Schedule.RStartDim.StatusMessage;
        }

        #endregion

        // Without a turn-off point, any earlier turn-off error is cleared and the turn-off checks
        // are skipped.
        if (!model.HasTurnOffPoint.Value)
        {
            model.Schedule.RTurnOff.Status = ParameterStatus.Normal;

            return;
        }
        #region Only in HasTurnOffPoint = true

        // The early returns report at most one turn-off problem per call; the wrong-order error
        // takes priority over the too-small-gap error.
        if (stopInTemperature > turnOffInTemperature)
        {
            model.Schedule.RStopDim.Status = ParameterStatus.Error;
            model.Schedule.RStopDim.StatusMessage = Strings.Error_FieldStopDim;

            model.Schedule.RTurnOff.Status = ParameterStatus.Error;
            model.Schedule.RTurnOff.StatusMessage = model.Schedule.RStopDim.StatusMessage;

            return;
        }
        // For example, stop 80 and turn-off 83 gives a gap of 3, which is less than 5, so both
        // fields are flagged.
        if (turnOffInTemperature - stopInTemperature < _minValuesDeltaturnoff)
        {
            model.Schedule.RStopDim.Status = ParameterStatus.Error;
            model.Schedule.RTurnOff.Status = ParameterStatus.Error;

            model.Schedule.RStopDim.StatusMessage = $"{Strings.Error_MessageTurnOffStopDimValueDelta}{minvalueDistance}{Strings.Error_MessageStartStopChange}";

            model.Schedule.RTurnOff.StatusMessage = model.Schedule.RStopDim.StatusMessage;

            return;
        }

        #endregion
    }

    /// <summary>
    /// Applies the default dimming values of the light engine for advance temperature setting.
    /// </summary>
    /// <param name="tempModel">The model.</param>
    private static void ValidateLightEngineForAdvanceTemperatureSetting(MTPIndoorViewModelData tempModel)
    {
        // When no start/stop value is given, the defaults are written, which matches what the
        // light-engine start/stop check accepts.
        if (!tempModel.Startstopdimhasvalue)
        {
            tempModel.Schedule.RStartDim.Value = DEFAULT_LLE_START_DIM;
            tempModel.Schedule.RStopDim.Value = DEFAULT_LLE_STOP_DIM;
        }

        if (tempModel.HasTurnOffPoint.Value)
        {
            tempModel.Schedule.RTurnOff.Clip();
        }
    }

    /// <summary>
    /// Validates the LLE only for advance temperature setting.
    /// </summary>
    /// <param name="tempModel">The model.</param>
    private static void ValidateLLEForAdvanceTemperatureSetting(MTPIndoorViewModelData tempModel)
    {
        Double startInTemerature, stopInTemperature;
        MtpIndoorResistance resistance = MtpIndoorScheduleBuilder.BuildResistance(tempModel);

        #region Validation of the values

        ChangedTemperatureValues(tempModel, resistance, out startInTemerature, out stopInTemperature);

        // If either temperature is below the reset value, nothing is adjusted, including the
        // turn-off point.
        if (startInTemerature < Constants.Temperature.ResetValueTemperature || stopInTemperature < Constants.Temperature.ResetValueTemperature)
        {
            return;
        }

        //check that the start value is not below the minimum temperature
        if (startInTemerature < Constants.Temperature.MinimumTemperature)
        {
            // The local temperature is updated together with the stored resistance, so the later
            // steps use the clamped value.
            startInTemerature = Constants.Temperature.MinimumTemperature;
            tempModel.Schedule.RStartDim.Value = Calculation.TemperatureToResistance(startInTemerature, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        }

        //check that the start value does not exceed the maximum temperature
        if (startInTemerature > Constants.Temperature.MaximumTemperature)
        {
            // The start value is not set to the maximum itself but lowered by MinValueDistance
            // below it.
            startInTemerature = Constants.Temperature.MaximumTemperature - tempModel.MinValueDistance.Value;
            tempModel.Schedule.RStartDim.Value = Calculation.TemperatureToResistance(startInTemerature, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        }

        //check that the stop value does not exceed the maximum temperature
        if (stopInTemperature > Constants.Temperature.MaximumTemperature)
        {
            stopInTemperature = Constants.Temperature.MaximumTemperature;
            tempModel.Schedule.RStopDim.Value = Calculation.TemperatureToResistance(stopInTemperature, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        }

        // This is how far start must move down so that stop minus start reaches MinValueDistance.
        // For example, start 70, stop 75 and distance 10 give 70 - 75 + 10 = 5.
        Double minvalueDistance = startInTemerature - stopInTemperature + tempModel.MinValueDistance.Value;

        #region Adaptation of the slider value

        //Round the value
        minvalueDistance = Math.Round(minvalueDistance);

        // Values are only moved when the gap is too small and no explicit start/stop value is set.
        if (minvalueDistance > Constants.Temperature.ResetValueTemperature && !tempModel.Startstopdimhasvalue)
        {
            //Adaptation of the slider value
            if (startInTemerature - Constants.Temperature.MinimumTemperature >= minvalueDistance)
            {
                tempModel.Schedule.RStartDim.Value = Calculation.TemperatureToResistance(startInTemerature - minvalueDistance, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
            }
            else
            {
                tempModel.Schedule.RStopDim.Value = Calculation.TemperatureToResistance(stopInTemperature + minvalueDistance, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
            }
        }

        #endregion

        // Without a turn-off point, the turn-off adjustment is skipped after RTurnOff.Clip().
        if (!tempModel.HasTurnOffPoint.Value)
        {
            tempModel.Schedule.RTurnOff.Clip();
            return;
        }

        // The turn-off step re-reads the stored resistances, so it sees any start/stop adaptation
        // made above.
        ValidateTurnOffForAdvanceDimming(tempModel, resistance);

        #endregion
    }

    /// <summary>
    /// Keeps turn-off at least _minValuesDeltaturnoff above stop-dim, preferring to move turn-off
    /// and moving stop-dim only when turn-off would pass the maximum temperature.
    /// </summary>
    private static void ValidateTurnOffForAdvanceDimming(MTPIndoorViewModelData tempModel, MtpIndoorResistance resistance)
    {
        Double stopInTemperature =
            Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RStopDim.Value, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        Double turnOffInTemperature =
            Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RTurnOff.Value, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);

        //adjust turnOff value
        Double gapBetweenStopdimandTurnOff = stopInTemperature - turnOffInTemperature + _minValuesDeltaturnoff;
        // For example, stop 80 and turn-off 82 give a gap of 80 - 82 + 5 = 3. If maximum minus 82
        // is at least 3, turn-off becomes 85; otherwise stop-dim drops to 77.
        if (gapBetweenStopdimandTurnOff > Constants.Temperature.ResetValueTemperature)
        {
            if (Constants.Temperature.MaximumTemperature - turnOffInTemperature >= gapBetweenStopdimandTurnOff)
            {
                tempModel.Schedule.RTurnOff.Value = Calculation.TemperatureToResistance(turnOffInTemperature + gapBetweenStopdimandTurnOff, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
            }
            else
            {
                tempModel.Schedule.RStopDim.Value = Calculation.TemperatureToResistance(stopInTemperature - gapBetweenStopdimandTurnOff, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
            }
        }
    }

    /// <summary>
    /// Converts the start and stop dim resistances into temperatures.
    /// </summary>
    /// <param name="tempModel"></param>
    /// <param name="resistance"></param>
    /// <param name="startInTemerature"></param>
    /// <param name="stopInTemperature"></param>
    private static void ChangedTemperatureValues(MTPIndoorViewModelData tempModel, MtpIndoorResistance resistance, out Double startInTemerature, out Double stopInTemperature)
    {
        // Both values use ResistanceToTemperatureDouble, the same conversion
        // ValidateTurnOffForAdvanceDimming uses, so the temperatures in the two methods are
        // comparable.
        startInTemerature =
            Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RStartDim.Value, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        stopInTemperature =
            Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RStopDim.Value, resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
    }
}
