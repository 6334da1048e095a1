/*
 * Checks a view model for the ZTV output feature. It throws only when the model is null or of the
 * wrong type; every other problem marks the offending parameter as Errored and sets a status
 * message. The curve selection must be a known curve. The user curve list must be non-empty and no
 * longer than the allowed maximum. When the selection is the user-specified code, the points must
 * rise strictly. A later failing check replaces the status message set by an earlier one on the
 * same parameter.
 */
using System;
using System.Linq;
using System.Text;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeZtvOutput;

internal static class SrBridgeZtvValidator
{
    /// <summary>
    /// A custom definition of the ZTV curve
    /// </summary>
    private const byte USER_SPECIFIED_CURVE = 0xFF;

    /// <summary>
    /// Validates all parameters on the view model
    /// </summary>
    /// <param name="viewModel"></param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        var concreteViewModel = viewModel as SrBridgeZtvOutputViewModelData;
        if (concreteViewModel == null)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                nameof(SrBridgeZtvOutputViewModelData)));

        //ZTV Curve
        if (!SrBridgeZtvOutputViewModelDefaults.ZtvCurves.ContainsKey(concreteViewModel.ZtvCurveSelection.Value))
        {
            // Only a selection that is a key in the default curve table passes; the value is not
            // otherwise range-checked.
            concreteViewModel.ZtvCurveSelection.Status = ParameterStatus.Errored;
            concreteViewModel.ZtvCurveSelection.StatusMessage = Strings.LocalizedTextSix;
        }

        if (concreteViewModel.UserSpecifiedCurves.Parameters.Count == 0)
        {
            concreteViewModel.UserSpecifiedCurves.Status = ParameterStatus.Errored;
            concreteViewModel.UserSpecifiedCurves.StatusMessage = Strings.LocalizedTextSeven;
        }

        // An empty list passes this check, so at most one of the two count messages is ever set.
        if (concreteViewModel.UserSpecifiedCurves.Parameters.Count > concreteViewModel.MaxNumberOfUserSpecifiedCurves)
        {
            concreteViewModel.UserSpecifiedCurves.Status = ParameterStatus.Errored;
            concreteViewModel.UserSpecifiedCurves.StatusMessage = Strings.LocalizedTextNine;
        }

        //if user specified curve defined, ensure devices are specified correctly
        if (concreteViewModel.ZtvCurveSelection.Value.Equals(USER_SPECIFIED_CURVE))
            ValidateUserSpecifiedCurveLimits(concreteViewModel);
    }

    /// <summary>
    /// Delegates unchanged to ValidateViewModel, so both entry points apply the same rules.
    /// </summary>
    internal static void Validate(FeatureViewModel viewModel)
    {
        ValidateViewModel(viewModel);
    }

    /// <summary>
    /// The ZTV curve plotting tool greater or equal dim level and greater or equal output voltage counter rules.
    /// </summary>
    /// <param name="concreteViewModel"></param>
    private static void ValidateUserSpecifiedCurveLimits(SrBridgeZtvOutputViewModelData concreteViewModel)
    {
        var errorMessage = new StringBuilder();

        // Both trackers start at 0, so the first point's dim level must be above 0, while its
        // output voltage of 0 is allowed by the index guard below. For points (10,5), (10,7),
        // (20,6), point 2 gets the equal-dim message and point 3 gets the falling-voltage message.
        var previousDimLevel = (byte)0x00;
        var previousOutputVoltage = (byte)0x00;

        var index = 1;

        foreach (var uSpecifiedCurve in concreteViewModel.UserSpecifiedCurves.Parameters)
        {
            if (uSpecifiedCurve.DimLevel.Value < previousDimLevel)
            {
                errorMessage.Append(string.Format(Strings.LocalizedTextTwo, index));
            }
            else if (uSpecifiedCurve.DimLevel.Value == previousDimLevel)
            {
                errorMessage.Append(string.Format(Strings.LocalizedTextThree, index));
            }

            if (uSpecifiedCurve.OutputVoltage.Value < previousOutputVoltage)
            {
                errorMessage.Append(string.Format(Strings.LocalizedTextFour, index));
            }
            else if (uSpecifiedCurve.OutputVoltage.Value == previousOutputVoltage)
            {
                if (index != 1)
                    errorMessage.Append(string.Format(Strings.LocalizedTextFive, index));
            }

            previousDimLevel = uSpecifiedCurve.DimLevel.Value;
            previousOutputVoltage = uSpecifiedCurve.OutputVoltage.Value;

            index++;
        }

        // With no messages the status is left as it is, so errors set by the count checks stay in
        // place.
        if (errorMessage.Length <= 0)
            return;

        concreteViewModel.UserSpecifiedCurves.StatusMessage = errorMessage.ToString();
        concreteViewModel.UserSpecifiedCurves.Status = ParameterStatus.Errored;
    }
}
