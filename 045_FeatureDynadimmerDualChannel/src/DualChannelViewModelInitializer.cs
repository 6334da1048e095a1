/*
 * Checks that the view model is the dual-channel data type, resets its display flags, copies over
 * any device property values that are set, and then rebuilds both channel schedules with two
 * default scenes each. Control runs Initialize, then ValidateCurrentModel, then
 * ValidateCurrentProperties. That order matters: ValidateCurrentModel sets the defaults that
 * properties may overwrite. The scenes are built last, after the properties are applied, because
 * they read HasExtendedFadeTime, ClipToMinDimLevel and MinDimLevel.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class DualChannelViewModelInitializer
{
    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model throws ArgumentException with the generic message, and a model of another
        // type throws InvalidCastException naming its feature id.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(model is DynadimmerDualChannelViewModelData currentModel))
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        ValidateCurrentModel(currentModel);
        // The as cast yields null when the properties do not implement the dual-channel interface;
        // then only the defaults and the schedules are applied.
        ValidateCurrentProperties(properties as IPropertiesDynadimmerDualChannel, currentModel);
    }

    private static void ValidateCurrentModel(DynadimmerDualChannelViewModelData model)
    {
        // Enabled models start with override hidden, but a ShowOverride value set later can turn
        // it back on.
        if (model.HasEnabled)
        {
            model.HasOverride = false;
        }

        // Fade time and graph fill are always reset here; only ShowFadeTime can re-enable fade
        // time afterwards.
        model.HasFadeTime = false;
        model.FillStartOfGraph = false;
    }

    private static void ValidateCurrentProperties(IPropertiesDynadimmerDualChannel properties, DynadimmerDualChannelViewModelData model)
    {
        // Each nullable property replaces the model value only when it has a value, so absent
        // properties keep whatever the model already holds.
        if (properties != null)
        {
            if (properties.ShowFadeTime != null)
            {
                model.HasFadeTime = properties.ShowFadeTime.Value;
            }

            if (properties.ShowExtendedFadetime != null)
            {
                model.HasExtendedFadeTime = properties.ShowExtendedFadetime.Value;
            }

            if (properties.ShowTimeBased != null)
            {
                model.TimeBasedType = properties.ShowTimeBased.Value;
            }

            if (properties.ShowOverride != null)
            {
                model.HasOverride = properties.ShowOverride.Value;
            }

            if (properties.MCDynadimNrOfScenes != null)
            {
                model.MaxNumberOfScenes = properties.MCDynadimNrOfScenes.Value;
            }

            if (properties.MinimumDimLevel != null)
            {
                model.MinDimLevel.Value = properties.MinimumDimLevel.Value;
            }

            if (properties.ClipToMinDimLevel != null)
            {
                model.ClipToMinDimLevel = properties.ClipToMinDimLevel.Value;
            }
        }

        // Clearing first means each schedule always ends with exactly these two scenes, whatever
        // it held before.
        model.Schedule.Parameters.Clear();
        // The scene takes the extended-fade-time flag when it is constructed, so this must come
        // after the properties are applied.
        var currentScene = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);

        currentScene.Time.Value = new DateTime(1970, 1, 1, 18, 18, 18, 18);
        // Evening scene level: with clipping on and MinDimLevel 30 this gives 30, and with
        // clipping off it gives 50.
        currentScene.DimLevel.Value = model.ClipToMinDimLevel ? model.MinDimLevel.Value : 50;
        currentScene.FadeTime.Value = (int)DynadimExtendedFadeTime.Two;
        model.Schedule.Parameters.Add(currentScene);

        currentScene = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
        // The morning scene at 07:18:18.018 always gets level 10, whether clipping is on or not.
        currentScene.Time.Value = new DateTime(1970, 1, 1, 7, 18, 18, 18);
        currentScene.DimLevel.Value = 10;
        currentScene.FadeTime.Value = (int)DynadimExtendedFadeTime.Two;
        model.Schedule.Parameters.Add(currentScene);

        // The second channel gets the same two scenes as separate new instances, so editing one
        // schedule does not change the other.
        model.ScheduleTwo.Parameters.Clear();
        var newScene = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
        newScene.Time.Value = new DateTime(1970, 1, 1, 18, 18, 18, 18);

        newScene.DimLevel.Value = model.ClipToMinDimLevel ? model.MinDimLevel.Value : 50;
        newScene.FadeTime.Value = (int)DynadimExtendedFadeTime.Two;
        model.ScheduleTwo.Parameters.Add(newScene);

        newScene = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
        newScene.Time.Value = new DateTime(1970, 1, 1, 7, 18, 18, 18);
        newScene.DimLevel.Value = 10;
        newScene.FadeTime.Value = (int)DynadimExtendedFadeTime.Two;
        model.ScheduleTwo.Parameters.Add(newScene);
    }
}
