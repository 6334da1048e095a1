using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureFccRed
{
    /// <summary>
    ///     Class validates the editable parameters of the FC-C Redundancy feature
    /// </summary>
    public static class FccRedModelValidator
    {
        #region Public Methods

        /// <summary>
        ///     Checks the validity of all editable parameters in the provided view model
        /// </summary>
        /// <param name="viewModel">Feature viewmodel instance to be validated</param>
        /// <exception cref="ArgumentException">If provided viewmodel is incompatible</exception>
        internal static void Validate(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            // Validation only marks parameters with a status and message; it never throws for bad
            // values. All three checks run, so several parameters can be flagged at once.
            if (viewModel is FccRedViewModelData concreteModel)
            {
                Validate(concreteModel);
                ValidateWritableParameters(concreteModel);
                ValidateWirelessInterfaceAndChannels(concreteModel);
                return;
            }

            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Validator_IncorrectModelProvided,
                typeof(FccRedViewModelData)));
        }

        /// <summary>
        ///     Checks the validity of all parameters in the provided <see cref="FeatureViewModel" /> instance.
        /// </summary>
        /// <param name="viewModel">Feature viewmodel instance to be validated</param>
        /// <exception cref="ArgumentException">If provided viewmodel is incompatible</exception>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            if (!(viewModel is FccRedViewModelData concreteModel))
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Validator_IncorrectModelProvided,
                    typeof(FccRedViewModelData)));
            }

            // The cast back to FeatureViewModel makes this call the public overload, not the
            // private one that checks only the wireless interface, so all three checks run.
            Validate((FeatureViewModel) concreteModel);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        ///     Validates the wireless interface parameter in the provided model
        /// </summary>
        /// <param name="viewModel"><see cref="FccRedViewModelData" /></param>
        private static void Validate(FccRedViewModelData viewModel)
        {
            // The interface value is used as a bit position in the supported-interfaces mask; the
            // interface is flagged when its bit is clear.
            var isSupported = Utility.Calculation.IsBitSet(viewModel.WirelessInterface.Value,
                viewModel.SupportedWirelessInterfaces);
            if (!isSupported)
            {
                viewModel.WirelessInterface.Status = ParameterStatus.OutOfRange;
                viewModel.WirelessInterface.StatusMessage = Strings.ResourceText17;
            }
        }

        /// <summary>
        ///     Validates the FRT test id in the provided model
        /// </summary>
        /// <param name="viewModel"><see cref="FccRedViewModelData" /></param>
        private static void ValidateWritableParameters(FccRedViewModelData viewModel)
        {
            var isValid = true;
            // Each supported mask covers 8 test ids, so id 27 maps to mask 3 and bit 3 of it (27
            // % 8).
            var maskIndex = viewModel.FrtTestId.Value / 8;

            // With no masks reported, every test id is accepted; the id is rejected only when
            // masks exist and its bit is clear or its mask index is past the list.
            if (viewModel.SupportedTestMaskIds != null && viewModel.SupportedTestMaskIds.Count > 0)
            {
                // The index check comes first so the list is never read out of range.
                isValid = maskIndex < viewModel.SupportedTestMaskIds.Count &&
                          Utility.Calculation.IsBitSet(viewModel.FrtTestId.Value % 8,
                              viewModel.SupportedTestMaskIds[maskIndex]);
            }

            if (!isValid)
            {
                viewModel.FrtTestId.Status = ParameterStatus.OutOfRange;
                viewModel.FrtTestId.StatusMessage = Strings.ResourceText18;
            }
        }

        /// <summary>
        ///     Validates wirelessInterface and channel parameters as they are dependent
        /// </summary>
        /// <param name="viewModel"><see cref="FccRedViewModelData" /></param>
        private static void ValidateWirelessInterfaceAndChannels(FccRedViewModelData viewModel)
        {
            // The valid channel range depends on the interface: interface 0 (ZigBee) allows 11 to
            // 26, interface 1 (BLE) up to 39, and other values are not checked here.
            if (viewModel.WirelessInterface.Value == 0)
            {
                if (viewModel.Channel.Value < FccRedDefaults.ZIGBEE_CHANNEL_MIN || viewModel.Channel.Value > FccRedDefaults.ZIGBEE_CHANNEL_MAX)
                {
                    viewModel.Channel.Status = ParameterStatus.OutOfRange;
                    viewModel.Channel.StatusMessage = string.Format(Strings.ResourceText06,
                        Strings.ResourceText20, FccRedDefaults.ZIGBEE_CHANNEL_MIN, FccRedDefaults.ZIGBEE_CHANNEL_MAX);
                }
            }
            else if (viewModel.WirelessInterface.Value == 1 && viewModel.Channel.Value > FccRedDefaults.BLE_CHANNEL_MAX)
            {
                viewModel.Channel.Status = ParameterStatus.OutOfRange;
                viewModel.Channel.StatusMessage = string.Format(Strings.ResourceText06,
                    Strings.ResourceText01, FccRedDefaults.BLE_CHANNEL_MIN, FccRedDefaults.BLE_CHANNEL_MAX);
            }
        }

        #endregion Private Methods
    }
}
