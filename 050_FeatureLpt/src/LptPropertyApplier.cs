using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;

using FeatureGenerics;
using FeatureGenerics.ViewModel;

using FeatureLpt;

/// <summary>
/// Initializes the LPT view model from device properties.
/// </summary>
internal static class LptPropertyApplier
{
    /// <summary>
    /// Initializes ViewModel with device property values.
    /// </summary>
    /// <param name="properties">Device properties.</param>
    /// <param name="viewModel">view model to be initialized from device properties.</param>
    /// <exception cref="System.ArgumentException">
    /// Thrown when featureViewModel is null.
    /// </exception>
    /// <exception cref="System.InvalidCastException">
    /// Thrown when featureViewModel cast to LptDataObject fails.
    /// </exception>
    internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel viewModel)
    {
        // if view model is null throw argument exception
        if(viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // if view modle cast to feature LPT data model fails throw invalid cast exception
        LptViewModelData viewModelData = viewModel as LptViewModelData;

        if(viewModelData == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));
        }

        // The cast gives null for properties without LPT data, and the overload treats that as
        // nothing to apply.
        ApplyProperties(properties as IPropertiesLpt, viewModelData);
    }

    /// <summary>
    /// Initializes the LPT view model data.
    /// </summary>
    /// <param name="properties">Device properties.</param>
    /// <param name="model">Lpt data model to be initialized.</param>
    private static void ApplyProperties(IPropertiesLpt properties, LptViewModelData model)
    {
        // Devices whose properties do not expose LPT data leave the model unchanged.
        if(properties == null)
        {
            return;
        }

        List<byte> lptTestIdMasks = properties.LptTestIdMask;

        // With no mask, the available list and test id keep their earlier values rather than being
        // cleared.
        if(lptTestIdMasks == null || lptTestIdMasks.Count <= 0)
        {
            return;
        }

        // BitArray numbers bits from the least significant bit of the first byte, so mask bytes {
        // 0x05 } set bits 0 and 2 and make test ids 0 and 2 available.
        BitArray bitArray = new BitArray(properties.LptTestIdMask.ToArray());

        model.AvailableTestId.Clear();

        // Each id in the TestId range is used directly as a bit index; ids beyond the bits of the
        // mask are treated as unavailable.
        for(int bitIndex = model.TestId.Min; bitIndex <= model.TestId.Max && bitIndex < bitArray.Length; bitIndex++)
        {
            if(bitArray[bitIndex])
            {
                model.AvailableTestId.Add((byte)bitIndex);
            }
        }

        if(model.AvailableTestId.Any())
        {
            // The first supported id becomes the default, so the current value always starts as a
            // test the device can run.
            model.TestId.Value = model.AvailableTestId.First();
        }

        // Validation runs after the test id is reassigned so IsValid reflects the new selection.
        model.Validate();
    }
}
