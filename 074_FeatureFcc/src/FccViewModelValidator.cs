#pragma warning disable

using FeatureFcc;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

/// <summary>
/// Validator functionalities for the Fcc feature
/// </summary>
static class FccViewModelValidator
{
    /// <summary>
    /// Test ids compared against TestId.Value; receive-only and light-output tests must keep
    /// default transmit power.
    /// </summary>
    private const int TESTID_RECEIVE_ONLY_TEST = 3;
    private const int TESTID_LIGHT_OUTPUT_TEST = 4;
    /// <summary>
    /// Ensures that Tx Power and ZigBee Channel are valid for the configuration given by the user
    /// </summary>
    /// <param name="viewModel">ViewModel that needs to be validated</param>
    internal static void MarkInvalidParameters(FeatureViewModel viewModel)
    {
        // Any view model that is not FccViewModelData, including null, fails this pattern and
        // raises ArgumentException.
        if (viewModel as FccViewModelData is FccViewModelData viewModelData)
        {
            switch (viewModelData.FeatureEnabled)
            {
                case (true):
                {
                    switch (viewModelData.TestId.Value)
                    {
                        case TESTID_RECEIVE_ONLY_TEST:
                        case TESTID_LIGHT_OUTPUT_TEST:
                            {
                                // Only flags the field; the value is left unchanged so the user
                                // can see and correct it.
                                if (viewModelData.TxPower.Value != viewModelData.TxPowerDefaultValue)
                                {
                                    viewModelData.TxPower.Status = ParameterStatus.Error;
                                    viewModelData.TxPower.StatusMessage = string.Format(
                                        Strings.SpareLabelN, (viewModelData.TxPowerDefaultValue),
                                        FccViewModelDefaults.FccTestIds[viewModelData.TestId.Value]);
                                }
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    // Runs after the switch rather than inside it, so a light-output test gets
                    // both the transmit power check and this channel check.
                    if (viewModelData.TestId.Value == TESTID_LIGHT_OUTPUT_TEST)
                    {
                        if (viewModelData.ZigBeeChannel.Value != viewModelData.ZigBeeChannelDefaultValue)
                        {
                            viewModelData.ZigBeeChannel.Status = ParameterStatus.Error;
                            viewModelData.ZigBeeChannel.StatusMessage = string.Format(
                                Strings.SpareText, FccViewModelDefaults.FccZigbeeChannels[viewModelData.ZigBeeChannelDefaultValue],
                                FccViewModelDefaults.FccTestIds[viewModelData.TestId.Value]);
                        }
                        // This break leaves the outer switch on FeatureEnabled, so the break below
                        // is reached only for other test ids.
                        break;
                    }
                    break;
                }
                // With the feature disabled no field is flagged; statuses already set are left as
                // they are.
                default:
                    break;
            }
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(viewModel)));
        }
    }

    /// <summary>
    /// Sets the default value of TxPower if the TestId is ReceiveOnly or LightOutput,
    /// and the default value of ZigBeeChannel if the TestId is LightOutput.
    /// Perfroms fresh validation again to check if there are any potential validation errors. 
    /// </summary>
    /// <param name="viewModel">Viewmodel which needs to be validated again.</param>
    internal static void ResetToDefaultsAndValidate(FeatureViewModel viewModel)
    {
        if (viewModel as FccViewModelData is FccViewModelData viewModelData)
        {
            // Defaults are written before Validate runs so the fresh validation sees the corrected
            // values.
            if (viewModelData.TestId.Value == TESTID_RECEIVE_ONLY_TEST || viewModelData.TestId.Value == TESTID_LIGHT_OUTPUT_TEST)
            {
                if (viewModelData.TxPower.Value != viewModelData.TxPowerDefaultValue)
                {
                    viewModelData.SetTxPowerToDefaultValue();
                }
            }
            if (viewModelData.TestId.Value == TESTID_LIGHT_OUTPUT_TEST)
            {
                if (viewModelData.ZigBeeChannel.Value != viewModelData.ZigBeeChannelDefaultValue)
                {
                    viewModelData.SetZigBeeChannelToDefault();
                }
            }
            // Runs even when nothing was reset, so calling this method always refreshes the
            // validation state.
            viewModelData.Validate();
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(viewModel)));
        }
    }
}
