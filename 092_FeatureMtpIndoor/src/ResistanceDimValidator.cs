/*
 * Checks and repairs a start/stop resistance dim pair on a view model whose data type is
 * NtcOnLedSetViewModelData. Validation marks each parameter that falls outside its own Min..Max,
 * then marks both when start exceeds stop or when they sit closer than the model's minimum
 * distance. Normalization tests the same conditions through IsValueInErrorStatus and, if any
 * holds, clears both statuses, moves start to its Min and stop to its Max, and calls the model's
 * Validate.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureMtpIndoor.NtcOnLedSet;
using System;

/// <summary>
/// Defines the <see cref="ResistanceDimValidator" />
/// </summary>
internal static class ResistanceDimValidator
{
    /// <summary>
    /// The ValidateResistanceDims
    /// </summary>
    /// <param name="viewModel">The viewModel<see cref="FeatureViewModel"/></param>
    internal static void ValidateResistanceDims(FeatureViewModel viewModel)
    {
        // A null or differently typed model fails this pattern match, so both cases throw
        // ArgumentException.
        if (!(viewModel is NtcOnLedSetViewModelData concreteViewModel))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.LookupString(35211)));
        }

        // Read once here, then used for both the distance test and its error message.
        int minValueDistance = concreteViewModel.MinValueDistance.Value;

        // The range checks do not return, so a later check can overwrite the message set here:
        // with start out of range and also above stop, the ordering message replaces the range
        // message.
        if (concreteViewModel.ResistanceStartDim.Value < concreteViewModel.ResistanceStartDim.Min || concreteViewModel.ResistanceStartDim.Value > concreteViewModel.ResistanceStartDim.Max)
        {
            concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStartDim.StatusMessage = string.Format(FeatureMtpIndoor.Strings.ResourceString33, concreteViewModel.ResistanceStartDim.Min, concreteViewModel.ResistanceStartDim.Max);
        }

        if (concreteViewModel.ResistanceStopDim.Value < concreteViewModel.ResistanceStopDim.Min || concreteViewModel.ResistanceStopDim.Value > concreteViewModel.ResistanceStopDim.Max)
        {
            concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStopDim.StatusMessage = string.Format(FeatureMtpIndoor.Strings.ResourceString35, concreteViewModel.ResistanceStopDim.Min, concreteViewModel.ResistanceStopDim.Max);
        }

        // Returning early skips the distance check, so both parameters end up showing only the
        // ordering message.
        if (concreteViewModel.ResistanceStartDim.Value > concreteViewModel.ResistanceStopDim.Value)
        {
            concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStartDim.StatusMessage = FeatureMtpIndoor.Strings.ResourceString32;
            concreteViewModel.ResistanceStopDim.StatusMessage = concreteViewModel.ResistanceStartDim.StatusMessage;
            return;
        }

        // Start is at most stop at this point, so this is just stop minus start: start 10, stop
        // 14, distance 5 gives 4 < 5, an error, while stop 15 gives 5, which passes.
        if (Math.Abs(concreteViewModel.ResistanceStopDim.Value - concreteViewModel.ResistanceStartDim.Value) < minValueDistance)
        {
            concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Error;

            concreteViewModel.ResistanceStartDim.StatusMessage = string.Format(FeatureMtpIndoor.Strings.ResourceString34, minValueDistance);
            concreteViewModel.ResistanceStopDim.StatusMessage = concreteViewModel.ResistanceStartDim.StatusMessage;
        }
    }

    /// <summary>
    /// The NormalizeResistanceDims
    /// </summary>
    /// <param name="viewModel">The viewModel<see cref="FeatureViewModel"/></param>
    internal static void NormalizeResistanceDims(FeatureViewModel viewModel)
    {
        // Same type guard as in validation; null also throws here.
        if (!(viewModel is NtcOnLedSetViewModelData concreteViewModel))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.LookupString(35250)));
        }

        // When no condition holds, the method leaves values and statuses untouched.
        var isValueInError = IsValueInErrorStatus(concreteViewModel);

        if (isValueInError)
        {
            // Statuses are cleared before the values are reset so errors raised for the old values
            // do not stay on the new ones.
            concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Normal;
            concreteViewModel.ResistanceStartDim.StatusMessage = string.Empty;

            concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Normal;
            concreteViewModel.ResistanceStopDim.StatusMessage = string.Empty;

            // Start is set to its lower limit and stop to its upper limit. If those two limits
            // overlap, or sit closer than the minimum distance, the Validate call below flags them
            // again.
            concreteViewModel.ResistanceStartDim.Value = concreteViewModel.ResistanceStartDim.Min;
            concreteViewModel.ResistanceStopDim.Value = concreteViewModel.ResistanceStopDim.Max;

            concreteViewModel.Validate();
        }
    }

    /// <summary>
    /// The IsValueInErrorStatus
    /// </summary>
    /// <param name="concreteViewModel">The concreteViewModel<see cref="NtcOnLedSetViewModelData"/></param>
    /// <returns>The <see cref="bool"/></returns>
    private static bool IsValueInErrorStatus(NtcOnLedSetViewModelData concreteViewModel)
    {
        // Applies the same four conditions as ValidateResistanceDims, but evaluates every one
        // without an early exit and returns true if any holds.
        bool retValue = concreteViewModel.ResistanceStartDim.Value < concreteViewModel.ResistanceStartDim.Min
                        || concreteViewModel.ResistanceStartDim.Value > concreteViewModel.ResistanceStartDim.Max;

        retValue |= concreteViewModel.ResistanceStopDim.Value < concreteViewModel.ResistanceStopDim.Min
                    || concreteViewModel.ResistanceStopDim.Value > concreteViewModel.ResistanceStopDim.Max;

        retValue |= concreteViewModel.ResistanceStartDim.Value > concreteViewModel.ResistanceStopDim.Value;

        // Using the absolute difference means a start above stop may pass this test, but the
        // ordering term above has already set the result to true in that case.
        retValue |= Math.Abs(concreteViewModel.ResistanceStopDim.Value - concreteViewModel.ResistanceStartDim.Value) < concreteViewModel.MinValueDistance.Value;

        return retValue;
    }
}
