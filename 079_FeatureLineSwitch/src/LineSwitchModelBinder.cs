/*
 * Copies device-reported line switch capabilities onto a LineSwitchViewModelData. The internal
 * overload checks the model's type and passes the properties on as IPropertiesLineSwitch, which is
 * null when the device properties do not implement that interface. The private overload sets each
 * flag only when the device supplies a value and otherwise keeps the model's existing one.
 * Level-two support is read only for feature version 2 or later.
 */
using System;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using FeatureLineSwitch;

internal static class LineSwitchModelBinder
{
    internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        FeatureViewModel modelViewModel = model;

        // A null model throws ArgumentException; the check below throws InvalidCastException
        // naming the FeatureId when the model is of another type.
        if (modelViewModel == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        LineSwitchViewModelData lineSwitchViewModelData = model as LineSwitchViewModelData;

        if (lineSwitchViewModelData == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        ApplyProperties((object)properties as DeviceLayerInterface.FeatureProperties.IPropertiesLineSwitch, lineSwitchViewModelData);
    }

    private static void ApplyProperties(DeviceLayerInterface.FeatureProperties.IPropertiesLineSwitch properties, LineSwitchViewModelData model)
    {
        var genericViewModelVersion = model.FeatureVersion;

        // Any positive version clears HasFadeValues first, so it ends up true only if the device
        // reports fade options; this reset happens even when properties is null.
        if (genericViewModelVersion > 0)
        {
            var lineSwitchViewModelData = model;
            lineSwitchViewModelData.HasFadeValues = false;
        }

        var properties1 = properties;

        if (properties1 == null)
        {
            return;
        }

        bool? propertiesLineSwitchHasEnabled = properties.LineSwitchHasEnabled;
        if (propertiesLineSwitchHasEnabled.HasValue)
        {
            model.HasEnabled = properties.LineSwitchHasEnabled.Value;
        }

        int? switchNote1HighVoltageMaxValue = properties.LineSwitchNote1HighVoltageMaxValue;
        // Set to 0 when the device reports a value and 1 otherwise; only 0 copies the value.
        int maxValueMissing = switchNote1HighVoltageMaxValue.HasValue
            ? 0
            : 1;
        if (maxValueMissing == 0)
        {
            model.Note1HighVoltageMaxValue = properties.LineSwitchNote1HighVoltageMaxValue.Value;
        }

        propertiesLineSwitchHasEnabled = properties.LineSwitchShowNote2;
        if (propertiesLineSwitchHasEnabled.HasValue)
        {
            model.ShowNote2 = properties.LineSwitchShowNote2.Value;
        }

        propertiesLineSwitchHasEnabled = properties.LineSwitchShowFadeOptions;
        if (propertiesLineSwitchHasEnabled.HasValue)
        {
            model.HasFadeValues = properties.LineSwitchShowFadeOptions.Value;
        }

        // Version 1 models return here with HasSecondEnabled untouched. From version 2 on, it is
        // reset to false and then taken from LineSwitchHasLevelTwo when present.
        if (model.FeatureVersion < 2)
        {
            return;
        }

        model.HasSecondEnabled = false;
        var supported = properties.LineSwitchHasLevelTwo;

        if (supported.HasValue)
        {
            model.HasSecondEnabled = properties.LineSwitchHasLevelTwo.Value;
        }
    }
}
