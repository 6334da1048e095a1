/*
 * Copies a device's temperature-protection properties into the view-model data, then settles the
 * shutdown, stop-dim and start-dim values and their limits. The public entry checks the model's
 * type and hands off to the private overload. That overload first runs RangeInitializer, which
 * copies each property the device reports, sets the static trDevice flag from a comparison of
 * shutdown and stop-dim, and records in the configuration file whether start-dim was reported. For
 * feature versions above a threshold it then picks final values from trDevice and an app setting,
 * and last sets the stop-dim maximum and which parameters are shown.
 */
using System;
using System.Configuration;
using DeviceLayerInterface.FeatureProperties;
using FeatureDriverTemperatureProtection;

internal static class FeaturePropertyMapper
{
	private const byte NOTAVAILABLE = byte.MaxValue;

	/// <summary>
	/// Static, so a value set by one RangeInitializer call carries into later calls; it changes
	/// only when the device reports a shutdown value.
	/// </summary>
	private static bool trDevice;

	internal static void ApplyFeatureProperties(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel model)
	{
		if (model == null)
		{
			throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
		}
		if (!(model is FeatureDriverTemperatureProtection.DriverTemperatureProtectionViewModelData modelData))
		{
			throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
		}
		// A properties object of another type becomes null through the as-cast, and
		// RangeInitializer then returns without changing the model.
		ApplyFeatureProperties(properties as DeviceLayerInterface.FeatureProperties.IPropertiesDriverTemperatureProtection, modelData);
	}

	private static void ApplyFeatureProperties(IPropertiesDriverTemperatureProtection properties, DriverTemperatureProtectionViewModelData model)
	{
		// Set before the device limits are read, because RangeInitializer never writes
		// ShutDown.Max.
		model.ShutDown.Max = model.ShutDownDisabledValue;
		// Must run before the version branch, which reads the values and the trDevice flag set
		// here.
		RangeInitializer(properties, model);
		if (model.FeatureVersion > ConstantHelper.mm(1))
		{
			byte shutDownValue;
			if (trDevice)
			{
				shutDownValue = model.ShutDown.Value.ToString() == null ? model.ShutDownMaxValue : model.ShutDown.Value;
			}
			else if (model.ShutDown.Value != ConstantHelper.mm(14))
			{
				if (model.ShutDown.Value.ToString() == null)
				{
					shutDownValue = model.ShutDownMaxValue;
				}
				else if (ConfigurationManager.AppSettings[LookupStrings.mj(21673)].ToString().ToLower() == LookupStrings.mj(21694))
				{
					shutDownValue = model.ShutDownMaxValue;
				}
				else
				{
					shutDownValue = model.ShutDown.Value;
				}
			}
			else
			{
				shutDownValue = model.ShutDown.Value;
			}
			model.ShutDown.Value = shutDownValue;

			byte stopDimValue;
			if (trDevice)
			{
				stopDimValue = model.StopDim.Value.ToString() == null ? model.StopDimMaxValue : model.StopDim.Value;
			}
			else
			{
				// Without trDevice, stop-dim is forced to its maximum, dropping any device value
				// copied in RangeInitializer.
				stopDimValue = model.StopDimMaxValue;
			}
			model.StopDim.Value = stopDimValue;

			if (trDevice)
			{
				model.StartDim.Value = model.StartDim.Value.ToString() == null ? model.StartDim.Max : model.StartDim.Value;
			}
			else
			{
				model.StartDim.Value = model.StartDim.Max;
			}
		}
		// StopDimMaxValue here is the device limit from RangeInitializer when one was reported;
		// otherwise the disabled value limits stop-dim.
		model.StopDim.Max = model.HasStopDim ? model.StopDimMaxValue : model.StopDimDisabledValue;
		// This runs after ShutDown.Value was chosen, so that choice may already have used the
		// disabled value as its maximum.
		if (model.ShutDownMaxValue == model.ShutDownDisabledValue)
		{
			model.ShutDownMaxValue = (byte)ConstantHelper.mm(17);
		}
		model.StopDim.SetHasParameter(model.HasStopDim);
		model.ShutDown.SetHasParameter(model.HasShutdown);
	}

	private static void RangeInitializer(IPropertiesDriverTemperatureProtection properties, DriverTemperatureProtectionViewModelData model)
	{
		// With no properties, the model keeps its values and trDevice keeps the result of an
		// earlier call.
		if (properties == null)
		{
			return;
		}
		if (properties.DtlShutdown.HasValue)
		{
			// Compares the nullable values, so a missing stop-dim counts as different from a
			// present shutdown.
			if (properties.DtlShutdown != properties.DtlStopdim)
			{
				trDevice = ConstantHelper.mm(0) != 0;
			}
			else
			{
				trDevice = ConstantHelper.mm(1) != 0;
			}
		}
		if (properties.TMaxStart.HasValue)
		{
			model.TMaxStartValue = Convert.ToByte(properties.TMaxStart.Value);
		}
		if (properties.TMaxStop.HasValue)
		{
			model.TMaxStopValue = Convert.ToByte(properties.TMaxStop.Value);
		}
		if (properties.TMaxShutdown.HasValue)
		{
			model.TMaxShutdownValue = Convert.ToByte(properties.TMaxShutdown.Value);
		}
		if (properties.HideEnable.HasValue)
		{
			// Each Hide flag becomes a Has flag by comparing its 0/1 form with a constant.
			model.HasEnabled = (properties.HideEnable.Value ? 1 : 0) == ConstantHelper.mm(0);
		}
		if (properties.DtlHideShutdown.HasValue)
		{
			model.HasShutdown = (properties.DtlHideShutdown.Value ? 1 : 0) == ConstantHelper.mm(0);
		}
		if (properties.DtlHideStopDim.HasValue)
		{
			model.HasStopDim = (properties.DtlHideStopDim.Value ? 1 : 0) == ConstantHelper.mm(0);
		}
		if (properties.MaxStartDim.HasValue)
		{
			model.StartDim.Max = Convert.ToByte(properties.MaxStartDim.Value);
		}
		if (properties.MaxStopDim.HasValue)
		{
			model.StopDimMaxValue = Convert.ToByte(properties.MaxStopDim.Value);
		}
		if (properties.MaxShutDown.HasValue)
		{
			model.ShutDownMaxValue = Convert.ToByte(properties.MaxShutDown.Value);
		}
		if (properties.MinimumDimLevel.HasValue)
		{
			model.DimLevel.Min = Convert.ToByte(properties.MinimumDimLevel.Value);
		}
		if (properties.DtlStartdim.HasValue)
		{
			model.StartDim.Value = Convert.ToByte(properties.DtlStartdim.Value);
			// Written to the configuration file on every call, whether start-dim is present or
			// not.
			SaveAppSetting("IsStartDimValid", "true");
		}
		else
		{
			SaveAppSetting("IsStartDimValid", "false");
		}
		if (properties.DtlStopdim.HasValue)
		{
			model.StopDim.Value = Convert.ToByte(properties.DtlStopdim.Value);
		}
		if (properties.DtlShutdown.HasValue)
		{
			model.ShutDown.Value = Convert.ToByte(properties.DtlShutdown.Value);
			// Equal shutdown and stop-dim values are kept tied: stop-dim is copied from shutdown.
			if (properties.DtlShutdown == properties.DtlStopdim)
			{
				model.StopDim.Value = model.ShutDown.Value;
				if (properties.DtlStartdim.HasValue)
				{
					model.StartDim.Value = Convert.ToByte(properties.DtlStartdim.Value);
				}
			}
		}
		if (properties.DtlDimlevel.HasValue)
		{
			model.DimLevel.Value = Convert.ToByte(properties.DtlDimlevel.Value);
		}
		if (properties.DtlEnable.HasValue)
		{
			// DtlEnable is copied only when HideEnable is absent or false.
			if (!properties.HideEnable.GetValueOrDefault())
			{
				model.HasDtlEnable = properties.DtlEnable.Value;
			}
		}
	}

	/// <summary>
	/// The running application's settings are read-only, so a value is set by saving it to the
	/// program's configuration file and reloading the section.
	/// </summary>
	private static void SaveAppSetting(string key, string value)
	{
		Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
		configuration.AppSettings.Settings.Remove(key);
		configuration.AppSettings.Settings.Add(key, value);
		configuration.Save(ConfigurationSaveMode.Modified);
		ConfigurationManager.RefreshSection("appSettings");
	}
}
