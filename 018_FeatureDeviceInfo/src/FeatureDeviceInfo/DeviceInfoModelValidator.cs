using System;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureDeviceInfo
{
    /// <summary>
    /// The validate and correct rules of the DeviceInfo view model: the order code holds
    /// digits only, as the script demands before it writes one.
    /// </summary>
    internal static class DeviceInfoModelValidator
    {
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            DeviceInfoViewModelData model = Cast(viewModel);
            if (!(model.OrderCode.Value ?? string.Empty).Trim().All(char.IsDigit))
            {
                model.OrderCode.Status = ParameterStatus.Invalid;
                model.OrderCode.StatusMessage = Strings.ReservedText;
            }
        }

        internal static void CorrectModel(FeatureViewModel viewModel)
        {
            DeviceInfoViewModelData model = Cast(viewModel);
            model.OrderCode.Value = model.OrderCode.Value?.Trim();
        }

        private static DeviceInfoViewModelData Cast(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            return viewModel as DeviceInfoViewModelData
                ?? throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DeviceInfoViewModelData)));
        }
    }
}
