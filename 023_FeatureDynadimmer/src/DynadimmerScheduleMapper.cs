/*
 * Checks that a generic feature view model is a dynadimmer model, resets its version-dependent
 * flags, applies whichever device properties carry values, and rebuilds its schedule as two
 * scenes. The order is required: ApplyVersionDefaults runs before ApplyProperties so that device
 * values can override the reset flags. The scenes are then built from the model's resulting
 * TwBasedType and HasExtendedFadeTime.
 */
using System;

internal static class DynadimmerScheduleMapper {
    /// <summary>
    /// A null model throws ArgumentException and a non-dynadimmer model throws
    /// InvalidCastException. Properties that do not implement the dynadimmer interface are treated
    /// as null, so only the defaults and the schedule are applied.
    /// </summary>
    internal static void ApplyDeviceProperties(
      DeviceLayerInterface.IDeviceProperties properties,
      FeatureGenerics.ViewModel.FeatureViewModel model) {
      if (model == (FeatureGenerics.ViewModel.FeatureViewModel) null)
        throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
      if (!(model is FeatureDynadimmer.DynadimmerViewModelData dynadimmerViewModelData))
        throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, (object) model.FeatureId));
      ApplyVersionDefaults(dynadimmerViewModelData);
      ApplyProperties(properties as DeviceLayerInterface.FeatureProperties.IPropertiesDynadimmer, dynadimmerViewModelData);
    }

    /// <summary>
    /// HasOverride is reset only when FeatureVersion reaches the config threshold, and HasCctPower
    /// only when TwBasedType equals the config value. The other two flags are reset
    /// unconditionally.
    /// </summary>
    private static void ApplyVersionDefaults(FeatureDynadimmer.DynadimmerViewModelData model) {
      if (model.FeatureVersion >= ConfigValues.vc(2))
        model.HasOverride = ConfigValues.vc(0) != 0;
      model.HasFadeTime = ConfigValues.vc(0) != 0;
      if ((int) model.TwBasedType == ConfigValues.vc(0))
        model.HasCctPower = ConfigValues.vc(0) != 0;
      model.FillStartOfGraph = ConfigValues.vc(0) != 0;
    }

    private static void ApplyProperties(
      DeviceLayerInterface.FeatureProperties.IPropertiesDynadimmer properties,
      FeatureDynadimmer.DynadimmerViewModelData model) {
      // With null properties this block is skipped, but the schedule below is still rebuilt from
      // the model's existing values.
      if (properties != null) {
        if (properties.ShowFadeTime.HasValue)
          model.HasFadeTime = properties.ShowFadeTime.Value;
        if (properties.ShowExtendedFadetime.HasValue)
          model.HasExtendedFadeTime = properties.ShowExtendedFadetime.Value;
        if (properties.ShowTwBased.HasValue)
          model.TwBasedType = properties.ShowTwBased.Value;
        DeviceLayerInterface.DynadimTimeBased? showTimeBased = properties.ShowTimeBased;
        if (showTimeBased.HasValue) {
          FeatureDynadimmer.DynadimmerViewModelData dynadimmerViewModelData = model;
          showTimeBased = properties.ShowTimeBased;
          DeviceLayerInterface.DynadimTimeBased dynadimTimeBased = showTimeBased.Value;
          dynadimmerViewModelData.TimeBasedType = dynadimTimeBased;
        }
        bool? nullable = properties.ShowOverride;
        if (nullable.HasValue) {
          FeatureDynadimmer.DynadimmerViewModelData dynadimmerViewModelData = model;
          nullable = properties.ShowOverride;
          dynadimmerViewModelData.HasOverride = nullable.Value;
        }
        // The scene limit comes from the device here, and only when the device reports one.
        if (properties.DynadimMaxNumberOfScenes.HasValue)
          model.MaxNumberOfScenes = properties.DynadimMaxNumberOfScenes.Value;
        int? minimumDimLevel = properties.MinimumDimLevel;
        if (minimumDimLevel.HasValue) {
          model.MinDimLevel.Value = minimumDimLevel.Value;
        }
        // ClipToMinDimLevel must be applied before the first scene is built, because that scene's
        // dim level depends on it.
        nullable = properties.ClipToMinDimLevel;
        if (nullable.HasValue) {
          model.ClipToMinDimLevel = nullable.Value;
        }
      }
      model.Schedule.Parameters.Clear();
      // Scenes are created after the properties are applied, so they use any TwBasedType and
      // HasExtendedFadeTime the device supplied.
      FeatureDynadimmer.DynadimScene dynadimScene1 = new FeatureDynadimmer.DynadimScene(model.TwBasedType, model.HasExtendedFadeTime);
      dynadimScene1.Time.Value = new DateTime(ConfigValues.vc(7), ConfigValues.vc(0), ConfigValues.vc(2), ConfigValues.vc(1), ConfigValues.vc(1), ConfigValues.vc(1), ConfigValues.vc(1));
      // With clipping on and a device MinimumDimLevel of 20, this scene gets 20. With clipping off
      // it gets the config value regardless of the minimum.
      dynadimScene1.DimLevel.Value = model.ClipToMinDimLevel ? model.MinDimLevel.Value : ConfigValues.vc(0);
      dynadimScene1.FadeTime.Value = ConfigValues.vc(91);
      // This is the same TwBasedType test that ApplyVersionDefaults uses for HasCctPower, so
      // CctPower is set to -1 exactly when that flag was reset.
      if ((int) model.TwBasedType == ConfigValues.vc(0))
        dynadimScene1.CctPower.Value = -1;
      model.Schedule.Parameters.Add(dynadimScene1);
      FeatureDynadimmer.DynadimScene dynadimScene2 = new FeatureDynadimmer.DynadimScene(model.TwBasedType, model.HasExtendedFadeTime);
      dynadimScene2.Time.Value = new DateTime(ConfigValues.vc(7), ConfigValues.vc(0), ConfigValues.vc(2), ConfigValues.vc(13), ConfigValues.vc(1), ConfigValues.vc(1), ConfigValues.vc(1));
      dynadimScene2.DimLevel.Value = ConfigValues.vc(86);
      dynadimScene2.FadeTime.Value = ConfigValues.vc(91);
      if ((int) model.TwBasedType == ConfigValues.vc(0))
        dynadimScene2.CctPower.Value = -1;
      model.Schedule.Parameters.Add(dynadimScene2);
    }
  }
