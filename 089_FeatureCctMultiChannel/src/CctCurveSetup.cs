/*
 * Checks that the view model given at initialization is a CctMultiChannelViewModelData, then
 * extends its curve list for feature versions above 1. The curve list is padded to 30 entries, and
 * the upper bound of the active-curve count is raised to match. Each added curve takes the range
 * and value of its three settings from the first existing curve.
 */
using System.Linq;
using DeviceLayerInterface;
using FeatureCctMultiChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Custom InitializeViewModel() Logic for FeatureCctMultiChannel
/// </summary>
internal static class CctCurveSetup
{
    /// <summary>
    /// Upper bound for both the padded curve list and NumberOfActiveCurves.Max.
    /// </summary>
    private const int NUMBER_MAX_CURVES = 30;

    internal static void InitializeCurves(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new System.ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // The pattern match both checks the runtime type and binds the typed view model used
        // below.
        if (!(model is CctMultiChannelViewModelData data))
        {
            throw new System.InvalidCastException(
                string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        UpdateViewModel(data);
    }

    private static void UpdateViewModel(CctMultiChannelViewModelData model)
    {
        if (model.FeatureVersion > 1)
        {
            model.NumberOfActiveCurves.Max = NUMBER_MAX_CURVES;

            // Starts one past the current count, so with 8 curves this adds entries 9 to 30 (22
            // curves), and with 30 or more it adds none.
            for (var i = model.CctCurves.Parameters.Count + 1; i <= NUMBER_MAX_CURVES; i++)
            {
                // The list must already hold at least one curve, because First() throws on an
                // empty sequence.
                var first = model.CctCurves.Parameters.First();
                // The nested initializers assign Min, Max and then Value on the child parameters
                // the CctCurves constructor already created, rather than replacing those objects.
                model.CctCurves.Parameters.Add(new CctCurves
                    {
                        CctCurveValueParameter =
                            { Min = first.CctCurveValueParameter.Min, Max = first.CctCurveValueParameter.Max, Value = first.CctCurveValueParameter.Value },
                        WarmPercentageParameter =
                            { Min = first.WarmPercentageParameter.Min, Max = first.WarmPercentageParameter.Max, Value = first.WarmPercentageParameter.Value },
                        ColdPercentageParameter =
                            { Min = first.ColdPercentageParameter.Min, Max = first.ColdPercentageParameter.Max, Value = first.ColdPercentageParameter.Value },
                    });
            }
        }
    }
}
