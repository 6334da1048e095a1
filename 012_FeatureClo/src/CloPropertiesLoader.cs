/*
 * Fills a CLO view model from device properties. The public overload checks that the model is
 * non-null and is a CLOViewModelData, then passes the properties on as IPropertiesClo. The private
 * overload copies the clip interval and the maximum power level when the device reports them, and
 * then hands off to InitializeViewModelGeneric.
 */
using System;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureClo;

internal static partial class CloPropertiesLoader
{
    internal static void LoadProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        
        if (!(model is CLOViewModelData cwModel))
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        
        // If properties does not implement IPropertiesClo, the cast gives null and the private
        // overload returns at once, so the generic initialization is skipped too.
        LoadProperties(properties as IPropertiesClo, cwModel);
    }
    
    private static void LoadProperties(IPropertiesClo properties, CLOViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        {
            var stepValue = properties.BurninHoursClipInterval;

            if (stepValue.HasValue)
            {
                model.StepValue = stepValue.Value;

                // A reported interval of zero is stored first and then throws, so MaxDimLevel and
                // the generic step are never reached.
                if (model.StepValue == 0)
                {
                    throw new InvalidOperationException("This is no clo device");
                }
            }
        }

        {
            var maxDimLevel = properties.MaxPowerLevel;

            if (maxDimLevel.HasValue)
            {
                model.MaxDimLevel = maxDimLevel.Value;
            }
        }

        InitializeViewModelGeneric(properties, model);
    }
}
