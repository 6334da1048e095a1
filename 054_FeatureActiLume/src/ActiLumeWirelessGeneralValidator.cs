/*
 * Checks that a wireless general view model's mode is among its available modes, marking it
 * InvalidValue otherwise.
 */
using System;
using System.Linq;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using static FeatureGenerics.FeatureGenericStrings;

internal static class ActiLumeWirelessGeneralValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeWirelessGeneralViewModelData model))
            throw new ArgumentException(string.Format(Validator_IncorrectModelProvided, nameof(ActiLumeWirelessGeneralViewModelData)));

        // Any() skips the check when no modes are listed, so with an empty list mode 7 passes,
        // while with modes {1, 2} it is flagged.
        if (model.AvailableModes.Any() && !model.AvailableModes.Contains(model.Mode.Value))
        {
            model.Mode.Status = ParameterStatus.InvalidValue;
            model.Mode.StatusMessage = ResourceStrings.GetString(23218);
        }
    }

    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
