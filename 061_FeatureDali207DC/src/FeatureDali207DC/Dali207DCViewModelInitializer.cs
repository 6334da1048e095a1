/*
 * Checks that the view model passed to Init exists and is a Dali207DCViewModelData, then passes it
 * with the device properties to ApplyProperties.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using System;

namespace FeatureDali207DC
{
  public static class Dali207DCViewModelInitializer
  {
    public static void Init(IDeviceProperties properties, FeatureViewModel model)
    {
      if (model == null)
        throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
      // A view model of any other type raises InvalidCastException naming its FeatureId.
      if (!(model is Dali207DCViewModelData viewModelData))
        throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
      // The 'as' cast gives null when properties does not implement IPropertiesDali207DC, so
      // ApplyProperties can receive null properties.
      Dali207DCViewModelInitializer.ApplyProperties(properties as IPropertiesDali207DC, viewModelData);
    }

    private static void ApplyProperties(IPropertiesDali207DC properties, Dali207DCViewModelData model)
    {
    }
  }
}
