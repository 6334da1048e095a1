/*
 * Checks a wired mode view model in place and throws ArgumentException only when given a different
 * model type. The one rule: the daylight offset of the first entry in GroupData.Parameters must be
 * exactly 0, else it gets InvalidValue and a message.
 */
using System;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using static FeatureActiLume.Strings;
using static FeatureGenerics.FeatureGenericStrings;

internal static class ActiLumeWiredModeValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeWiredModeViewModelData model))
            throw new ArgumentException(string.Format(Validator_IncorrectModelProvided, nameof(ActiLumeWiredModeViewModelData)));

        if (model.GroupData.Parameters[0].DaylightOffset.Value != 0)
        {
            model.GroupData.Parameters[0].DaylightOffset.Status = ParameterStatus.InvalidValue;
            model.GroupData.Parameters[0].DaylightOffset.StatusMessage = ValueMustBeEqual0;
        }
    }

    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
