using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDtlUnlock;
using FeatureGenerics.ViewModel;

internal static class DtlUnlockInitializer
{
    private const int NOTAVAILABLE = 0;
    private const byte DEACTIVATED = 0;
    private const byte UNLOCKED = 0;

    /// <summary>
    /// Initialize the DTL unlock feature view model.
    /// </summary>
    /// <param name="properties">DTL unlock feature properties</param>
    /// <param name="model">DTL unlock feature view model</param>
    /// <returns></returns>
    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
    {
        // Check arguments
        if (model is null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        DtlUnlockViewModelData dtlUnlockModel = model as DtlUnlockViewModelData;
        if (dtlUnlockModel is null)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // A properties object of the wrong type arrives here as null and leaves the defaults in
        // place.
        InitializeDtlUnlock(properties as IPropertiesDtlUnlock, dtlUnlockModel);
    }

    /// <summary>
    /// Initialize the DTL unlock feature view model class.
    /// </summary>
    /// <param name="properties">DTL unlock feature properties</param>
    /// <param name="model">DTL unlock feature view model</param>
    /// <returns></returns>
    private static void InitializeDtlUnlock(IPropertiesDtlUnlock properties, DtlUnlockViewModelData model)
    {
        // Whether the feature is shown depends on the driver temperature protection properties,
        // not on the unlock properties.
        model.FeatureEnabled = IsDtlUnlockEnabled(properties as IPropertiesDriverTemperatureProtection);

        // Defaults are set before the null check so a device without unlock properties still
        // starts at zero for both values.
        model.UnlockCommandValue.Value = DEACTIVATED;
        model.LockStatusValue.Value = UNLOCKED;

        if (properties is null)
        {
            return;
        }

        // Unlock Command value
        if (properties.UnlockCommand != null)
        {
            // The cast to byte silently drops higher bits, so 0x1FF becomes 0xFF.
            model.UnlockCommandValue.Value = (byte)properties.UnlockCommand;
        }

        // Lock Status
        if (properties.LockStatus != null)
        {
            model.LockStatusValue.Value = (byte)properties.LockStatus;
        }
    }

    /// <summary>
    /// Method to read if the feature shall be shown or not (enabled or not).
    /// The feature is shown only if max_stop_dim is available and greater than 0,
    /// max_shutdown is available and both values are equal.
    /// </summary>
    /// <param name="properties">Feature properties</param>
    /// <returns></returns>
    private static bool IsDtlUnlockEnabled(IPropertiesDriverTemperatureProtection properties)
    {
        if (properties is null)
        {
            return false;
        }

        // A zero limit counts the same as a missing one and hides the feature.
        if (properties.MaxStopDim == null || properties.MaxStopDim == 0)
        {
            return false;
        }

        if (properties.MaxShutDown == null)
        {
            return false;
        }

        // Example: MaxStopDim 5 and MaxShutDown 5 show the feature; 5 and 6 hide it.
        return properties.MaxShutDown.Value == properties.MaxStopDim.Value;
    }
}
