/// <summary>
/// Moves values read from a device into a power-supply view model. The public entry checks the
/// model, then casts the properties to the power-supply interface. A failed cast, or a model at
/// feature version 1 or lower, leaves the model untouched. Otherwise each nullable device value
/// that has a value overwrites its model counterpart, and absent values keep the model's current
/// value.
/// </summary>
internal static class SrPowerSupplyPropertyMapper
{
    internal static void ApplyDeviceProperties(global::DeviceLayerInterface.IDeviceProperties properties, global::FeatureGenerics.ViewModel.FeatureViewModel model)
    {
        // A null model raises ArgumentException, while a model of the wrong type raises
        // InvalidCastException.
        if (model is null)
        {
            throw new global::System.ArgumentException(global::FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        if (!(model is global::FeatureSrPowerSupply.SrPowerSupplyViewModelData viewModel))
        {
            throw new global::System.InvalidCastException(string.Format(global::FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // The as cast gives null for null or non-power-supply properties, and the overload below
        // treats that as nothing to apply.
        ApplyDeviceProperties(properties as global::DeviceLayerInterface.FeatureProperties.IPropertiesSrPowerSupply, viewModel);
    }

    private static void ApplyDeviceProperties(global::DeviceLayerInterface.FeatureProperties.IPropertiesSrPowerSupply properties, global::FeatureSrPowerSupply.SrPowerSupplyViewModelData viewModel)
    {
        if (properties is null)
        {
            return;
        }
        if (viewModel.FeatureVersion <= 1)
        {
            return;
        }
        
        ApplySrPowerSupplyProperties(properties, viewModel);
    }

    private static void ApplySrPowerSupplyProperties(global::DeviceLayerInterface.FeatureProperties.IPropertiesSrPowerSupply properties, global::FeatureSrPowerSupply.SrPowerSupplyViewModelData viewModel)
    {
        if (properties.HasSrPsuCurrentSelect.HasValue)
        {
            viewModel.HasCurrentSelect = properties.HasSrPsuCurrentSelect.Value;
        }
        if (properties.HasSrPsuAutoDisable.HasValue)
        {
            viewModel.HasAutoDisable = properties.HasSrPsuAutoDisable.Value;
        }
        if (properties.HasSrPsuHeartBeat.HasValue)
        {
            viewModel.HasHeartBeat = properties.HasSrPsuHeartBeat.Value;
        }
        if (properties.HasSrPsuLastGasp.HasValue)
        {
            viewModel.HasLastGasp = properties.HasSrPsuLastGasp.Value;
        }
        // Enabled state goes to the base FeatureEnabled property, not to a dictionary parameter.
        if (properties.SrPsuEnabled.HasValue)
        {
            viewModel.FeatureEnabled = properties.SrPsuEnabled.Value;
        }
        if (properties.SrPsuCurrentSelect.HasValue)
        {
            viewModel.CurrentSelect.Value = properties.SrPsuCurrentSelect.Value;
        }
        if (properties.SrPsuAutoDisable.HasValue)
        {
            viewModel.AutoDisable.Value = properties.SrPsuAutoDisable.Value;
        }
        // Two device names differ from their model names: SrPsuHBEnable feeds HeartBeat and
        // SrPsuLastGaspEnable feeds LastGasp.
        if (properties.SrPsuHBEnable.HasValue)
        {
            viewModel.HeartBeat.Value = properties.SrPsuHBEnable.Value;
        }
        if (properties.SrPsuLastGaspEnable.HasValue)
        {
            viewModel.LastGasp.Value = properties.SrPsuLastGaspEnable.Value;
        }
    }
}
