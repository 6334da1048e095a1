/*
 * Checks and corrects the CCT settings of a multi-channel view model. Validate checks the
 * minimum/maximum range, the current CCT value and each active curve, setting a status message on
 * each offending parameter and marking it ParameterStatus.Changed; it changes no values.
 * ClampValues first repairs an inverted range and pulls the CCT value into it, then runs Validate
 * so that any remaining problems are still flagged. Both entry points accept only a
 * CctMultiChannelViewModelData and throw ArgumentException for null or any other model type.
 */
using FeatureCctMultiChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

internal static class CctViewModelValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        CctMultiChannelViewModelData concreteViewModel = viewModel as FeatureCctMultiChannel.CctMultiChannelViewModelData;
        if (concreteViewModel == null)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.GetString(22181)));
        // All range and curve checks run only while the model reports itself valid; otherwise
        // Validate returns without setting any status.
        if (concreteViewModel.IsValid)
        {
            if (concreteViewModel.MinCctValue.Value > concreteViewModel.MaxCctValue.Value)
            {
                concreteViewModel.MinCctValue.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText11;
                concreteViewModel.MaxCctValue.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText10;
                concreteViewModel.MinCctValue.Status = ParameterStatus.Changed;
                concreteViewModel.MaxCctValue.Status = ParameterStatus.Changed;
            }
            // The CCT value is compared with the bounds as they stand, even if they were just
            // flagged as inverted. Its message goes on the CctCurves parameter, while the Changed
            // status goes on CctValue itself.
            if (concreteViewModel.CctValue.Value < concreteViewModel.MinCctValue.Value ||
                concreteViewModel.CctValue.Value > concreteViewModel.MaxCctValue.Value)
            {
                concreteViewModel.CctCurves.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText09;
                concreteViewModel.CctValue.Status = ParameterStatus.Changed;
            }
            ValidateCctCurve(concreteViewModel);
            ValidateCctOperatingRange(concreteViewModel);
        }
    }

    internal static void ClampValues(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        CctMultiChannelViewModelData concreteViewModel = viewModel as FeatureCctMultiChannel.CctMultiChannelViewModelData;
        if (concreteViewModel == null)
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.GetString(22208)));
        }

        //Check if range is valid. The MinCctValue is the smallest available value which need to be smaller than MaxCctValue
        if (concreteViewModel.MinCctValue.Value > concreteViewModel.MaxCctValue.Value)
        {
            // Only the minimum is reset, to its own lower limit, so the range is widened rather
            // than swapped. For example, min 6000 and max 3000 with a lower limit of 2700 become
            // 2700 to 3000.
            concreteViewModel.MinCctValue.Value = concreteViewModel.MinCctValue.Min;
            concreteViewModel.MinCctValue.Status = ParameterStatus.Changed;
            concreteViewModel.MaxCctValue.Status = ParameterStatus.Changed;
        }

        //Set the cct value to make sure it is within the range
        if (concreteViewModel.CctValue.Value < concreteViewModel.MinCctValue.Value)
        {
            concreteViewModel.CctValue.Value = concreteViewModel.MinCctValue.Value;
            concreteViewModel.CctValue.Status = ParameterStatus.Changed;
        }
        if (concreteViewModel.CctValue.Value > concreteViewModel.MaxCctValue.Value)
        {
            concreteViewModel.CctValue.Value = concreteViewModel.MaxCctValue.Value;
            concreteViewModel.CctValue.Status = ParameterStatus.Changed;
        }

        // Validate runs after clamping, so problems that clamping cannot fix still get status
        // messages, such as the curve checks or a lower limit above the maximum.
        Validate(concreteViewModel);
    }

    private static void ValidateCctCurve(CctMultiChannelViewModelData concreteViewModel)
    {
        var cctCurves = concreteViewModel.CctCurves.Parameters;
        // Only the first NumberOfActiveCurves entries are checked, so Parameters must hold at
        // least that many curves.
        for (int curveIndex = 0; curveIndex < concreteViewModel.NumberOfActiveCurves.Value; curveIndex++)
        {
            var curve = cctCurves[curveIndex];
            // For example, cold 60 plus warm 50 gives 110, which exceeds PercentageMaxValue when
            // that limit is 100, so both parameters are flagged.
            if (curve.ColdPercentageParameter.Value + curve.WarmPercentageParameter.Value > CctCurves.PercentageMaxValue)
            {
                //We need to give an error since the sum of the percentage parameters need to be 100 or lower               
                curve.WarmPercentageParameter.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText16;
                curve.WarmPercentageParameter.Status = ParameterStatus.Changed;
                curve.ColdPercentageParameter.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText16;
                curve.ColdPercentageParameter.Status = ParameterStatus.Changed;
            }
            //Make sure the cct value of the cct curve is within range
            if (curve.CctCurveValueParameter.Value < concreteViewModel.MinCctValue.Value)
            {
                curve.CctCurveValueParameter.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText08;
                curve.CctCurveValueParameter.Status = ParameterStatus.Changed;
            }
            else if (curve.CctCurveValueParameter.Value > concreteViewModel.MaxCctValue.Value)
            {
                curve.CctCurveValueParameter.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText07;
                curve.CctCurveValueParameter.Status = ParameterStatus.Changed;
            }
        }
    }

    private static void ValidateCctOperatingRange(CctMultiChannelViewModelData concreteViewModel)
    {
        if (concreteViewModel.NumberOfActiveCurves.Value < 1)
            return;

        var cctCurves = concreteViewModel.CctCurves.Parameters;
        // Starting at 0 means a first curve with a CCT value of 0 or less is flagged too.
        int prevCct = 0;
        for (int curveIndex = 0; curveIndex < concreteViewModel.NumberOfActiveCurves.Value; curveIndex++)
        {
            if (cctCurves[curveIndex].CctCurveValueParameter.Value <= prevCct)
            {
                cctCurves[curveIndex].CctCurveValueParameter.StatusMessage = FeatureCctMultiChannel.Strings.LocalizedText03;
                cctCurves[curveIndex].CctCurveValueParameter.Status = ParameterStatus.Changed;
            }
            // The running maximum is kept, so a curve that drops below an earlier one does not
            // lower the bar for the next curve. For example, 3000, 2500, 2800 flags both 2500 and
            // 2800.
            prevCct = Math.Max(cctCurves[curveIndex].CctCurveValueParameter.Value, prevCct);
        }
    }
}
