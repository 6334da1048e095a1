/*
 * Checks a wired general view model in place: the mode must be among the available modes and
 * presence sensor sensitivity must not be 2. Failures set InvalidValue and a message looked up by
 * resource id, while passing parameters are left untouched.
 */
using System;
using System.Linq;
using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using static FeatureActiLume.Strings;
using static FeatureGenerics.FeatureGenericStrings;

internal static class ActiLumeWiredGeneralValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeWiredGeneralViewModelData model))
            throw new ArgumentException(string.Format(Validator_IncorrectModelProvided, nameof(ActiLumeWiredGeneralViewModelData)));

        // Unlike the wireless validator, an empty AvailableModes list flags every mode, since
        // Contains then returns false.
        var modeValid = model.AvailableModes.Contains(model.Mode.Value);
        if (!modeValid)
        {
            model.Mode.Status = ParameterStatus.InvalidValue;
            model.Mode.StatusMessage = ResourceStrings.GetString(21933);
        }

        if (model.PresenceSensorSensitivity.Value == 2)
        {
            model.PresenceSensorSensitivity.Status = ParameterStatus.InvalidValue;
            model.PresenceSensorSensitivity.StatusMessage = ResourceStrings.GetString(21961);
        }

        // A value below the 15 minute entry is flagged.
        if (model.NightModeProlongTime.Value < (int)ActiLumeWiredTimerNightModeProlong.NightModeProlong15Min)
        {
            model.NightModeProlongTime.Status = ParameterStatus.InvalidValue;
            model.NightModeProlongTime.StatusMessage = ValueMustBeGreaterThanOrEqual15;
        }
    }

    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
