using System;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureDeviceInfo
{
    /// <summary>
    /// The validate (dp) and correct (dq) rules of the DeviceInfo view model: the order code holds
    /// digits only, as the script demands before it writes one.
    /// </summary>
    internal static class f
    {
        internal static void dp(FeatureViewModel viewModel)
        {
            DeviceInfoViewModelData model = Cast(viewModel);
            if (!(model.OrderCode.Value ?? string.Empty).Trim().All(char.IsDigit))
            {
                model.OrderCode.Status = ParameterStatus.Invalid;
                model.OrderCode.StatusMessage = Strings.ReservedText;
            }
        }

        internal static void dq(FeatureViewModel viewModel)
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
