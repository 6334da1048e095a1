/*
 * Copies device properties onto an energy-meter view model, after checking that the model is not
 * null and has the right type.
 */
using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class EnergyMeterBinder
{
	internal static void BindEnergyMeterViewModel(IDeviceProperties properties, FeatureViewModel model)
	{
		if (model == null)
		{
			throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
		}
		FeatureEnergyMeter.EnergyMeterViewModel energyMeterViewModel = model as FeatureEnergyMeter.EnergyMeterViewModel;
		if (energyMeterViewModel == null)
		{
			throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
		}
		BindEnergyMeterViewModel(properties, energyMeterViewModel);
	}

	private static void BindEnergyMeterViewModel(IDeviceProperties properties, FeatureEnergyMeter.EnergyMeterViewModel viewModel)
	{
		if (properties != null)
		{
			bool? autoResetEnergyConsumedEnabled = properties.AutoResetEnergyConsumedEnabled;
			if (autoResetEnergyConsumedEnabled.HasValue)
			{
				// The auto-reset flag is copied only when the device reports a value, so a null
				// leaves the model's current setting.
				viewModel.AutoResetEnergy = properties.AutoResetEnergyConsumedEnabled.Value;
			}
		}
		// Feature versions above 1 turn actual power consumption on, and nothing here turns it off
		// again.
		if (viewModel.FeatureVersion > 1L)
		{
			viewModel.HasActualPowerConsumption = true;
		}
	}
}
