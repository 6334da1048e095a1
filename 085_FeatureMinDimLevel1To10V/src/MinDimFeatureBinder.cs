using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Binds device properties to the feature view-model.
/// </summary>
internal static class MinDimFeatureBinder
{
    /// <summary>
    /// Function to update view-model data using updated device properties.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="model">The view-model data to be updated.</param>
    internal static void BindProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        // Rejects a missing view-model before the type check, which would otherwise read FeatureId
        // from null.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // Only MinDimLevel1To10VViewModelData carries the fields set below; any other view-model
        // type is an error.
        if (!(model is MinDimLevel1To10VViewModelData minDimLevel1To10VFeatureViewModel))
        {
            throw new System.InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // The `as` cast yields null when the device does not implement
        // IPropertiesMinDimLevel1To10V; both update methods accept null and fall back to defaults.
        UpdateChangeableLimits(properties as IPropertiesMinDimLevel1To10V, minDimLevel1To10VFeatureViewModel);
        UpdateChangeableValues(properties as IPropertiesMinDimLevel1To10V, minDimLevel1To10VFeatureViewModel);
    }

    /// <summary>
    /// Updates the MiniDimLevel1To10V viewmodel's changeable limits from the properties of the device.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="model">The view-model data to be updated.</param>
    private static void UpdateChangeableLimits(IPropertiesMinDimLevel1To10V properties, MinDimLevel1To10VViewModelData model)
    {
        // Version defaults are applied before the null check so they still hold when the device
        // exposes no properties of this interface; any device value read below overrides them.
        ApplyVersionDefaults(model);

        if (properties == null)
        {
            return;
        }

        if (properties.MinDimLvl1To10VMin != null)
        {
            // The device minimum sets the stored original, the slider's lower bound and its
            // starting value together, so the slider starts at its lowest allowed level.
            model.OriginalMinDimLevel = (int)properties.MinDimLvl1To10VMin;
            model.LightLevel.Min = (int)properties.MinDimLvl1To10VMin;
            model.LightLevel.Value = (int)properties.MinDimLvl1To10VMin;
        }
        if (properties.MinDimLvl1To10VMax != null)
        {
            model.LightLevel.Max = (int)properties.MinDimLvl1To10VMax;
        }
        if (properties.MinDimLvl1To10VCurveSelection != null)
        {
            model.HasCurveSelection = (bool)properties.MinDimLvl1To10VCurveSelection;
        }
        // HasDimToOff is taken from the device only from this feature version upward. Below it,
        // the value from ApplyVersionDefaults or the model stays.
        if (model.FeatureVersion >= ConstantResolver.Resolve(11))
        {
            if (properties.HasDimToOff != null)
            {
                model.HasDimToOff = (bool)properties.HasDimToOff;
            }
        }
        if (properties.MinDimLvl1To10VHasEnabled != null)
        {
            model.HasEnabled = (bool)properties.MinDimLvl1To10VHasEnabled;
        }
        if (properties.HasDimOffEnabled != null)
        {
            model.HasDimOffEnabled = (bool)properties.HasDimOffEnabled;
            // The dim-to-off toggle starts in the same state as the device's dim-off-enabled flag.
            model.EnabledDimToOff.Value = model.HasDimOffEnabled;
        }
        if (properties.HasDimOffThreshold != null)
        {
            model.HasDimOffThreshold = (bool)properties.HasDimOffThreshold;
        }
        if (properties.HasFastFade != null)
        {
            model.HasFastFade = (bool)properties.HasFastFade;
        }
        if (properties.HasFadeOnFadeOff != null)
        {
            model.HasFadeOnFadeOff = (bool)properties.HasFadeOnFadeOff;
        }
        // Only HasMinDimCurrentLevel is null-checked here; the other three values are cast
        // directly, so the device must supply them whenever it supplies HasMinDimCurrentLevel.
        if (model.FeatureVersion >= ConstantResolver.Resolve(8) && properties.HasMinDimCurrentLevel != null)
        {
            model.HasMinDimCurrentLevel = (int)properties.HasMinDimCurrentLevel;
            model.MinimumMinDimCurrentLevel = (int)properties.HasMinimumMinDimCurrentLevel;
            model.MaximumMinDimCurrentLevel = (int)properties.HasMaximumMinDimCurrentLevel;
            model.MinDimCurrentLevel.Value = (int)properties.HasDefaultDimCurrentLevel;
        }
    }

    /// <summary>
    /// Updates the MiniDimLevel1To10V viewmodel's changeable settings from the properties of the device.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="model">The view-model data to be updated.</param>
    private static void UpdateChangeableValues(IPropertiesMinDimLevel1To10V properties, MinDimLevel1To10VViewModelData model)
    {
        // Keys are the curve codes stored in CurveSelection. Each Add method puts in a fixed key,
        // and Dictionary.Add throws on a duplicate, so each method must run at most once per call.
        var availableCurves = new Dictionary<byte, string>();

        if (properties != null)
        {
            AddLogarithmic(properties, availableCurves, (byte)ConstantResolver.Resolve(9));
            AddLinear(properties, availableCurves, (byte)ConstantResolver.Resolve(7));
            AddInvertedLinear(properties, availableCurves, (byte)ConstantResolver.Resolve(13));
            AddDirectPhaseCut(properties, availableCurves, (byte)ConstantResolver.Resolve(14));
            // These two curves are offered only from this feature version upward, both here and in
            // the fallback list.
            if (model.FeatureVersion >= ConstantResolver.Resolve(11))
            {
                AddReversePhaseCut(properties, availableCurves, (byte)ConstantResolver.Resolve(10));
                AddTwoCurvePhaseCut(properties, availableCurves, (byte)ConstantResolver.Resolve(11));
            }
        }
        // No curves were added either because there are no device properties or because the device
        // marked none as selectable. The full list for the feature version is then offered with
        // the same keys and labels the Add methods use.
        if (availableCurves.Count == 0)
        {
            availableCurves.Add((byte)ConstantResolver.Resolve(9), Strings.CurvedCurveLabel);
            availableCurves.Add((byte)ConstantResolver.Resolve(7), Strings.Linear1To8VCurveLabel);
            availableCurves.Add((byte)ConstantResolver.Resolve(13), Strings.Linear1To9VCurveLabel);
            availableCurves.Add((byte)ConstantResolver.Resolve(14), Strings.Log1To8VCurveLabel);
            if (model.FeatureVersion >= ConstantResolver.Resolve(11))
            {
                availableCurves.Add((byte)ConstantResolver.Resolve(10), Strings.ReversedLinear1To9VCurveLabel);
                availableCurves.Add((byte)ConstantResolver.Resolve(11), Strings.ReversedLinear0To5VCurveLabel);
            }
        }
        // The dictionary is never empty here because of the fallback above. This takes the first
        // entry added as the default selection, which relies on insertion order being kept since
        // nothing is removed.
        model.CurveSelection.Value = availableCurves.First().Key;
        model.AvailableCurves = availableCurves;
    }

    /// <summary>
    /// Add "0 to 10 V Non-linear relationship, logarithmic" option.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="curves">The curve dictionary</param>
    /// <param name="index">The index of the selection list.</param>
    private static void AddLogarithmic(IPropertiesMinDimLevel1To10V properties, Dictionary<byte, string> curves, byte index)
    {
        // Comparing with true treats a null flag as not selectable.
        if (properties.MinDimLvl1To10VCurvedSelectable == true)
        {
            curves.Add(index, Strings.CurvedCurveLabel);
        }
    }

    /// <summary>
    /// Add "1 to 8 V linear relationship, non-inverted" option.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="curves">The curve dictionary</param>
    /// <param name="index">The index of the selection list.</param>
    private static void AddLinear(IPropertiesMinDimLevel1To10V properties, Dictionary<byte, string> curves, byte index)
    {
        // A null flag counts as not selectable.
        if (properties.MinDimLvl1To8VLinearSelectable == true)
        {
            curves.Add(index, Strings.Linear1To8VCurveLabel);
        }
    }

    /// <summary>
    /// Add "1 to 9 V linear relationship" option.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="curves">The curve dictionary</param>
    /// <param name="index">The index of the selection list.</param>
    private static void AddInvertedLinear(IPropertiesMinDimLevel1To10V properties, Dictionary<byte, string> curves, byte index)
    {
        // A null flag counts as not selectable.
        if (properties.MinDimLvl1To9VLinearSelectable == true)
        {
            curves.Add(index, Strings.Linear1To9VCurveLabel);
        }
    }

    /// <summary>
    /// Add "1 to 8 V logarithmic relationship" option.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="curves">The curve dictionary</param>
    /// <param name="index">The index of the selection list.</param>
    private static void AddDirectPhaseCut(IPropertiesMinDimLevel1To10V properties, Dictionary<byte, string> curves, byte index)
    {
        // A null flag counts as not selectable.
        if (properties.MinDimLvl1To8VLogSelectable == true)
        {
            curves.Add(index, Strings.Log1To8VCurveLabel);
        }
    }

    /// <summary>
    /// Add "1 to 9 V reversed linear relationship" option.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="curves">The curve dictionary</param>
    /// <param name="index">The index of the selection list.</param>
    private static void AddReversePhaseCut(IPropertiesMinDimLevel1To10V properties, Dictionary<byte, string> curves, byte index)
    {
        // A null flag counts as not selectable.
        if (properties.MinDimLvl1To9VReversedLinearSelectable == true)
        {
            curves.Add(index, Strings.ReversedLinear1To9VCurveLabel);
        }
    }

    /// <summary>
    /// Add "0 to 5 V reversed linear relationship" option.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="curves">The curve dictionary</param>
    /// <param name="index">The index of the selection list.</param>
    private static void AddTwoCurvePhaseCut(IPropertiesMinDimLevel1To10V properties, Dictionary<byte, string> curves, byte index)
    {
        // A null flag counts as not selectable.
        if (properties.MinDimLvl0To5VReversedLinearSelectable == true)
        {
            curves.Add(index, Strings.ReversedLinear0To5VCurveLabel);
        }
    }

    /// <summary>
    /// Sets the view-model's default flags that depend on the feature version.
    /// </summary>
    /// <param name="model">The view-model data to be updated.</param>
    private static void ApplyVersionDefaults(MinDimLevel1To10VViewModelData model)
    {
        // Only one branch of this chain runs per version. The checks after it are separate and can
        // apply as well.
        if (model.FeatureVersion == ConstantResolver.Resolve(7))
        {
            model.HasEnabled = ConstantResolver.Resolve(9) != 0;
        }
        else if (model.FeatureVersion == ConstantResolver.Resolve(13))
        {
            model.FeatureEnabled = ConstantResolver.Resolve(9) != 0;
        }
        else if (model.FeatureVersion >= ConstantResolver.Resolve(14))
        {
            model.HasEnabled = ConstantResolver.Resolve(7) != 0;
        }
        if (model.FeatureVersion == ConstantResolver.Resolve(10))
        {
            model.HasDimToOff = ConstantResolver.Resolve(7) != 0;
        }
        if (model.FeatureVersion == ConstantResolver.Resolve(12))
        {
            model.HasFastFade = ConstantResolver.Resolve(7) != 0;
            model.HasDimOffThreshold = ConstantResolver.Resolve(7) != 0;
            model.HasFadeOnFadeOff = ConstantResolver.Resolve(7) != 0;
            model.HasDimOffEnabled = ConstantResolver.Resolve(7) != 0;
        }
        if (model.FeatureVersion == ConstantResolver.Resolve(8))
        {
            model.HasMinDimCurrentLevel = ConstantResolver.Resolve(7);
        }
    }
}
