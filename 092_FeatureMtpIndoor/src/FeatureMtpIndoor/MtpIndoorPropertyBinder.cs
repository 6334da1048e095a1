/*
 * Copies a device's MTP indoor property values into an MTPIndoorViewModelData view model.
 * BindProperties checks the model, then passes the device properties, cast to
 * IPropertiesMtpIndoor, to three helpers in turn: one fills the list of selectable resistances,
 * one sets feature flags and limits, and one copies the current settings. Each device property is
 * nullable and is copied only when it has a value, so a missing property leaves the model's
 * earlier value in place. The helpers write to the same model in a fixed order, and where two of
 * them set the same member, the later write wins.
 */
namespace FeatureMtpIndoor
{
    using System;
    using DeviceLayerInterface;
    using DeviceLayerInterface.FeatureProperties;
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;

    internal static class MtpIndoorPropertyBinder
    {
        /// <summary>
        /// Throws ArgumentException for a null model, and InvalidCastException naming the model's
        /// FeatureId when the model is not MTPIndoorViewModelData. The properties argument is not
        /// checked: when it is null or not IPropertiesMtpIndoor, each helper receives null.
        /// </summary>
        internal static void BindProperties(
            IDeviceProperties properties,
            FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(
                    FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            if (!(model is MTPIndoorViewModelData data))
            {
                throw new InvalidCastException(
                    string.Format(
                        FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                        model.FeatureId));
            }

            // Order matters: UpdateData runs last, so a LightEnginesEnabled value from the device
            // overrides the one UpdateFeature sets from HasLedLightEngines.
            UpdateResistances(properties as IPropertiesMtpIndoor, data);
            UpdateFeature(properties as IPropertiesMtpIndoor, data);
            UpdateData(properties as IPropertiesMtpIndoor, data);
        }

        /// <summary>
        /// The HasEnabled and HasLedLightEngines flags are set from FeatureVersion before the null
        /// check, so they change even when the device gives no MTP indoor properties. Capability
        /// values and limits are then copied from the device.
        /// </summary>
        private static void UpdateFeature(IPropertiesMtpIndoor properties, MTPIndoorViewModelData model)
        {
            model.HasEnabled = ConstantTable.FromCode(2) != 0;
            // The checks are nested: a version above the first threshold overrides HasEnabled, and
            // only a version also above the second threshold overrides HasLedLightEngines.
            if (model.FeatureVersion > ConstantTable.FromCode(3))
            {
                model.HasEnabled = ConstantTable.FromCode(0) != 0;
                if (model.FeatureVersion > ConstantTable.FromCode(4))
                {
                    model.HasLedLightEngines = ConstantTable.FromCode(0) != 0;
                }
            }

            if (properties == null)
            {
                return;
            }

            if (properties.ShutdownTemperatureMtpConfigurable != null)
            {
                model.HasTurnOffPoint.Value = (bool)properties.ShutdownTemperatureMtpConfigurable;
            }

            if (properties.DimStartStopDelta != null)
            {
                model.MinValueDistance.Value = (int)properties.DimStartStopDelta;
            }

            if (properties.HasLedLightEngines != null)
            {
                // The light-engine switch starts out matching whether the device has LED light
                // engines; UpdateData may later replace it.
                model.HasLedLightEngines = (bool)properties.HasLedLightEngines;
                model.LightEnginesEnabled.Value = model.HasLedLightEngines;
            }

            if (properties.MinimumDimLevel != null)
            {
                // Only the lower bound of the schedule dim level is set here; its current value
                // comes from UpdateData.
                model.Schedule.DimLevel.Min = (int)properties.MinimumDimLevel;
            }
        }

        /// <summary>
        /// Copies the device's current settings onto the model. Each setting is written only when
        /// the device reports it.
        /// </summary>
        private static void UpdateData(IPropertiesMtpIndoor properties, MTPIndoorViewModelData model)
        {
            if (properties == null)
            {
                return;
            }

            if (properties.MtpEnabled != null)
            {
                model.FeatureEnabled = (bool)properties.MtpEnabled;
            }

            if (properties.LightEnginesEnabled != null)
            {
                model.LightEnginesEnabled.Value = (bool)properties.LightEnginesEnabled;
            }

            if (properties.NtcSelectedIndex != null)
            {
                model.SelectedResistanceIndex.Value = (int)properties.NtcSelectedIndex;
            }

            if (properties.Beta != null)
            {
                model.BetaValue.Value = (int)properties.Beta;
            }

            if (properties.Resistance != null)
            {
                model.ResistanceValue.Value = (int)properties.Resistance;
            }

            // Startstopdimhasvalue is copied when either Startdim or Stopdim is present; when both
            // are present, the second block writes the same value again.
            if (properties.Startdim != null)
            {
                model.Startstopdimhasvalue =
                    (bool)properties.Startstopdimhasvalue;
                model.Schedule.RStartDim.Value = (int)properties.Startdim;
            }

            if (properties.Stopdim != null)
            {
                model.Startstopdimhasvalue =
                    (bool)properties.Startstopdimhasvalue;
                model.Schedule.RStopDim.Value = (int)properties.Stopdim;
            }

            if (properties.Shutdown != null)
            {
                model.Schedule.RTurnOff.Value = (int)properties.Shutdown;
            }

            if (properties.Dimlevel != null)
            {
                model.Schedule.DimLevel.Value = (int)properties.Dimlevel;
            }
        }

        /// <summary>
        /// Rebuilds AvailableResistances whenever properties exist, adding one entry for each
        /// option whose Selectable flag is true, in the order Ntc1, Ntc2, Ntc3, Analog. A null or
        /// false flag skips that option. For example, with Ntc1Selectable and Ntc3Selectable true
        /// and the rest null or false, the list holds two entries, Ntc1 then Ntc3. With no flag
        /// true, the list is empty but still replaces the old one.
        /// </summary>
        private static void UpdateResistances(IPropertiesMtpIndoor properties, MTPIndoorViewModelData model)
        {
            if (properties == null)
            {
                return;
            }

            var resistanceList = new System.Collections.Generic.List<MtpIndoorResistance>();

            if (properties.Ntc1Selectable != null)
            {
                if (properties.Ntc1Selectable == true)
                {
                    resistanceList.Add(new MtpIndoorResistance(
                        MTPIndoorViewModelData.NtcOptions.Ntc1,
                        ConstantTable.FromCode(25),
                        ConstantTable.FromCode(26),
                        ConstantTable.FromCode(2),
                        ConstantTable.FromCode(0) != 0));
                }
            }

            if (properties.Ntc2Selectable != null)
            {
                if (properties.Ntc2Selectable == true)
                {
                    resistanceList.Add(new MtpIndoorResistance(
                        MTPIndoorViewModelData.NtcOptions.Ntc2,
                        ConstantTable.FromCode(27),
                        ConstantTable.FromCode(24),
                        ConstantTable.FromCode(28),
                        ConstantTable.FromCode(0) != 0));
                }
            }

            if (properties.Ntc3Selectable != null)
            {
                if (properties.Ntc3Selectable == true)
                {
                    resistanceList.Add(new MtpIndoorResistance(
                        MTPIndoorViewModelData.NtcOptions.Ntc3,
                        ConstantTable.FromCode(23),
                        ConstantTable.FromCode(24),
                        ConstantTable.FromCode(2),
                        ConstantTable.FromCode(0) != 0));
                }
            }

            if (properties.Ntc4Selectable != null)
            {
                if (properties.Ntc4Selectable == true)
                {
                    // The fourth selectable flag maps to the Analog option rather than to an NTC
                    // option.
                    resistanceList.Add(new MtpIndoorResistance(
                        MTPIndoorViewModelData.NtcOptions.Analog,
                        ConstantTable.FromCode(29),
                        ConstantTable.FromCode(30),
                        ConstantTable.FromCode(2),
                        ConstantTable.FromCode(0) != 0));
                }
            }

            // Assigned even when the list is empty; with null properties the method has already
            // returned, so the existing list stays.
            model.AvailableResistances = resistanceList;
        }
    }
}
