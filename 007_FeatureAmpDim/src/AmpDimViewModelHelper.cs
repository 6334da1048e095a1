/*
 * Sets an amp-dim view model back to its starting state. The public overload accepts any feature
 * view model but only goes on for an AmpDimViewModelData. The private overload clears HasEnabled,
 * takes the limits, values and minimum distance from IndexHelper.mr and then validates the model.
 */
using FeatureAmpDim;
using FeatureGenerics.ViewModel;

internal static class AmpDimViewModelHelper
{
    internal static void Initialize(FeatureViewModel model)
    {
        var ampDimModel = model as AmpDimViewModelData;

        // A view model of another type is rejected with InvalidCastException, and the message
        // names the feature id of the model that was passed in.
        if (ampDimModel == null) { throw new System.InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId)); }

        Initialize(ampDimModel);
    }

    private static void Initialize(AmpDimViewModelData model)
    {
        model.HasEnabled = false;
        {
            model.Values.StopVoltage.Min = IndexHelper.mr(10);
            model.Values.StopVoltage.Max = IndexHelper.mr(11);
            model.Values.StopVoltage.Value = IndexHelper.mr(8);

            model.Values.StopLevel.Min = IndexHelper.mr(7);
            model.Values.StopLevel.Max = IndexHelper.mr(6);
            model.Values.StopLevel.Value = IndexHelper.mr(7);

            model.Values.StartVoltage.Min = IndexHelper.mr(8);
            model.Values.StartVoltage.Max = IndexHelper.mr(9);
            model.Values.StartVoltage.Value = IndexHelper.mr(30);

            model.MinvaluesDistance = IndexHelper.mr(31);
        }
        // Validate runs only after every limit, value and the minimum distance above has been
        // assigned.
        model.Validate();
    }
}
