/*
 * Checks and repairs the order and spacing of a schedule's TempStartDim and TempStopDim values on
 * MTPOutdoorViewModelData. ValidateSchedule only sets statuses and messages, stopping at the first
 * rule that fails. CorrectSchedule edits a clone: it clips the values, widens a too-small gap by
 * moving one bound, and repeats until the shortfall is no longer above a threshold. It then copies
 * the result back onto the model.
 */
using System;

using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureMtpIndoor;
using FeatureMtpIndoor.Outdoor;

internal static class ScheduleValidation
{
    /// <summary>
    /// Checks the validity of the schedule in the model data.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <exception cref="ArgumentException">When an object other than MTPOutdoorViewModelData is provided.</exception>
    internal static void ValidateSchedule(FeatureViewModel viewModel)
    {
        var model = viewModel as MTPOutdoorViewModelData;
        if (model == null)
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.LookupString(35701)));
        }

        // For a model that is already invalid, the existing statuses are left unchanged.
        if (!model.IsValid)
        {
            return;
        }

        if (model.Schedule.TempStartDim.Value > model.Schedule.TempStopDim.Value)
        {
            model.Schedule.TempStartDim.Status = (ParameterStatus)ConstantTable.FromCode(3);
            model.Schedule.TempStopDim.Status = (ParameterStatus)ConstantTable.FromCode(3);
            model.Schedule.TempStartDim.StatusMessage = Strings.ResourceString28;
            model.Schedule.TempStopDim.StatusMessage = model.Schedule.TempStartDim.StatusMessage;
            model.Schedule.Status = (ParameterStatus)ConstantTable.FromCode(3);
            model.Schedule.StatusMessage = model.Schedule.TempStopDim.StatusMessage;
            return;
        }

        // Example: start 10, stop 12 and MinValueDistance 5 give 2 < 5, so both bounds get a
        // message formatted with 5.
        if (model.Schedule.TempStopDim.Value - model.Schedule.TempStartDim.Value < model.MinValueDistance)
        {
            model.Schedule.TempStartDim.Status = (ParameterStatus)ConstantTable.FromCode(3);
            model.Schedule.TempStopDim.Status = (ParameterStatus)ConstantTable.FromCode(3);
            model.Schedule.TempStartDim.StatusMessage = string.Format(Strings.ResourceString29, model.MinValueDistance);
            model.Schedule.TempStopDim.StatusMessage = model.Schedule.TempStartDim.StatusMessage;
            model.Schedule.Status = (ParameterStatus)ConstantTable.FromCode(3);
            model.Schedule.StatusMessage = model.Schedule.TempStartDim.StatusMessage;
            return;
        }

        // Only the schedule's own status is reset here; the two bounds keep whatever status they
        // had.
        model.Schedule.Status = (ParameterStatus)ConstantTable.FromCode(0);
        model.Schedule.StatusMessage = string.Empty;
    }

    /// <summary>
    /// Validates and corrects the model data.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <exception cref="ArgumentException">When an object other than MTPOutdoorViewModelData is provided.</exception>
    internal static void CorrectSchedule(FeatureViewModel viewModel)
    {
        var model = viewModel as MTPOutdoorViewModelData;
        if (model == null)
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.LookupString(35485)));
        }

        // Working on a clone means the model changes in one step, through Copy at the end.
        var correctedModel = (MTPOutdoorViewModelData)model.Clone();
        correctedModel.SelectedResistance.Clip();
        correctedModel.InitSelectedResistance();
        correctedModel.Schedule.Clip();

        // This is the gap's shortfall: start 10, stop 12 and MinValueDistance 5 give 10 - 12 + 5 =
        // 3.
        var missingDistance = correctedModel.Schedule.TempStartDim.Value - correctedModel.Schedule.TempStopDim.Value +
                              correctedModel.MinValueDistance;
        if (missingDistance > ConstantTable.FromCode(2))
        {
            // If start has less room above its Min than the shortfall, stop is raised instead.
            // With start 10 and Min 8 the room is 2 < 3, so stop goes from 12 to 15.
            if (correctedModel.Schedule.TempStartDim.Value - correctedModel.Schedule.TempStartDim.Min < missingDistance)
            {
                correctedModel.Schedule.TempStopDim.Value = correctedModel.Schedule.TempStopDim.Value + missingDistance;
            }
            else
            {
                correctedModel.Schedule.TempStartDim.Value = correctedModel.Schedule.TempStartDim.Value - missingDistance;
            }

            // The recursive call re-clips the moved bound and rechecks the gap, copying its result
            // back into correctedModel.
            CorrectSchedule(correctedModel);
        }

        correctedModel.Schedule.Status = (ParameterStatus)ConstantTable.FromCode(0);
        correctedModel.Schedule.StatusMessage = string.Empty;
        model.Copy(correctedModel);
    }
}
