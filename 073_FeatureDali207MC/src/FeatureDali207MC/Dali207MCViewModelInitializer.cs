using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureDali207MC
{
    /// <summary>
    /// Provide extended initialization for the viewmodel.
    /// </summary>
    public static class Dali207MCViewModelInitializer
    {
        /// <summary>
        /// Initializes the viewmodel.
        /// </summary>
        /// <param name="properties">Contains the properties of the feature (not vendor specific).</param>
        /// <param name="model">Contains the viewmodel that will be initialized.</param>
        public static void Init(IDeviceProperties properties, FeatureViewModel model)
        {
            // This throws ArgumentException rather than ArgumentNullException, so callers catching
            // the null case must catch the base type.
            if (model == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            // The as cast gives null for any other view model type, and that case is reported as
            // InvalidCastException together with the feature id.
            Dali207MCViewModelData viewModel = model as Dali207MCViewModelData;
            if (viewModel == null)
            {
                throw new InvalidCastException(String.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }

            // The as cast passes null when properties does not implement IPropertiesDali207MC, and
            // this is not checked here.
            InitDali207MCProperties(properties as IPropertiesDali207MC, viewModel);
        }

        /// <summary>
        /// Used to initialize the viewmodel... nothing to do in this case.
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="model"></param>
        private static void InitDali207MCProperties(IPropertiesDali207MC properties, Dali207MCViewModelData model)
        {

        }
    }
}
