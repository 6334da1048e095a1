/*
 * Checks that a generic feature view model is present and of the dynadimmer type, then fills it in
 * place with default settings and a schedule of five preset scenes. LoadDeviceProperties does the
 * checks and passes the device properties, cast to the dynadimmer properties interface, on to
 * ApplyDefaults. ApplyDefaults sets flags and midnight-offset bounds from ConfigValues, lets
 * device properties override some of them, and finally rebuilds the schedule. Nothing is returned;
 * every change lands on the model passed in.
 */
using System;

internal static class DynadimmerPropertyLoader {
    /// <summary>
    /// A null model throws ArgumentException, and a model of another type throws
    /// InvalidCastException with its FeatureId in the message. Properties that do not implement the
    /// dynadimmer interface become null through the `as` cast, so only the config-based defaults
    /// and the schedule are applied.
    /// </summary>
    internal static void LoadDeviceProperties(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel model) {
      if (model == (FeatureGenerics.ViewModel.FeatureViewModel) null)
        throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
      if (!(model is FeatureDynadimmer.DynadimmerViewModelData dynadimmerViewModelData))
        throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, (object) model.FeatureId));
      ApplyDefaults(properties as DeviceLayerInterface.FeatureProperties.IPropertiesDynadimmer, dynadimmerViewModelData);
    }

    private static void ApplyDefaults(
      DeviceLayerInterface.FeatureProperties.IPropertiesDynadimmer properties,
      FeatureDynadimmer.DynadimmerViewModelData model) {
      // These assignments happen before the properties check, so they hold even when no dynadimmer
      // properties are supplied.
      model.HasFadeTime = ConfigValues.vc(1) != 0;
      model.FillStartOfGraph = ConfigValues.vc(1) != 0;
      model.MidnightOffset.Min = ConfigValues.vc(84);
      model.MidnightOffset.Max = ConfigValues.vc(85);
      // Each nullable device property overrides the model only when it has a value; an unset
      // property leaves whatever the model already held.
      if (properties != null) {
        DeviceLayerInterface.DynadimTimeBased? showTimeBased = properties.ShowTimeBased;
        if (showTimeBased.HasValue) {
          FeatureDynadimmer.DynadimmerViewModelData dynadimmerViewModelData = model;
          showTimeBased = properties.ShowTimeBased;
          DeviceLayerInterface.DynadimTimeBased dynadimTimeBased = showTimeBased.Value;
          dynadimmerViewModelData.TimeBasedType = dynadimTimeBased;
        }
        bool? showOverride = properties.ShowOverride;
        if (showOverride.HasValue) {
          FeatureDynadimmer.DynadimmerViewModelData dynadimmerViewModelData = model;
          showOverride = properties.ShowOverride;
          dynadimmerViewModelData.HasOverride = showOverride.Value;
        }
        int? minimumDimLevel = properties.MinimumDimLevel;
        if (minimumDimLevel.HasValue)
          model.MinDimLevel.Value = minimumDimLevel.Value;
        // Unlike the overrides above, this is a config value rather than a device value, and it is
        // assigned only when properties is non-null, so with null properties the model keeps its
        // previous MaxNumberOfScenes.
        model.MaxNumberOfScenes = ConfigValues.vc(4);
      }
      model.HasEnabled = ConfigValues.vc(1) != 0;
      // Clearing first means repeated calls replace the schedule rather than append to it;
      // afterwards the list holds exactly the five scenes added below, in this order.
      model.Schedule.Parameters.Clear();
      // Each scene's TwBased and extended-fade-time types are cast from config values, not taken
      // from the model. The DateTime arguments are year, month, day, hour, minute, second and
      // millisecond, and the constructor throws ArgumentOutOfRangeException if any combination is
      // invalid.
      FeatureDynadimmer.DynadimScene dynadimScene = new FeatureDynadimmer.DynadimScene((DeviceLayerInterface.DynadimTwBased) ConfigValues.vc(1), (DeviceLayerInterface.DynadimExtendedFadeTime) ConfigValues.vc(1));
      dynadimScene.Time.Value = new DateTime(ConfigValues.vc(7), ConfigValues.vc(0), ConfigValues.vc(0), ConfigValues.vc(26), ConfigValues.vc(1), ConfigValues.vc(1), ConfigValues.vc(1));
      dynadimScene.DimLevel.Value = ConfigValues.vc(86);
      model.Schedule.Parameters.Add(dynadimScene);
      dynadimScene = new FeatureDynadimmer.DynadimScene((DeviceLayerInterface.DynadimTwBased) ConfigValues.vc(1), (DeviceLayerInterface.DynadimExtendedFadeTime) ConfigValues.vc(1));
      dynadimScene.Time.Value = new DateTime(ConfigValues.vc(7), ConfigValues.vc(0), ConfigValues.vc(0), ConfigValues.vc(34), ConfigValues.vc(1), ConfigValues.vc(1), ConfigValues.vc(1));
      dynadimScene.DimLevel.Value = ConfigValues.vc(92);
      model.Schedule.Parameters.Add(dynadimScene);
      dynadimScene = new FeatureDynadimmer.DynadimScene((DeviceLayerInterface.DynadimTwBased) ConfigValues.vc(1), (DeviceLayerInterface.DynadimExtendedFadeTime) ConfigValues.vc(1));
      dynadimScene.Time.Value = new DateTime(ConfigValues.vc(7), ConfigValues.vc(0), ConfigValues.vc(2), ConfigValues.vc(0), ConfigValues.vc(1), ConfigValues.vc(1), ConfigValues.vc(1));
      dynadimScene.DimLevel.Value = ConfigValues.vc(45);
      model.Schedule.Parameters.Add(dynadimScene);
      dynadimScene = new FeatureDynadimmer.DynadimScene((DeviceLayerInterface.DynadimTwBased) ConfigValues.vc(1), (DeviceLayerInterface.DynadimExtendedFadeTime) ConfigValues.vc(1));
      dynadimScene.Time.Value = new DateTime(ConfigValues.vc(7), ConfigValues.vc(0), ConfigValues.vc(2), ConfigValues.vc(6), ConfigValues.vc(44), ConfigValues.vc(1), ConfigValues.vc(1));
      dynadimScene.DimLevel.Value = ConfigValues.vc(68);
      model.Schedule.Parameters.Add(dynadimScene);
      dynadimScene = new FeatureDynadimmer.DynadimScene((DeviceLayerInterface.DynadimTwBased) ConfigValues.vc(1), (DeviceLayerInterface.DynadimExtendedFadeTime) ConfigValues.vc(1));
      dynadimScene.Time.Value = new DateTime(ConfigValues.vc(7), ConfigValues.vc(0), ConfigValues.vc(2), ConfigValues.vc(4), ConfigValues.vc(44), ConfigValues.vc(1), ConfigValues.vc(1));
      dynadimScene.DimLevel.Value = ConfigValues.vc(93);
      model.Schedule.Parameters.Add(dynadimScene);
    }
  }
