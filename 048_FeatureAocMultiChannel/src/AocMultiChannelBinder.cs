/*
 * Copies the AOC multi-channel limits and defaults that a device reports into the feature view
 * model. The public entry rejects a null or wrongly typed model with an exception, then hands the
 * properties to a private overload. That overload applies each nullable property only when it has
 * a value. SetMinMaxCurrent then sets per-channel current ranges on a clone of the currents
 * container and copies the clone back into the model.
 */
using System;
using System.Collections.Generic;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureAocMultiChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

static class AocMultiChannelBinder
{
    public static void BindDeviceProperties(IDeviceProperties properties, FeatureViewModel model)
    {
		if (model is null)
		{
			throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
		}
		if (!(model is AocMultiChannelViewModelData aocMcComponentTestModel))
		{
			throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
		}
		// The `as` cast yields null for any other properties type, and the overload then returns
		// without binding anything.
		BindDeviceProperties(properties as IPropertiesAocMultiChannel, aocMcComponentTestModel);
    }

    private static void BindDeviceProperties(IPropertiesAocMultiChannel properties, AocMultiChannelViewModelData model)
    {
		if (properties is null)
		{
			return;
		}
		if (properties.MultiChannelMaxNumberOfChannels != null)
		{
			// The active-channel count starts at its maximum, so Value is set together with Max.
			model.NumberOfActiveChannels.Max = properties.MultiChannelMaxNumberOfChannels.Value;
			model.NumberOfActiveChannels.Value = properties.MultiChannelMaxNumberOfChannels.Value;
			model.MaxNumberOfChannels = properties.MultiChannelMaxNumberOfChannels.Value;
		}
		if (properties.MultiChannelMinNumberOfChannels != null)
		{
			model.NumberOfActiveChannels.Min = properties.MultiChannelMinNumberOfChannels.Value;
			model.MinNumberOfChannels = properties.MultiChannelMinNumberOfChannels.Value;
		}
		if (properties.MultiChannelAocEnableHide != null)
		{
			// Only a reported value of 1 enables hiding; 0 or any other number gives false.
			model.EnableHide = (properties.MultiChannelAocEnableHide.Value == 1);
		}
		if (properties.MultiChannelAocMinCurrentSum != null)
		{
			model.SumMinValue = properties.MultiChannelAocMinCurrentSum.Value;
		}
		if (properties.MultiChannelAocMaxCurrentSum != null)
		{
			model.SumMaxValue = properties.MultiChannelAocMaxCurrentSum.Value;
		}
		if (properties.MultiChannelAocDefaultCurrentChannel1 != null)
		{
			// Defaults exist only for the first two channels, at Parameters[0] and [1].
			model.Currents.Parameters[0].Channel.Value = properties.MultiChannelAocDefaultCurrentChannel1.Value;
		}
		if (properties.MultiChannelAocDefaultCurrentChannel2 != null)
		{
			model.Currents.Parameters[1].Channel.Value = properties.MultiChannelAocDefaultCurrentChannel2.Value;
		}
		SetMinMaxCurrent(properties, model);
	}

	private static void SetMinMaxCurrent(IPropertiesAocMultiChannel aocmcProperties, AocMultiChannelViewModelData model)
	{
		// Holds min/max pairs in channel order, so channel k reads entries 2k and 2k+1; for
		// example, the third channel reads entries 4 and 5.
		var currents = new List<int?>()
		{
			aocmcProperties.MultiChannelAocMinCurrentChannel1,
			aocmcProperties.MultiChannelAocMaxCurrentChannel1,
			aocmcProperties.MultiChannelAocMinCurrentChannel2,
			aocmcProperties.MultiChannelAocMaxCurrentChannel2,
			aocmcProperties.MultiChannelAocMinCurrentChannel3,
			aocmcProperties.MultiChannelAocMaxCurrentChannel3,
			aocmcProperties.MultiChannelAocMinCurrentChannel4,
			aocmcProperties.MultiChannelAocMaxCurrentChannel4,
			aocmcProperties.MultiChannelAocMinCurrentChannel5,
			aocmcProperties.MultiChannelAocMaxCurrentChannel5,
			aocmcProperties.MultiChannelAocMinCurrentChannel6,
			aocmcProperties.MultiChannelAocMaxCurrentChannel6
		};

		// The ranges are set on this clone and written back through one Copy call at the end.
		var currentsCopy = (ContainerParameter<AocChannel>)model.Currents.Clone();

		int index = 0;
		foreach (AocChannel chnl in currentsCopy.Parameters)
		{
			int minChnl = 0;
			int maxChnl = 0;
			bool isMinValid = false;
			bool isMaxValid = false;

			if (currents[index] != null)
			{
				minChnl = currents[index].Value;
				isMinValid = true;
			}

			// Moves from the min entry to the max entry of the same channel.
			index++;

			if (currents[index] != null)
			{
				maxChnl = currents[index].Value;
				isMaxValid = true;
			}

			// A range is applied only when both bounds are reported; if only one is present, the
			// channel keeps its current limits.
			if (isMinValid && isMaxValid)
			{
				chnl.Channel.Min = minChnl;
				chnl.Channel.Max = maxChnl;
			}

			// Skips to the next channel's min entry.
			index++;
		}
		model.Currents.Copy(currentsCopy);
	}
}
