/*
 * Copies device capabilities into an interface selection view model. ApplyViewModel rejects a null
 * or wrongly typed model, then passes the properties cast to IPropertiesInterfaceSelection. If
 * that cast fails, the resulting null makes SetViewModelProperties leave the model unchanged.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using System;

static class InterfaceSelectionApplier
{
    internal static void ApplyViewModel(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model is null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (model is not InterfaceSelectionViewModelData interfaceSelectionViewModel)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        SetViewModelProperties(properties as IPropertiesInterfaceSelection, interfaceSelectionViewModel);
    }
    static void SetViewModelProperties(IPropertiesInterfaceSelection properties, InterfaceSelectionViewModelData model)
    {
        if (properties is not null)
        {
            // Each flag is overwritten only when the device reports a value, so a null keeps the
            // flag's previous value.
            if (properties.SupportsAmpDim is not null) model.HasAmpDim = (bool)properties.SupportsAmpDim;
            if (properties.SupportsMinDimLevel is not null)
            {
                model.Has1To10V = (bool)properties.SupportsMinDimLevel;
                if (model.Has1To10V)
                {
                    // A device that supports a minimum dim level forces the interface selection to
                    // 1; false leaves the current selection as it is.
                    model.SelectedInterface.Value = 1;
                }
            }
            if (properties.SupportsLineSwitch is not null) model.HasLineSwitch = (bool)properties.SupportsLineSwitch;
        }
    }
}
