/*
 * Checks and corrects a multichannel current setting held in a view model. ApplyChannelLimits only
 * flags problems: it marks the current group Bad for an out-of-range channel count, then checks
 * the sum of active currents against SumMinValue and SumMaxValue. BalanceChannels repairs values
 * instead, and then clears the group status. Both public methods reject a null or wrong-typed view
 * model with ArgumentException.
 */
using System;
using FeatureAocMultiChannel;
using FeatureGenerics.ViewModel;

internal static class AocChannelRules
{
    internal static void ApplyChannelLimits(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var aocMultiChannelViewModel =
            viewModel as AocMultiChannelViewModelData;

        if (aocMultiChannelViewModel == null)
        {
            throw new ArgumentException(
                String.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                              typeof(AocMultiChannelViewModel)));
        }

        // The count is out of range when it is below 1, above MaxNumberOfChannels, or above the
        // number of channel parameters; for example, 5 active channels with a maximum of 4 marks
        // the group Bad.
        if (aocMultiChannelViewModel.NumberOfActiveChannels.Value < 1 ||
            aocMultiChannelViewModel.NumberOfActiveChannels.Value > aocMultiChannelViewModel.MaxNumberOfChannels ||
            aocMultiChannelViewModel.NumberOfActiveChannels.Value > aocMultiChannelViewModel.Currents.Parameters.Count)
        {
            aocMultiChannelViewModel.Currents.StatusMessage = Strings.PrimaryResourceText;
            aocMultiChannelViewModel.Currents.Status = ParameterStatus.Bad;
        }
        // This resolves to the private overload, not back to this one, because the argument's
        // static type is AocMultiChannelViewModelData.
        ApplyChannelLimits(aocMultiChannelViewModel);
    }

    internal static void BalanceChannels(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var aocMultiChannelViewModel =
            viewModel as AocMultiChannelViewModelData;

        if (aocMultiChannelViewModel == null)
        {
            throw new ArgumentException(
                String.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                              typeof(AocMultiChannelViewModel)));
        }
        // This is the same range test as in ApplyChannelLimits, but here an invalid count is
        // replaced by MaxNumberOfChannels with its status reset, so the loops below use that
        // count.
        if (aocMultiChannelViewModel.NumberOfActiveChannels.Value < 1 ||
            aocMultiChannelViewModel.NumberOfActiveChannels.Value > aocMultiChannelViewModel.MaxNumberOfChannels ||
            aocMultiChannelViewModel.NumberOfActiveChannels.Value > aocMultiChannelViewModel.Currents.Parameters.Count)
        {
            aocMultiChannelViewModel.NumberOfActiveChannels.Value = aocMultiChannelViewModel.MaxNumberOfChannels;
            aocMultiChannelViewModel.NumberOfActiveChannels.Status = ParameterStatus.Unknow;
            aocMultiChannelViewModel.NumberOfActiveChannels.StatusMessage = String.Empty;
        }

        int sumCurrents = 0;
        for (int i = 0; i < aocMultiChannelViewModel.NumberOfActiveChannels.Value; i++)
        {
            sumCurrents += aocMultiChannelViewModel.Currents.Parameters[i].Channel.Value;
        }

        // When the sum falls outside SumMinValue to SumMaxValue, every active channel is set to
        // its own Min, and channels beyond the active count keep their values.
        if (sumCurrents > aocMultiChannelViewModel.SumMaxValue || sumCurrents < aocMultiChannelViewModel.SumMinValue)
        {
            for (int i = 0; i < aocMultiChannelViewModel.NumberOfActiveChannels.Value; i++)
            {
                aocMultiChannelViewModel.Currents.Parameters[i].Channel.Value = aocMultiChannelViewModel.Currents.Parameters[i].Channel.Min;
                aocMultiChannelViewModel.Currents.Parameters[i].Channel.Status = ParameterStatus.Unknow;
                aocMultiChannelViewModel.Currents.Parameters[i].Channel.StatusMessage = String.Empty;
            }
        }

        // The group status is cleared whether or not anything above was changed.
        aocMultiChannelViewModel.Currents.StatusMessage = string.Empty;

        aocMultiChannelViewModel.Currents.Status = ParameterStatus.Unknow;
    }

    private static void ApplyChannelLimits(AocMultiChannelViewModelData viewModel)
    {
        // The sum check is skipped when the group is not valid.
        if (!viewModel.Currents.IsValid)
            return;

        string message = string.Empty;
        var isBad = false;

        int sumCurrents = 0;
        for (int i = 0; i < viewModel.NumberOfActiveChannels.Value; i++)
        {
            sumCurrents += viewModel.Currents.Parameters[i].Channel.Value;
        }
        // Example: SumMaxValue 100 with active currents 60 and 50 gives 110, so the secondary
        // message is chosen. Both tests run, so a sum above the maximum and below the minimum at
        // once would end with the tertiary message.
        if (sumCurrents > viewModel.SumMaxValue)
        {
            message = Strings.SecondaryResourceText;
            isBad = true;
        }
        if (sumCurrents < viewModel.SumMinValue)
        {
            message = Strings.TertiaryResourceText;
            isBad = true;
        }

        if (isBad)
        {
            // Every channel parameter is marked with the same message, including those beyond the
            // active count.
            foreach (AocChannel ch in viewModel.Currents.Parameters)
            {
                ch.StatusMessage = message;
                ch.Status = ParameterStatus.Bad;
            }
            viewModel.Currents.StatusMessage = message;
            viewModel.Currents.Status = ParameterStatus.Bad;
        }
    }

}
