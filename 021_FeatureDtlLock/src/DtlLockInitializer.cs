/*
 * Fills a DTL Lock view model from device properties: InitializeModel rejects a null model or one
 * that is not DtlLockViewModelData, then FeatureEnabled is reset to false and overwritten only
 * when the device reports an enable value.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDtlLock;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using Utility;

internal static class DtlLockInitializer
{
	internal static void InitializeModel(IDeviceProperties properties, FeatureViewModel model)
	{
		if (model == null)
		{
			throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
		}
		DtlLockViewModelData dtlLockViewModelData = model as DtlLockViewModelData;
		if (dtlLockViewModelData == null)
		{
			throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
		}
		// A properties object that is not IPropertiesDtlLock arrives as null, so
		// ApplyDeviceProperties returns early and the model keeps the false set first.
		DtlLockInitializer.InitializeDtlLockModel(properties as IPropertiesDtlLock, dtlLockViewModelData);
	}

	private static void InitializeDtlLockModel(IPropertiesDtlLock properties, DtlLockViewModelData model)
	{
		model.FeatureEnabled = false;
		DtlLockInitializer.ApplyDeviceProperties(properties, model);
	}

	private static void ApplyDeviceProperties(IPropertiesDtlLock properties, DtlLockViewModelData model)
	{
		if (properties == null)
		{
			return;
		}
		if (properties.EnableDtlLock == null)
		{
			model.FeatureEnabled = false;
			return;
		}
		// Only a value of exactly 1 enables the feature; 0, 2 or any other value gives false.
		model.FeatureEnabled = (properties.EnableDtlLock.Value == 1);
	}

	private const int NOTAVAILABLE = 0;
	private const byte UNLOCKED = 0;
}
