using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;

internal static class OccupancyDaylightValidator
{
    /// <summary>
    /// The main validation function should always work with only one parameter:
    /// <param name="viewModel">FeatureViewModel: The SAME viewModel, upon which the properties will be validated and set accordingly</param>
    /// </summary>
    internal static void ValidateModel(FeatureViewModel viewModel)
    {
        var featureModel = viewModel as OccupancyDaylightViewModelData;
        if (featureModel == null)
        {
            // Any other model type stops validation here with an ArgumentException.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(OccupancyDaylightViewModelData)));
        }

        // The warning is raised only when the value is above nq(4) and below nq(3) at once.
        if (featureModel.ProlongTime.Value > ConstantProvider.nq(4) && featureModel.ProlongTime.Value < ConstantProvider.nq(3))
        {
            // Only the status and message are set here; the value is left unchanged and no
            // exception is thrown.
            featureModel.ProlongTime.Status = ParameterStatus.Warning;
            featureModel.ProlongTime.StatusMessage = Strings.AdditionalText;
        }
    }

    internal static void Validate(FeatureViewModel viewModel)
    {
        ValidateModel(viewModel);
    }
}
