/*
 * Validates a WelvilorViewModelData that holds four password fields and four matching verification
 * fields. It reports results by writing each field's Status and StatusMessage rather than by
 * returning anything. ValidateViewModel checks the argument, resets all eight statuses to Valid
 * and uses the feature version to decide whether validation applies. It then runs the checks in a
 * fixed order. Each check only moves fields to Edited, so a field stays Valid only if no check
 * flags it, and later checks overwrite StatusMessage values set by earlier ones. Values are read
 * with int.Parse, which throws on text that is not a number or does not fit in an int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureWelvilor;
using Utility;

/// <summary>
/// This class validate the view model
/// </summary>
internal static class PasswordValidator
{
    #region Internal Functions

    /// <summary>
    /// This method will validate the view model
    /// </summary>
    /// <param name="viewModel">parameter of type FeatureViewModel</param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        // A null model throws ArgumentException carrying the shared generic message, before any
        // field is touched.
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // The as-cast yields null for any other FeatureViewModel subtype, and the next check
        // reports that case with the expected type name formatted into the message.
        var concreteViewModel = viewModel as WelvilorViewModelData;
        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "WelvilorViewModelData"));
        }

        // All eight statuses are forced to Valid first, which clears any Edited state left by an
        // earlier call, because the checks below can only set Edited. StatusMessage is not reset
        // here.
        concreteViewModel.Password0.Status = ParameterStatus.Valid;
        concreteViewModel.Password1.Status = ParameterStatus.Valid;
        concreteViewModel.Password2.Status = ParameterStatus.Valid;
        concreteViewModel.Password3.Status = ParameterStatus.Valid;
        concreteViewModel.Verify0.Status = ParameterStatus.Valid;
        concreteViewModel.Verify1.Status = ParameterStatus.Valid;
        concreteViewModel.Verify2.Status = ParameterStatus.Valid;
        concreteViewModel.Verify3.Status = ParameterStatus.Valid;

        // Newer feature versions require validation when any entry in Features is selected, and an
        // empty Features list gives false. At or below ReadWriteInteger, the single FeatureEnabled
        // flag decides instead.
        bool isValidationRequired = concreteViewModel.FeatureVersion > Constants.ReadWriteInteger
            ? concreteViewModel.Features.Any(x => x.Selected)
            : concreteViewModel.FeatureEnabled;

        // When validation is not required, the method returns with all eight fields Valid and no
        // message changed.
        if (isValidationRequired)
        {
            ValidateSetModelStatusReadWhenAppPlugged(concreteViewModel);

            // The order matters for messages. The mismatch pass sets LocalizedMessage5 on verify
            // fields, the range passes may overwrite it with LocalizedMessage6, and the constraint
            // pass runs last so its messages win.
            ValidateSetVerificationRange0(concreteViewModel);
            ValidateSetPasswordRange(concreteViewModel);
            ValidateSetVerificationRange(concreteViewModel);
            ValidateSetVerificationConstraints1(concreteViewModel);
        }
    }

    /// <summary>
    /// This function will check if driver has access to write the password value..
    /// </summary>
    /// <param name="concreteViewModel">WelvilorViewModelData object</param>
    /// <returns>true or false</returns>
    private static bool IsProcessPasswordWriteAccess(WelvilorViewModelData concreteViewModel)
    {
        // At or below ReadWriteInteger, write access is granted without looking at the enabled
        // flags.
        if (concreteViewModel.FeatureVersion <= Constants.ReadWriteInteger)
        {
            return true;
        }

        if (!concreteViewModel.EnabledIsRead || concreteViewModel.IsEnabledInDriver)
        {
            return true;
        }

        return true;
    }

    /// <summary>
    /// This function checks whether every non-empty password value equals the given value.
    /// </summary>
    /// <param name="value">value to compare</param>
    /// <param name="concreteViewModel">WelvilorViewModelData object</param>
    /// <returns>true or false</returns>
    private static bool IsPasswordMatchStatus(int value, WelvilorViewModelData concreteViewModel)
    {
        // The list is built in field order 0 to 3 so all four passwords are tested together
        // against one value.
        List<string> passwordValuesList = new List<string>(4)
        {
            concreteViewModel.Password0.Value,
            concreteViewModel.Password1.Value,
            concreteViewModel.Password2.Value,
            concreteViewModel.Password3.Value
        };
        // A null or empty entry counts as a match, so an all-empty set returns true for any value.
        // For example, "1234", "", "1234", "" compared with 1234 gives true, and a single "99"
        // makes it false.
        return passwordValuesList.All(x => !string.IsNullOrEmpty(x) ? int.Parse(x) == value : true);
    }

    /// <summary>
    /// This function checks whether every non-empty verification value equals the given value.
    /// </summary>
    /// <param name="value">value to compare</param>
    /// <param name="concreteViewModel">WelvilorViewModelData object</param>
    /// <returns>true or false</returns>
    private static bool IsVerifyMatchStatus(int value, WelvilorViewModelData concreteViewModel)
    {
        // This mirrors IsPasswordMatchStatus for the verification fields, with the same rule that
        // empty entries count as matches.
        List<string> verifyValuesList = new List<string>(4)
        {
            concreteViewModel.Verify0.Value,
            concreteViewModel.Verify1.Value,
            concreteViewModel.Verify2.Value,
            concreteViewModel.Verify3.Value
        };
        return verifyValuesList.All(x => !string.IsNullOrEmpty(x) ? int.Parse(x) == value : true);
    }

    /// <summary>
    /// This function marks every empty parameter as edited when the password can be written.
    /// </summary>
    /// <param name="model">WelvilorViewModelData object</param>
    private static void ValidateSetModelStatusReadWhenAppPlugged(WelvilorViewModelData model)
    {
        // Empty fields are marked only when write access is granted, and they receive no
        // StatusMessage here.
        bool isProcessPasswordWriteAccess = IsProcessPasswordWriteAccess(model);

        if (isProcessPasswordWriteAccess)
        {
            // IsNullOrEmpty treats null and "" alike, so a field the user never filled is flagged
            // either way.
            if (string.IsNullOrEmpty(model.Password0.Value))
            {
                model.Password0.Status = ParameterStatus.Edited;
            }

            if (string.IsNullOrEmpty(model.Password1.Value))
            {
                model.Password1.Status = ParameterStatus.Edited;
            }

            if (string.IsNullOrEmpty(model.Password2.Value))
            {
                model.Password2.Status = ParameterStatus.Edited;
            }

            if (string.IsNullOrEmpty(model.Password3.Value))
            {
                model.Password3.Status = ParameterStatus.Edited;
            }

            if (string.IsNullOrEmpty(model.Verify0.Value))
            {
                model.Verify0.Status = ParameterStatus.Edited;
            }

            if (string.IsNullOrEmpty(model.Verify1.Value))
            {
                model.Verify1.Status = ParameterStatus.Edited;
            }

            if (string.IsNullOrEmpty(model.Verify2.Value))
            {
                model.Verify2.Status = ParameterStatus.Edited;
            }

            if (string.IsNullOrEmpty(model.Verify3.Value))
            {
                model.Verify3.Status = ParameterStatus.Edited;
            }
        }
    }

    /// <summary>
    /// This function validates the password constraints
    /// </summary>
    /// <param name="model">WelvilorViewModelData object</param>
    private static void ValidateSetPasswordRange(WelvilorViewModelData model)
    {
        // The && short-circuit keeps int.Parse away from empty text. The test is strictly greater,
        // so a value equal to MaxPasswordValue passes, and values below zero are not checked here.
        if ((!string.IsNullOrEmpty(model.Password0.Value)) && (int.Parse(model.Password0.Value) > Constants.MaxPasswordValue))
        {
            model.Password0.Status = ParameterStatus.Edited;
            // The same LocalizedMessage6 text is used for every out-of-range password and
            // verification field.
            model.Password0.StatusMessage = Strings.LocalizedMessage6;
        }

        if ((!string.IsNullOrEmpty(model.Password1.Value)) && (int.Parse(model.Password1.Value) > Constants.MaxPasswordValue))
        {
            model.Password1.Status = ParameterStatus.Edited;
            model.Password1.StatusMessage = Strings.LocalizedMessage6;
        }

        if ((!string.IsNullOrEmpty(model.Password2.Value)) && (int.Parse(model.Password2.Value) > Constants.MaxPasswordValue))
        {
            model.Password2.Status = ParameterStatus.Edited;
            model.Password2.StatusMessage = Strings.LocalizedMessage6;
        }

        if ((!string.IsNullOrEmpty(model.Password3.Value)) && (int.Parse(model.Password3.Value) > Constants.MaxPasswordValue))
        {
            model.Password3.Status = ParameterStatus.Edited;
            model.Password3.StatusMessage = Strings.LocalizedMessage6;
        }
    }

    /// <summary>
    /// This function validates the verification range
    /// </summary>
    /// <param name="model">WelvilorViewModelData object</param>
    private static void ValidateSetVerificationRange(WelvilorViewModelData model)
    {
        // On a verify field, this message replaces the LocalizedMessage5 that the mismatch pass
        // may already have set on that same field.
        if ((!string.IsNullOrEmpty(model.Verify0.Value)) && (int.Parse(model.Verify0.Value) > Constants.MaxPasswordValue))
        {
            model.Verify0.Status = ParameterStatus.Edited;
            model.Verify0.StatusMessage = Strings.LocalizedMessage6;
        }

        if ((!string.IsNullOrEmpty(model.Verify1.Value)) && (int.Parse(model.Verify1.Value) > Constants.MaxPasswordValue))
        {
            model.Verify1.Status = ParameterStatus.Edited;
            model.Verify1.StatusMessage = Strings.LocalizedMessage6;
        }

        if ((!string.IsNullOrEmpty(model.Verify2.Value)) && (int.Parse(model.Verify2.Value) > Constants.MaxPasswordValue))
        {
            model.Verify2.Status = ParameterStatus.Edited;
            model.Verify2.StatusMessage = Strings.LocalizedMessage6;
        }

        if ((!string.IsNullOrEmpty(model.Verify3.Value)) && (int.Parse(model.Verify3.Value) > Constants.MaxPasswordValue))
        {
            model.Verify3.Status = ParameterStatus.Edited;
            model.Verify3.StatusMessage = Strings.LocalizedMessage6;
        }
    }

    /// <summary>
    /// This function marks each password whose verification value differs
    /// </summary>
    /// <param name="model">WelvilorViewModelData object</param>
    private static void ValidateSetVerificationRange0(WelvilorViewModelData model)
    {
        // This is a string comparison, so "0123" and "123" count as a mismatch even though they
        // parse to the same number, and null differs from "".
        bool isProcessPasswordOrVerifyZeroMismatch = model.Password0.Value != model.Verify0.Value;

        if (isProcessPasswordOrVerifyZeroMismatch)
        {
            // The password is flagged as well so both sides of the pair show as Edited, but only
            // the verify field gets the mismatch message.
            model.Password0.Status = ParameterStatus.Edited;
            model.Verify0.Status = ParameterStatus.Edited;
            model.Verify0.StatusMessage = Strings.LocalizedMessage5;
        }

        // Each index pair is checked on its own, so one mismatched pair does not flag the other
        // pairs.
        if (model.Password1.Value != model.Verify1.Value)
        {
            model.Password1.Status = ParameterStatus.Edited;
            model.Verify1.Status = ParameterStatus.Edited;
            model.Verify1.StatusMessage = Strings.LocalizedMessage5;
        }

        if (model.Password2.Value != model.Verify2.Value)
        {
            model.Password2.Status = ParameterStatus.Edited;
            model.Verify2.Status = ParameterStatus.Edited;
            model.Verify2.StatusMessage = Strings.LocalizedMessage5;
        }

        if (model.Password3.Value != model.Verify3.Value)
        {
            model.Password3.Status = ParameterStatus.Edited;
            model.Verify3.Status = ParameterStatus.Edited;
            model.Verify3.StatusMessage = Strings.LocalizedMessage5;
        }
    }

    /// <summary>
    /// This function marks the passwords and verifications that are all set to the reset or the initial value
    /// </summary>
    /// <param name="model">WelvilorViewModelData object</param>
    private static void ValidateSetVerificationConstraints1(WelvilorViewModelData model)
    {
        // All four flags are computed before any field changes. Since only Status and
        // StatusMessage are written below, the values being compared stay the same throughout.
        bool isPasswordValuesSetOrUnset0 = IsPasswordMatchStatus(Constants.ResetPasswordValue, model);
        bool isPasswordValuesSetOrUnset1 = IsPasswordMatchStatus(Constants.InitialPasswordValue, model);
        bool isVerifyValuesSetOrUnset0 = IsVerifyMatchStatus(Constants.ResetPasswordValue, model);
        bool isVerifyValuesSetOrUnset1 = IsVerifyMatchStatus(Constants.InitialPasswordValue, model);

        // When every non-empty password equals the reset value, all four password fields are
        // flagged, including any that are empty.
        if (isPasswordValuesSetOrUnset0)
        {
            model.Password0.Status = ParameterStatus.Edited;
            model.Password1.Status = ParameterStatus.Edited;
            model.Password2.Status = ParameterStatus.Edited;
            model.Password3.Status = ParameterStatus.Edited;
            model.Password0.StatusMessage = Strings.LocalizedMessage1;
            model.Password1.StatusMessage = Strings.LocalizedMessage1;
            model.Password2.StatusMessage = Strings.LocalizedMessage1;
            model.Password3.StatusMessage = Strings.LocalizedMessage1;
        }

        // This block runs after the reset block, so if both flags are true its LocalizedMessage2
        // wins. For example, four empty passwords make both flags true and end with
        // LocalizedMessage2.
        if (isPasswordValuesSetOrUnset1)
        {
            model.Password0.Status = ParameterStatus.Edited;
            model.Password1.Status = ParameterStatus.Edited;
            model.Password2.Status = ParameterStatus.Edited;
            model.Password3.Status = ParameterStatus.Edited;
            model.Password0.StatusMessage = Strings.LocalizedMessage2;
            model.Password1.StatusMessage = Strings.LocalizedMessage2;
            model.Password2.StatusMessage = Strings.LocalizedMessage2;
            model.Password3.StatusMessage = Strings.LocalizedMessage2;
        }

        // Verification fields are judged on their own values, independent of how the passwords
        // fared, with the same empty-counts-as-match rule.
        if (isVerifyValuesSetOrUnset0)
        {
            model.Verify0.Status = ParameterStatus.Edited;
            model.Verify1.Status = ParameterStatus.Edited;
            model.Verify2.Status = ParameterStatus.Edited;
            model.Verify3.Status = ParameterStatus.Edited;
            model.Verify0.StatusMessage = Strings.LocalizedMessage1;
            model.Verify1.StatusMessage = Strings.LocalizedMessage1;
            model.Verify2.StatusMessage = Strings.LocalizedMessage1;
            model.Verify3.StatusMessage = Strings.LocalizedMessage1;
        }

        // As with the passwords, this block comes last, so LocalizedMessage2 replaces
        // LocalizedMessage1 when both verify flags are true.
        if (isVerifyValuesSetOrUnset1)
        {
            model.Verify0.Status = ParameterStatus.Edited;
            model.Verify1.Status = ParameterStatus.Edited;
            model.Verify2.Status = ParameterStatus.Edited;
            model.Verify3.Status = ParameterStatus.Edited;
            model.Verify0.StatusMessage = Strings.LocalizedMessage2;
            model.Verify1.StatusMessage = Strings.LocalizedMessage2;
            model.Verify2.StatusMessage = Strings.LocalizedMessage2;
            model.Verify3.StatusMessage = Strings.LocalizedMessage2;
        }
    }

    #endregion Internal Functions
}
