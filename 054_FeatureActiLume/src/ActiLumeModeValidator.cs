/*
 * Checks an ActiLume mode view model in place, marking bad parameters with InvalidValue and a
 * message rather than throwing; only a model of the wrong type throws. A parameter that passes
 * keeps whatever Status it had, since nothing here resets it.
 */
using System;
using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;

internal static class ActiLumeModeValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeModeViewModelData model))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(ActiLumeModeViewModelData)));

        // The inner check flags a value that is at or below the 120 minute entry and below
        // the 15 minute entry.
        if (model.ProlongTimer.Value <= (int)ActiLumeTimerProlongValue.ProlongValue120Min)
        {
            if (model.ProlongTimer.Value < (int)ActiLumeTimerProlongValue.ProlongValue15Min)
            {
                model.ProlongTimer.Status = ParameterStatus.InvalidValue;
                model.ProlongTimer.StatusMessage = Strings.ValueMustBeGreaterThanOrEqual15;
            }
        }

        // Only the first entry of GroupData.Parameters is checked, and any nonzero daylight
        // offset, such as 5 or -1, is flagged.
        if (model.GroupData.Parameters[0].DaylightOffset.Value != 0)
        {
            model.GroupData.Parameters[0].DaylightOffset.Status = ParameterStatus.InvalidValue;
            model.GroupData.Parameters[0].DaylightOffset.StatusMessage = Strings.ValueMustBeEqual0;
        }
    }

    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
