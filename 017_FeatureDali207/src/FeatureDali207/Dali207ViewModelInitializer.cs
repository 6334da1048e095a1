/*
 * Checks that a FeatureViewModel is the Dali207 model before handing it to InitInternal with the
 * device properties. A null model raises ArgumentException, and a model of another type raises
 * InvalidCastException naming its feature id.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureDali207
{
    public static class Dali207ViewModelInitializer
    {
        public static void Init(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            Dali207ViewModelData actualModel = model as Dali207ViewModelData;
            if (actualModel == null)
            {
                throw new InvalidCastException(
                    string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }

            // The "as" cast passes null when properties is null or does not implement
            // IPropertiesDali207.
            InitInternal(properties as IPropertiesDali207, actualModel);
        }

        private static void InitInternal(IPropertiesDali207 properties, Dali207ViewModelData model)
        {
        }
    }
}
