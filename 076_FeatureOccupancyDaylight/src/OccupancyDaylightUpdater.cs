/*
 * Accepts only an OccupancyDaylightViewModel and throws InvalidCastException with the feature id
 * for anything else. It then casts the model to OccupancyDaylightViewModelData and sets
 * HasScriptV2Values from its feature version.
 */
using System;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;

internal static class OccupancyDaylightUpdater
{
    internal static void UpdateFromModel(IDeviceProperties properties, FeatureViewModel model)
    {
        OccupancyDaylightViewModel occModel = model as OccupancyDaylightViewModel;
        if (occModel == null) throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        OccupancyDaylightViewModelData thisModel = (OccupancyDaylightViewModelData)occModel;
        CorrectModeldata(thisModel);
    }
    private static void CorrectModeldata(OccupancyDaylightViewModelData model) {
        // Feature version 1 gives true, and version 0 gives false.
        model.HasScriptV2Values = model.FeatureVersion > 0;
    }
}
