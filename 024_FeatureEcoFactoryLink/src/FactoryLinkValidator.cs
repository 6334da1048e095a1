/*
 * Checks the factory link view model's luminaire and version text for characters outside printable
 * ASCII, then checks the pair against a list of known luminaires. Problems do not throw; they set
 * a Warning status and message on the matching parameter. The only exception is for a model of the
 * wrong type, and Validate simply runs the same checks.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureEcoFactoryLink;
using System;
using System.Linq;

/// <summary>
/// Validates <see cref="FactoryLinkViewModel"/>.
/// </summary>
internal static class FactoryLinkValidator
{
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        var concreteViewModel = viewModel as FactoryLinkViewModelData;

        if (concreteViewModel == null)
        {
            throw new ArgumentException(
              string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "view model"));
        }

        // A model already marked invalid is returned as is, with no warnings added.
        if (concreteViewModel.IsValid == false)
        {
            return;
        }

        bool invalidLuminaire = !HasOnlyValidCharacters(concreteViewModel.Luminaire.Value);
        if (invalidLuminaire)
        {
            concreteViewModel.Luminaire.Status = ParameterStatus.Warning;
            concreteViewModel.Luminaire.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
        }

        // no cross reference check. two luminaires may have the same version number.
        if (!HasOnlyValidCharacters(concreteViewModel.LuminaireVersion.Value))
        {
            concreteViewModel.LuminaireVersion.Status = ParameterStatus.Warning;
            concreteViewModel.LuminaireVersion.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
        }

        if (concreteViewModel.Luminaires != null)
        {
            // Both values must match within one tuple: with ("A","1") listed, luminaire A with
            // version 2 still gets a warning.
            if (concreteViewModel.Luminaires.Any(x => x.Item1 == concreteViewModel.Luminaire.Value && x.Item2 == concreteViewModel.LuminaireVersion.Value))
            {
                return;
            }

            // This replaces any invalid-character message already set on Luminaire.
            concreteViewModel.Luminaire.Status = ParameterStatus.Warning;
            concreteViewModel.Luminaire.StatusMessage = Strings.DeviceText;
            return;
        }

        // With no list, any non-empty luminaire or version is flagged; both empty passes.
        if (!string.IsNullOrEmpty(concreteViewModel.Luminaire.Value) || !string.IsNullOrEmpty(concreteViewModel.LuminaireVersion.Value))
        {
            concreteViewModel.Luminaire.Status = ParameterStatus.Warning;
            concreteViewModel.Luminaire.StatusMessage = Strings.DeviceText;
        }
    }

    internal static void Validate(FeatureViewModel viewModel)
    {
        // Same validation as regular saving
        ValidateViewModel(viewModel);
    }

    private static bool HasOnlyValidCharacters(string inputStr)
    {
        // Rejects codes below 32 or above 127, such as tab (9) or 'é' (233); an empty string
        // passes.
        return inputStr.Any(c => c > 127 || c < 32) == false;
    }
}
