/*
 * Checks that a feature view model is the Dali102MC view model type, then sets the allowed ranges
 * of its minimum and maximum level settings from the device properties. A null or wrongly typed
 * model throws, and range setup is skipped when the properties lack the DALI 102 interface. Each
 * min and max pair is cross-linked, so the minimum's upper bound is the current maximum and the
 * maximum's lower bound is the current minimum.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDali102MC;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using Utility;

static class DeviceFeatureInitializer
{
	internal static void ValidateAndInitialize(IDeviceProperties properties, FeatureViewModel model)
	{
		if (model == null)
		{
			throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
		}
		Dali102MCViewModelData viewModelData = model as Dali102MCViewModelData;
		if (viewModelData == null)
		{
			throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
		}
		// The as cast yields null for properties that aren't IPropertiesDali102, which
		// InitializeLevels treats as nothing to do.
		InitializeLevels(properties as IPropertiesDali102, viewModelData);
	}

	private static void InitializeLevels(IPropertiesDali102 properties, Dali102MCViewModelData model)
	{
		if (properties == null)
		{
			return;
		}
		// Without a device minimum dim level, only the cross-links are set and the existing
		// minimum values stay.
		if (!properties.MinimumDimLevel.HasValue)
		{
			model.MinLevel.Max = model.MaxLevel.Value;
			model.MaxLevel.Min = model.MinLevel.Value;
			model.MinLevel_2.Max = model.MaxLevel_2.Value;
			model.MaxLevel_2.Min = model.MinLevel_2.Value;
			model.MinLevel_3.Max = model.MaxLevel_3.Value;
			model.MaxLevel_3.Min = model.MinLevel_3.Value;
			// The fourth level pair is only touched for this one feature version.
			if (model.FeatureVersion == ConfigValues.oi(3))
			{
				model.MinLevel_4.Max = model.MaxLevel_4.Value;
				model.MaxLevel_4.Min = model.MinLevel_4.Value;
			}
		}
		else
		{
			// The lower bound goes through LightLevelToArcPower, but the value is assigned
			// unconverted; the value is set before MaxLevel.Min reads it, so the max's bound
			// follows the new minimum.
			model.MinLevel.Min = (byte)Utility.Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
			model.MinLevel.Max = model.MaxLevel.Value;
			model.MinLevel.Value = (byte)properties.MinimumDimLevel.Value;
			model.MaxLevel.Min = model.MinLevel.Value;
			model.MinLevel_2.Min = (byte)Utility.Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
			model.MinLevel_2.Max = model.MaxLevel_2.Value;
			model.MinLevel_2.Value = (byte)properties.MinimumDimLevel.Value;
			model.MaxLevel_2.Min = model.MinLevel_2.Value;
			model.MinLevel_3.Min = (byte)Utility.Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
			model.MinLevel_3.Max = model.MaxLevel_3.Value;
			model.MinLevel_3.Value = (byte)properties.MinimumDimLevel.Value;
			model.MaxLevel_3.Min = model.MinLevel_3.Value;
			if (model.FeatureVersion == ConfigValues.oi(3))
			{
				model.MinLevel_4.Min = (byte)Utility.Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
				model.MinLevel_4.Max = model.MaxLevel_4.Value;
				model.MinLevel_4.Value = (byte)properties.MinimumDimLevel.Value;
				model.MaxLevel_4.Min = model.MinLevel_4.Value;
			}
		}
	}
}
