using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureStepDimming;

/// <summary>
/// Initializes the step dimming view model from the device properties: whether the feature can be
/// switched, and the dim-level range of each line.
/// </summary>
internal static class ViewModelInitializer
{
	internal static void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel)
	{
		if (viewModel == null)
		{
			throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
		}

		if (!(viewModel is StepDimmingViewModelData model))
		{
			throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));
		}

		// Devices whose properties hold no step dimming data leave the model unchanged.
		if (!(properties is IPropertiesStepDimming stepDimming))
		{
			return;
		}

		if (stepDimming.StepDimmingHasEnabled.HasValue)
		{
			model.HasEnabled = stepDimming.StepDimmingHasEnabled.Value;
		}

		// A limit the device does not report keeps its earlier value.
		SetRange(model.BiLevelActiveDimLevel, stepDimming.BiMinDimLevel, stepDimming.BiMaxDimLevel);
		SetRange(model.TriLevelLine1ActiveDimLevel, stepDimming.TriLine1MinDimLevel, stepDimming.TriLine1MaxDimLevel);
		SetRange(model.TriLevelLine2ActiveDimLevel, stepDimming.TriLine2MinDimLevel, stepDimming.TriLine2MaxDimLevel);

		model.ValidateAndCorrect();
	}

	private static void SetRange(Parameter<byte> parameter, int? min, int? max)
	{
		if (min.HasValue)
		{
			parameter.Min = (byte)min.Value;
		}

		if (max.HasValue)
		{
			parameter.Max = (byte)max.Value;
		}
	}
}
