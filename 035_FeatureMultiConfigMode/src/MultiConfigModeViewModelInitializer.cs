/*
 * Fills a MultiConfigMode view model from device properties and then sets its configuration mode.
 * Init checks that the model exists and is a MultiConfigModeViewModelData, then passes it to
 * InitializeFromProperties together with the properties cast to IPropertiesMultiConfigMode. Every
 * property that has a value is copied into the parameter of the same name, and absent ones leave
 * their parameter unchanged. The configuration mode is taken from the default mode if the device
 * reports one; otherwise it follows from the first present property in a fixed order, mapped to 0
 * through 8.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureMultiConfigMode
{
    /// <summary>
    /// Klasse zur Initialisierung des MultiConfigModeViewModel
    ///
    /// Speziell:     MultiConfigModeViewModel
    /// Magic Number: MultiConfigMode
    /// </summary>
    public static class MultiConfigModeViewModelInitializer
    {
        /// <summary>
        /// Shortcut-Funktion.
        /// Initialisierung des ViewModel.
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="model">ViewModel</param>
        public static void Init(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            } // End If

            // MultiConfigModeViewModel derives from this type and passes the check; any other
            // FeatureViewModel throws, with its FeatureId formatted into the message.
            var viewModel = model as MultiConfigModeViewModelData;
            if (viewModel == null)
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            } // End If

            // The `as` cast yields null when the properties do not implement
            // IPropertiesMultiConfigMode, so such input, like null, leaves the model unchanged
            // instead of throwing.
            InitializeFromProperties(properties as IPropertiesMultiConfigMode, viewModel);
        }

        /// <summary>
        /// Übernimmt die Werte der Properties in das ViewModel und bestimmt den Configuration-Mode.
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="model">ViewModel</param>
        private static void InitializeFromProperties(IPropertiesMultiConfigMode properties, MultiConfigModeViewModelData model)
        {
            if (properties == null)
            {
                return;
            } // End If

            // Each block copies a value only when the device supplied one, so previously set
            // parameter values survive for missing entries.
            if (properties.OneOf207.HasValue)
            {
                model.OneOf207.Value = properties.OneOf207.Value;
            } // End If

            if (properties.TwoOf207.HasValue)
            {
                model.TwoOf207.Value = properties.TwoOf207.Value;
            } // End If

            if (properties.ThreeOf207.HasValue)
            {
                model.ThreeOf207.Value = properties.ThreeOf207.Value;
            } // End If

            if (properties.FourOf207.HasValue)
            {
                model.FourOf207.Value = properties.FourOf207.Value;
            } // End If

            if (properties.OneOf209TC.HasValue)
            {
                model.OneOf209TC.Value = properties.OneOf209TC.Value;
            } // End If

            if (properties.TwoOf209TC.HasValue)
            {
                model.TwoOf209TC.Value = properties.TwoOf209TC.Value;
            } // End If

            if (properties.OneOf209RGBWAF.HasValue)
            {
                model.OneOf209RGBWAF.Value = properties.OneOf209RGBWAF.Value;
            } // End If

            if (properties.OneOf209RGBWAFPlusXY.HasValue)
            {
                model.OneOf209RGBWAFPlusXY.Value = properties.OneOf209RGBWAFPlusXY.Value;
            } // End If

            if (properties.OneOf207PlusOneOf209TC.HasValue)
            {
                model.OneOf207PlusOneOf209TC.Value = properties.OneOf207PlusOneOf209TC.Value;
            } // End If

            // A reported default mode is written into ConfigurationMode, and the early return
            // skips the fallback chain below.
            if (properties.DefaultConfigurationMode.HasValue)
            {
                model.ConfigurationMode.Value = properties.DefaultConfigurationMode.Value;
                return;
            } // End If

            // The first present property in this order decides the mode; for example, with
            // OneOf207 absent but TwoOf207 and OneOf209TC present, the mode becomes 1. If none is
            // present, ConfigurationMode keeps its earlier value.
            if (properties.OneOf207.HasValue)
            {
                model.ConfigurationMode.Value = 0;
            }
            else if (properties.TwoOf207.HasValue)
            {
                model.ConfigurationMode.Value = 1;
            }
            else if (properties.ThreeOf207.HasValue)
            {
                model.ConfigurationMode.Value = 2;
            }
            else if (properties.FourOf207.HasValue)
            {
                model.ConfigurationMode.Value = 3;
            }
            else if (properties.OneOf209TC.HasValue)
            {
                model.ConfigurationMode.Value = 4;
            }
            else if (properties.TwoOf209TC.HasValue)
            {
                model.ConfigurationMode.Value = 5;
            }
            else if (properties.OneOf209RGBWAF.HasValue)
            {
                model.ConfigurationMode.Value = 6;
            }
            else if (properties.OneOf209RGBWAFPlusXY.HasValue)
            {
                model.ConfigurationMode.Value = 7;
            }
            else if (properties.OneOf207PlusOneOf209TC.HasValue)
            {
                model.ConfigurationMode.Value = 8;
            } // End If
        }
    }
}
