/*
 * Validates the tilt, pan and zoom settings of a motor control view model in two separate passes.
 * ValidateMotorControl leaves every value as it is and only marks conflicting parameters as
 * rejected, each with a status message. ValidateMotorControlRanges runs before the configuration
 * is stored. For each axis whose range is out of its limits or inverted, it replaces the min, max
 * and full-range step values with values from ConstantProvider and marks them accepted. Both
 * passes check the view model type first and then handle the axes independently, in the order
 * tilt, pan, zoom.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureMotorControl;
using System;

/// <summary>
/// Common validation rules for <see cref="MotorControlViewModelData"/> of all devices.
/// </summary>
internal static class MotorControlValidator
{
    /// <summary>
    /// Checks the tilt, pan and zoom settings of the <see cref="FeatureViewModel"/>
    /// and rejects ranges and speeds which contradict each other.
    /// <paramref name="viewModel">View model which have to be validated</paramref>
    /// </summary>
    internal static void ValidateMotorControl(FeatureViewModel viewModel)
    {
        // A null model raises ArgumentException rather than ArgumentNullException, so callers that
        // catch by exception type must catch ArgumentException.
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // The pattern match both checks the runtime type and binds the cast model, so any other
        // FeatureViewModel subtype fails here before any parameter is read or changed.
        if (!(viewModel is MotorControlViewModelData model))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(MotorControlViewModelData)));
        }

        // The axis checks only ever set Rejected status and messages. None of them changes a value
        // or sets a status to Accepted.
        ValidateTilt(model);
        ValidatePan(model);
        ValidateZoom(model);
    }

    /// <summary>
    /// Performs final validation of <see cref="FeatureViewModel"/> before storing configuration.
    /// Ranges out of their limits are reset to default values.
    /// <paramref name="viewModel">View model with configuration which have to be validated</paramref>
    /// </summary>
    internal static void ValidateMotorControlRanges(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(viewModel is MotorControlViewModelData model))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(MotorControlViewModelData)));
        }

        // Unlike ValidateMotorControl, this pass overwrites values, so any user input that is
        // needed afterwards must be read before this call.
        ValidateTiltRange(model);
        ValidatePanRange(model);
        ValidateZoomRange(model);
    }

    /// <summary>
    /// Compares the tilt fields only with each other, not with their Min/Max limits, which
    /// ValidateTiltRange checks. Equal bounds pass: min 30 and max 30 raise nothing.
    /// </summary>
    private static void ValidateTilt(MotorControlViewModelData model)
    {
        (int min, int max) = (model.MinTiltRange.Value, model.MaxTiltRange.Value);

        // Both ends are rejected together because either one could be the wrong one. For example,
        // min 40 with max 10 marks both fields.
        if (min > max)
        {
            model.MinTiltRange.StatusMessage = Strings.NCS_MESSAGE_TILT_ANGLE_MIN_LIMIT_FAIL;
            model.MaxTiltRange.StatusMessage = Strings.RM_MESSAGE_TILT_ANGLE_MAX_LIMIT_FAIL;
            model.MinTiltRange.Status = ParameterStatus.Rejected;
            model.MaxTiltRange.Status = ParameterStatus.Rejected;
        }

        if (model.MinTiltSpeed.Value > model.MaxTiltSpeed.Value)
        {
            model.MinTiltSpeed.StatusMessage = Strings.NCS_MESSAGE_TILT_SPEED_MIN_LIMIT_FAIL;
            model.MaxTiltSpeed.StatusMessage = Strings.RM_MESSAGE_TILT_SPEED_MAX_LIMIT_FAIL;
            model.MinTiltSpeed.Status = ParameterStatus.Rejected;
            model.MaxTiltSpeed.Status = ParameterStatus.Rejected;
        }

        // The current speed is checked even when the speed bounds were just rejected. With min 8
        // and max 3, every current speed fails: 5 is below 8, and 9 is above 3.
        if (model.CurrentTiltSpeed.Value < model.MinTiltSpeed.Value
            || model.CurrentTiltSpeed.Value > model.MaxTiltSpeed.Value)
        {
            model.CurrentTiltSpeed.StatusMessage = Strings.RM_MESSAGE_CURRENT_TILT_SPEED_LIMIT_FAIL;
            model.CurrentTiltSpeed.Status = ParameterStatus.Rejected;
        }
    }

    /// <summary>
    /// Applies the same three checks as ValidateTilt to the pan fields and messages.
    /// </summary>
    private static void ValidatePan(MotorControlViewModelData model)
    {
        (int min, int max) = (model.MinPanRange.Value, model.MaxPanRange.Value);

        if (min > max)
        {
            model.MinPanRange.StatusMessage = Strings.NCS_MESSAGE_PAN_ANGLE_MIN_LIMIT_FAIL;
            model.MaxPanRange.StatusMessage = Strings.RM_MESSAGE_PAN_ANGLE_MAX_LIMIT_FAIL;
            model.MinPanRange.Status = ParameterStatus.Rejected;
            model.MaxPanRange.Status = ParameterStatus.Rejected;
        }

        if (model.MinPanSpeed.Value > model.MaxPanSpeed.Value)
        {
            model.MinPanSpeed.StatusMessage = Strings.NCS_MESSAGE_PAN_SPEED_MIN_LIMIT_FAIL;
            model.MaxPanSpeed.StatusMessage = Strings.RM_MESSAGE_PAN_SPEED_MAX_LIMIT_FAIL;
            model.MinPanSpeed.Status = ParameterStatus.Rejected;
            model.MaxPanSpeed.Status = ParameterStatus.Rejected;
        }

        if (model.CurrentPanSpeed.Value < model.MinPanSpeed.Value
            || model.CurrentPanSpeed.Value > model.MaxPanSpeed.Value)
        {
            model.CurrentPanSpeed.StatusMessage = Strings.RM_MESSAGE_CURRENT_PAN_SPEED_LIMIT_FAIL;
            model.CurrentPanSpeed.Status = ParameterStatus.Rejected;
        }
    }

    /// <summary>
    /// Applies the same three checks as ValidateTilt to the zoom fields and messages.
    /// </summary>
    private static void ValidateZoom(MotorControlViewModelData model)
    {
        (int min, int max) = (model.MinZoomRange.Value, model.MaxZoomRange.Value);

        if (min > max)
        {
            model.MinZoomRange.StatusMessage = Strings.NCS_MESSAGE_ZOOM_ANGLE_MIN_LIMIT_FAIL;
            model.MaxZoomRange.StatusMessage = Strings.RM_MESSAGE_ZOOM_ANGLE_MAX_LIMIT_FAIL;
            model.MinZoomRange.Status = ParameterStatus.Rejected;
            model.MaxZoomRange.Status = ParameterStatus.Rejected;
        }

        if (model.MinZoomSpeed.Value > model.MaxZoomSpeed.Value)
        {
            model.MinZoomSpeed.StatusMessage = Strings.NCS_MESSAGE_ZOOM_SPEED_MIN_LIMIT_FAIL;
            model.MaxZoomSpeed.StatusMessage = Strings.RM_MESSAGE_ZOOM_SPEED_MAX_LIMIT_FAIL;
            model.MinZoomSpeed.Status = ParameterStatus.Rejected;
            model.MaxZoomSpeed.Status = ParameterStatus.Rejected;
        }

        if (model.CurrentZoomSpeed.Value < model.MinZoomSpeed.Value
            || model.CurrentZoomSpeed.Value > model.MaxZoomSpeed.Value)
        {
            model.CurrentZoomSpeed.StatusMessage = Strings.RM_MESSAGE_CURRENT_ZOOM_SPEED_LIMIT_FAIL;
            model.CurrentZoomSpeed.Status = ParameterStatus.Rejected;
        }
    }

    /// <summary>
    /// Checks the tilt range against its configured limits before storing. Only the lower limit of
    /// the min field and the upper limit of the max field are compared, and an inverted pair is
    /// also caught here.
    /// </summary>
    private static void ValidateTiltRange(MotorControlViewModelData model)
    {
        (int min, int max) = (model.MinTiltRange.Value, model.MaxTiltRange.Value);

        // Any single failure resets the whole axis. For example, a min of -100 with a lower limit
        // of -90 is reset even if max is valid.
        if (min < model.MinTiltRange.Min
            || max > model.MaxTiltRange.Max
            || min > max)
        {
            // Min, max and the full-range step count are replaced together so the three stay
            // consistent. All three are marked Accepted, which overwrites any Rejected status left
            // by ValidateTilt.
            model.MinTiltRange.Value = ConstantProvider.GetInt32(14);
            model.MaxTiltRange.Value = ConstantProvider.GetInt32(15);
            model.TiltFullRangeSteps.Value = ConstantProvider.GetInt32(16);
            model.MinTiltRange.Status = ParameterStatus.Accepted;
            model.MaxTiltRange.Status = ParameterStatus.Accepted;
            model.TiltFullRangeSteps.Status = ParameterStatus.Accepted;
        }
    }

    /// <summary>
    /// Applies the same limit and order check to the pan range, taking its replacement values from
    /// ConstantProvider entries 17 to 19.
    /// </summary>
    private static void ValidatePanRange(MotorControlViewModelData model)
    {
        (int min, int max) = (model.MinPanRange.Value, model.MaxPanRange.Value);

        if (min < model.MinPanRange.Min
            || max > model.MaxPanRange.Max
            || min > max)
        {
            // The pan range and its step count are reset together and marked Accepted, as for
            // tilt.
            model.MinPanRange.Value = ConstantProvider.GetInt32(17);
            model.MaxPanRange.Value = ConstantProvider.GetInt32(18);
            model.PanFullRangeSteps.Value = ConstantProvider.GetInt32(19);
            model.MinPanRange.Status = ParameterStatus.Accepted;
            model.MaxPanRange.Status = ParameterStatus.Accepted;
            model.PanFullRangeSteps.Status = ParameterStatus.Accepted;
        }
    }

    /// <summary>
    /// Applies the same limit and order check to the zoom range, using the MinZoomRange lower limit
    /// and the MaxZoomRange upper limit.
    /// </summary>
    private static void ValidateZoomRange(MotorControlViewModelData model)
    {
        (int min, int max) = (model.MinZoomRange.Value, model.MaxZoomRange.Value);

        if (min < model.MinZoomRange.Min
            || max > model.MaxZoomRange.Max
            || min > max)
        {
            // The zoom min, max and step count are reset together from ConstantProvider and marked
            // Accepted, so no earlier rejection remains on these three fields.
            model.MinZoomRange.Value = ConstantProvider.GetInt32(17);
            model.MaxZoomRange.Value = ConstantProvider.GetInt32(18);
            model.ZoomFullRangeSteps.Value = ConstantProvider.GetInt32(19);
            model.MinZoomRange.Status = ParameterStatus.Accepted;
            model.MaxZoomRange.Status = ParameterStatus.Accepted;
            model.ZoomFullRangeSteps.Status = ParameterStatus.Accepted;
        }
    }
}
