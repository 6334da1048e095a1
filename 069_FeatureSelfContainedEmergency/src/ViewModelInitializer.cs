using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureSelfContainedEmergency;

/// <summary>
/// Copies the battery settings the device reports into the self-contained emergency model.
/// </summary>
internal static class ViewModelInitializer
{
    internal static void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel)
    {
        if (!(viewModel is SelfContainedEmergencyViewModelData model))
            throw new System.ArgumentException(
                string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                    nameof(SelfContainedEmergencyViewModelData)));

        // Devices whose properties hold no emergency settings leave the model as it is.
        if (!(properties is IPropertiesSelfContainedEmergency emergencyProperties)) return;

        if (emergencyProperties.SelfContainedEmergencyBatteryType.HasValue)
            model.BatteryTypeProperty = (byte)emergencyProperties.SelfContainedEmergencyBatteryType.Value;

        if (emergencyProperties.SelfContainedEmergencyBatteryTypeConfigurable.HasValue)
            model.BatteryTypeConfigurableProperty = emergencyProperties.SelfContainedEmergencyBatteryTypeConfigurable.Value;
    }
}
