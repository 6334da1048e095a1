/*
 * Fills an ALO view model with limits and point tables reported by a device. ApplyToProperties
 * checks the model, then hands the properties down a chain of HandleProperties overloads, one per
 * device interface. Each step re-casts the same properties object with "as" and returns quietly
 * when it does not implement that interface, so unsupported data is skipped rather than rejected.
 * The ALO min/max bounds are applied first, then the AOC/PWM point count, and the point lists are
 * rebuilt only when a count is reported.
 */
using System;
using DeviceLayerInterface;
using FeatureAlo;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface.FeatureProperties;

/// <summary>
///     Functionality to initialize a view model from a device. For example a View Model may need to query
///     device certain properties to complete it's initialization. This is done in this class.
/// </summary>
static class AloViewModelApplier
{

    #region HandleDeviceProperties static methods
    /// <summary>
    /// Provide model with device properties 
    /// </summary>
    /// <param name="properties">Properties</param>
    /// <param name="model">Model</param>
    internal static void ApplyToProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        // The null check has to come before the type check, because "is" is false for null and the
        // message on the next step would then dereference model.FeatureId.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if ((model is AloViewModelData) == false)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // "as" yields null both for a null properties object and for one that lacks
        // IPropertiesAlo, and HandleProperties ignores either case instead of throwing.
        HandleProperties(properties as IPropertiesAlo, (AloViewModelData)model);
    }

    private static void HandleProperties(IPropertiesAlo  properties, AloViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        // Each bound is nullable, and an absent value leaves the bound the model already holds,
        // such as the constructor default.
        if (properties.AloValueMin != null)
        {
            model.AloValue.Min = properties.AloValueMin.Value;
        }

        if (properties.AloValueMax != null)
        {
           model.AloValue.Max = properties.AloValueMax.Value;
        }

        // The AOC/PWM step is reached only through the ALO step, so a device object that
        // implements IPropertiesAocPwm but not IPropertiesAlo never gets its points applied.
        HandleProperties(properties as IPropertiesAocPwm, model);
    }

    private static void HandleProperties(IPropertiesAocPwm properties, AloViewModelData model)
    {
        if (properties == null )
        {
            return;
        }

        // Without a reported point count, the existing point lists stay as they are.
        if (properties.AocPwmNumberOfPoints != null)
        {
            model.NumberOfPoints = properties.AocPwmNumberOfPoints.Value;
            HandlePointValues(properties, model);
        }
    }

    private static void HandlePointValues(IPropertiesAocPwm aocpwmProperties, AloViewModelData model)
    {
        // Clearing changes the list objects in place, and Copy and Clone share these lists by
        // reference, so another model that shares them loses its entries as well.
        model.AocValues.Clear();
        model.PwmWidthValues.Clear();
        var pwmWidth = new System.Collections.Generic.List<int?>
                           {
                               aocpwmProperties.AocPwmPulseWidthPoint1,
                               aocpwmProperties.AocPwmPulseWidthPoint2,
                               aocpwmProperties.AocPwmPulseWidthPoint3,
                               aocpwmProperties.AocPwmPulseWidthPoint4,
                           };
        var currentValue = new System.Collections.Generic.List<int?>
                           {
                               aocpwmProperties.AocPwmCurrentPoint1,
                               aocpwmProperties.AocPwmCurrentPoint2,
                               aocpwmProperties.AocPwmCurrentPoint3,
                               aocpwmProperties.AocPwmCurrentPoint4,
                           };

        // Null points are skipped rather than stored as zero, so later points move forward. For
        // example, currents 10, null and 30 give AocValues [10, 30], and NumberOfPoints can exceed
        // the list length.
        foreach (var item in currentValue)
        {
            if (item != null)
            {
                model.AocValues.Add(item.Value);
            }

        }

        // Widths are filtered separately from currents, so the two lists can end up with different
        // lengths.
        foreach (var item in pwmWidth)
        {
            if (item != null)
            {
                model.PwmWidthValues.Add(item.Value);
            }

        }


    }
    #endregion
}
