using System;

namespace FeatureDriverAddressing
{
    internal static class DriverAddressingHelper
    {
        // Constants
        private const byte DEFAULT_NR_OF_DMX_PERSONALITIES = 1;

        // Methods
        internal static void ApplyDriverAddressing(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Test if the view-model isn't null.
            if (model == null)
            {
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            // Any other view-model type is rejected here, so the private overload can rely on a
            // non-null DriverAddressingViewModel.
            if (!(model is DriverAddressingViewModel viewModel))
            {
                throw new InvalidCastException(string.Format(
                    FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }
            
            // Apply the device properties to the view-model
            ApplyDriverAddressing(properties as DeviceLayerInterface.FeatureProperties.IPropertiesDriverAddressing, viewModel);
        }

        private static void ApplyDriverAddressing(DeviceLayerInterface.FeatureProperties.IPropertiesDriverAddressing properties, DriverAddressingViewModel model)
        {
            // Only when the feature is supported.
            if (model.FeatureVersion > DEFAULT_NR_OF_DMX_PERSONALITIES)
            {
                // The device has a personality.
                model.HasPersonality = true;

                // Reset the number of DMX personalities.
                model.NrOfDmxPersonalities = DEFAULT_NR_OF_DMX_PERSONALITIES;

                // Take the number of DMX personalities from the device when it is known.
                if (properties != null && properties.NrOfDmxPersonalities.HasValue)
                {
                    // A device that doesn't report a count keeps the reset value of 1 rather than
                    // a count left over from an earlier device.
                    model.NrOfDmxPersonalities = properties.NrOfDmxPersonalities.Value;
                }
            }
        }
    }
}
