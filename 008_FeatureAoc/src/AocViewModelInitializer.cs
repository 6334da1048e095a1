using System;
using System.Collections.Generic;
using System.Linq;

internal static class AocViewModelInitializer
{
    #region Methods

    /// <summary>
    /// Fills the aoc view model with the values of the device properties (i.e. the allowed ranges for some variables).
    /// </summary>
    /// <param name="properties">The features properties object for the aoc feature.</param>
    /// <param name="model">The feature view model object for the aoc feature.</param>
    /// <exception cref="T:System.ArgumentException">
    /// Thrown if model is null.
    /// </exception>
    /// <exception cref="T:System.InvalidCastException">
    /// Thrown when model is not of type <see cref="T:FeatureAoc.AocViewModelData" />.
    /// </exception>
    internal static void ApplyAocSettings(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel model)
    {

        if (model == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        var modelAoc = model as FeatureAoc.AocViewModelData;
        if (modelAoc == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        var propertiesAoc = properties as DeviceLayerInterface.FeatureProperties.IPropertiesAoc;

        // This fills all properties in model, the pwm specific ones included
        ApplyAocProperties(propertiesAoc, modelAoc);
    }
    #endregion Methods

    #region Other Methods
    /// <summary>
    /// Fills the non-pwm-specific part of an aoc view model and then the pwm-specific part.
    /// </summary>
    /// <param name="properties">The feature properties object for the aoc feature.</param>
    /// <param name="model">The feature view model object for the aoc feature.</param>
    private static void ApplyAocProperties(DeviceLayerInterface.FeatureProperties.IPropertiesAoc properties, FeatureAoc.AocViewModelData model)
    {
        // PWM is the default mode when the device gives none; the default value is then not
        // applied.
        DeviceLayerInterface.AocDefaultMode defaultMode = DeviceLayerInterface.AocDefaultMode.PWM;

        // The fallback is read-only, unless the device supplies an enabling mode.
        DeviceLayerInterface.AocEnablingMode enablingMode = DeviceLayerInterface.AocEnablingMode.READONLY;

        if (properties != null)
        {
            // AocValue properties
            if (properties.AocMaxCurrent != null)
            {
                // The casts from the nullable properties cannot fail here because each is checked
                // for null first; a missing limit leaves the model's current bound unchanged.
                model.AocValue.Max = (int)properties.AocMaxCurrent;
            }

            if (properties.AocMinCurrent != null)
            {
                model.AocValue.Min = (int)properties.AocMinCurrent;
            }

            // "EnablingMode" and/or "DefaultMode" and/or "DefaultValue" are optional
            if (properties.AocEnablingMode != null)
            {
                enablingMode = (DeviceLayerInterface.AocEnablingMode)properties.AocEnablingMode;
            }

            if (properties.AocDefaultMode != null)
            {
                defaultMode = ((DeviceLayerInterface.AocDefaultMode)properties.AocDefaultMode);

                // the default value is only taken over in value mode
                if (defaultMode == DeviceLayerInterface.AocDefaultMode.VALUE && properties.AocDefaultValue != null)
                {
                    // A default value supplied without a default mode, or with a mode other than
                    // VALUE, is ignored.
                    model.AocValue.Value = (int)properties.AocDefaultValue;
                }
            }

            // ShowNtcOnLedSetWarningOnAocTab
            if (properties.ShowNtcOnLedSetWarningOnAocTab != null)
            {
                // if not set, keep default value
                model.ShowNtcOnLedSetWarning = (bool)properties.ShowNtcOnLedSetWarningOnAocTab;
            }

        }

        // This fills all elements that are pwm specific, i.e. those with currents and pwm-width values
        ApplyPwmProperties(properties as DeviceLayerInterface.FeatureProperties.IPropertiesAocPwm, model);

        // DISABLED_UNTIL_ENABLED counts as not editable here but maps to AOC_EDITABLE below, so
        // the checkbox and the mode can differ for it.
        model.HasEnabled = IsEditable(enablingMode);

        model.SetModes(ConvertEnablingMode(enablingMode), ConvertDefaultMode(defaultMode));
    }

    /// <summary>
    /// Fills the aoc-pwm-specific part of the view model, i.e. all parameters needed to display the pwm dimming curve.
    /// </summary>
    /// <param name="properties">The feature properties object for the aoc feature.</param>
    /// <param name="model">The feature view model object for the aoc feature.</param>
    private static void ApplyPwmProperties(DeviceLayerInterface.FeatureProperties.IPropertiesAocPwm properties, FeatureAoc.AocViewModelData model)
    {
        if (properties != null)
        {
            // The number of points on the pwm dimming curve
            // "NumberOfPoints" is optional, without it no points are read
            if (properties.AocPwmNumberOfPoints != null)
            {
                // Without a point count the curve lists keep whatever they held before, because
                // they are only cleared inside ApplyPwmPoints.
                model.NumberOfPoints = (int)properties.AocPwmNumberOfPoints;

                ApplyPwmPoints(properties, model);
            }

        }
    }

    /// <summary>
    /// Reads and fills in the properties that are relevant for pwm dimming, i.e. currents and pwm-widths.
    /// </summary>
    /// <param name="aocpwmProperties">A DeviceLayerInterface.FeatureProperties.IPropertiesAocPwm object with properties specific for the pwm-dimming mode.</param>
    /// <param name="model">A AocViewModelData object to be filled.</param>
    private static void ApplyPwmPoints(DeviceLayerInterface.FeatureProperties.IPropertiesAocPwm aocpwmProperties, FeatureAoc.AocViewModelData model)
    {
        // Both lists are rebuilt from scratch on every call, so repeated initialisation never
        // accumulates points.
        model.AocValues.Clear();

        // there are 4 pwm-width points
        var aocPwmValues = new List<int?>
        {
            aocpwmProperties.AocPwmPulseWidthPoint1,
            aocpwmProperties.AocPwmPulseWidthPoint2,
            aocpwmProperties.AocPwmPulseWidthPoint3,
            aocpwmProperties.AocPwmPulseWidthPoint4
        };

        // there are 4 current points mapped to the corresponding pwm-width points
        var aocCurrentValues = new List<int?>
        {
            aocpwmProperties.AocPwmCurrentPoint1,
            aocpwmProperties.AocPwmCurrentPoint2,
            aocpwmProperties.AocPwmCurrentPoint3,
            aocpwmProperties.AocPwmCurrentPoint4
        };

        // values
        model.PwmWidthValues.Clear();

        // Null points are skipped rather than kept as gaps, so the two lists can end up with
        // different lengths and index i of one need not match index i of the other. NumberOfPoints
        // is not used to limit the count.
        foreach (var value in aocCurrentValues)
        {
            if (value != null)
            {
                model.AocValues.Add(value.Value);
            }
        }

        foreach (var value in aocPwmValues)
        {
            if (value != null)
            {
                model.PwmWidthValues.Add(value.Value);
            }
        }

        // the first and the last current point give the range of the aoc value
        if (model.AocValues.Any())
        {
            // The curve points override the AocMinCurrent and AocMaxCurrent limits read earlier.
            // This assumes the current points are in ascending order; for currents 100, 250, 400,
            // 700 the range becomes 100 to 700.
            model.AocValue.Min = model.AocValues.First();
            model.AocValue.Max = model.AocValues.Last();
        }            

    }

    /// <summary>
    /// Converts a DeviceLayerInterface.AocEnablingMode enum to an AocViewModelData.AocEnablingMode enum.
    /// </summary>
    /// <param name="enablingMode">The DeviceLayerInterface.AocEnablingMode enum to be converted in the AocViewModelData.AocEnablingMode enum counterpart.</param>
    /// <returns>The AocEnablingMode enum of the view model.</returns>
    /// <exception cref="T:System.ArgumentException">
    /// Thrown when the AocEnablingMode is unknown.
    /// </exception>
    private static FeatureAoc.AocViewModelData.AocEnablingMode ConvertEnablingMode(DeviceLayerInterface.AocEnablingMode enablingMode)
    {
        switch (enablingMode)
        {
            case DeviceLayerInterface.AocEnablingMode.READONLY:
                return FeatureAoc.AocViewModelData.AocEnablingMode.AOC_READONLY;
            case DeviceLayerInterface.AocEnablingMode.EDITABLE:
            case DeviceLayerInterface.AocEnablingMode.DISABLED_UNTIL_ENABLED:
                return FeatureAoc.AocViewModelData.AocEnablingMode.AOC_EDITABLE;
            default:
                // Only reached for a value outside the declared enum members, e.g. an undefined
                // integer cast from the device property.
                throw new ArgumentException(StringLookup.oi(34836));
        }
    }

    /// <summary>
    /// Converts a DeviceLayerInterface.AocEnablingMode enum to a boolean. This is necessary for the gui to enable a checkbox for the mode.
    /// </summary>
    /// <param name="enablingMode">The mode of the device.</param>
    /// <returns>True if the mode is editable, false if readonly or disabled until enabled.</returns>
    /// <exception cref="T:System.ArgumentException">
    /// Thrown when the AocEnablingMode is unknown.
    /// </exception>
    private static bool IsEditable(DeviceLayerInterface.AocEnablingMode enablingMode)
    {
        switch (enablingMode)
        {
            case DeviceLayerInterface.AocEnablingMode.READONLY:
            case DeviceLayerInterface.AocEnablingMode.DISABLED_UNTIL_ENABLED:
                return false;
            case DeviceLayerInterface.AocEnablingMode.EDITABLE:
                return true;
            default:
                throw new ArgumentException(StringLookup.oi(34876));
        }
    }

    /// <summary>
    /// Converts a DeviceLayerInterface.AocDefaultMode enum to an AocViewModelData.AocDefaultMode enum.
    /// </summary>
    /// <param name="defaultMode">The DeviceLayerInterface.AocDefaultMode enum to be converted in the AocViewModelData.AocDefaultMode enum counterpart.</param>
    /// <returns>The AocDefaultMode enum of the view model.</returns>
    /// <exception cref="T:System.ArgumentException">
    /// Thrown when the AocDefaultMode is unknown.
    /// </exception>
    private static FeatureAoc.AocViewModelData.AocDefaultMode ConvertDefaultMode(DeviceLayerInterface.AocDefaultMode defaultMode)
    {
        switch (defaultMode)
        {
            case DeviceLayerInterface.AocDefaultMode.PWM:
                return FeatureAoc.AocViewModelData.AocDefaultMode.AOC_PWM;
            case DeviceLayerInterface.AocDefaultMode.ON:
                return FeatureAoc.AocViewModelData.AocDefaultMode.AOC_ON;
            case DeviceLayerInterface.AocDefaultMode.VALUE:
                return FeatureAoc.AocViewModelData.AocDefaultMode.AOC_VALUE;
            default:
                throw new ArgumentException(StringLookup.oi(34852));
        }
    }
    #endregion
}
