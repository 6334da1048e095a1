/*
 * Copies optional emergency capabilities from a device's property set onto the emergency view
 * model. The public entry point checks that the model is present and of the right type, throwing
 * ArgumentException or InvalidCastException otherwise. It then casts the properties to
 * IPropertiesEmergency. Each property is applied only when it has a value, so absent ones leave
 * the model's existing values, such as its defaults, in place.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureEmergency;
using FeatureGenerics.ViewModel;

internal static class PropertyMapper
{
    internal static void MapDevicePropertiesToViewModel(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new System.ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(model is EmergencyViewModelData newModel))
        {
            throw new System.InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // Properties of another type become null here, and the mapping is then skipped without
        // error.
        MapEmergencyProperties(properties as IPropertiesEmergency, newModel);
    }

    private static void MapEmergencyProperties(IPropertiesEmergency properties, EmergencyViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        if (properties.EmergencyHasEnabled.HasValue)
        {
            model.HasEnabled = properties.EmergencyHasEnabled.Value;
        }

        if (properties.EmergencyAllowDimmingAvailable.HasValue)
        {
            model.HasDimmingOption = properties.EmergencyAllowDimmingAvailable.Value;
        }

        if (properties.EmergencyMin.HasValue)
        {
            model.EmergencyLevel.Min = properties.EmergencyMin.Value;
        }

        if (properties.EmergencyMax.HasValue)
        {
            model.EmergencyLevel.Max = properties.EmergencyMax.Value;
        }

        if (properties.EmergencyLevelUnit.HasValue)
        {
            // LevelInArcPower becomes true only when the unit's integer value equals the looked-up
            // constant; any other unit sets it false.
            model.LevelInArcPower = (int)properties.EmergencyLevelUnit.Value == ConstantLookup.mb(0);
        }
    }
}
