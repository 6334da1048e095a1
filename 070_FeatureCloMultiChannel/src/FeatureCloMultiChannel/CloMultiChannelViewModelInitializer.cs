/*
 * Fills a freshly built multi-channel view model from device properties and seeds each of the six
 * channel schedules with six scenes. The internal entry point checks the model type, then the
 * private overload applies the device-supplied step, dim level and channel bounds where present
 * and keeps the constructor defaults otherwise. Scenes are created last, so they use the final
 * step and dim level.
 */
using DeviceLayerInterface.FeatureProperties;
using DeviceLayerInterface;
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using Utility;

namespace FeatureCloMultiChannel
{
    public static class CloMultiChannelViewModelInitializer
    {
        /// <summary>
        /// A null model throws ArgumentException; another model type throws InvalidCastException.
        /// Properties not implementing IPropertiesCloMultiChannel arrive as null and skip all
        /// device overrides.
        /// </summary>
        internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            var viewModel = model as CloMultiChannelViewModelData;
            if (viewModel == null)
                throw new InvalidCastException(String.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

            Initialize(properties as IPropertiesCloMultiChannel, viewModel);
        }

        private static void Initialize(IPropertiesCloMultiChannel properties, CloMultiChannelViewModelData model)
        {
            int maxDimLevel = (int)FadeLevels.MaxFade;
            if (properties != null)
            {
                if (properties.BurninHoursClipInterval != null)
                {
                    model.StepValue = properties.BurninHoursClipInterval.Value;

                    // A zero step is rejected because every scene's working hours are step times
                    // channel index, so all six would collapse to zero.
                    if (model.StepValue == 0)
                        throw new InvalidOperationException("Values returned by Device not valid");
                }
                else
                    model.StepValue = (int)TimeIntervals.HalfHour;

                if (properties.MaxPowerLevel != null)
                    model.MaxDimLevel = properties.MaxPowerLevel.Value;

                // The device maximum becomes both the upper bound and the starting value, so a
                // device reporting 4 starts with 4 active channels within 1..4 unless a minimum is
                // also supplied.
                if (properties.MultiChannelMaxNumberOfChannels != null)
                {
                    model.NumberOfActiveChannels.Max = properties.MultiChannelMaxNumberOfChannels.Value;
                    model.NumberOfActiveChannels.Value = properties.MultiChannelMaxNumberOfChannels.Value;
                    model.MaxNumberOfChannels = properties.MultiChannelMaxNumberOfChannels.Value;
                }

                if (properties.MultiChannelMinNumberOfChannels != null)
                {
                    model.NumberOfActiveChannels.Min = properties.MultiChannelMinNumberOfChannels.Value;
                    model.MinNumberOfChannels = properties.MultiChannelMinNumberOfChannels.Value;
                }

                // The dim level passed to each scene constructor follows the device's
                // MaxPowerLevel when reported, otherwise MaxFade.
                maxDimLevel = (properties.MaxPowerLevel != null) ? model.MaxDimLevel : (int)FadeLevels.MaxFade;
            }

            for (int channelNumber = (int)CloMultiChannelValidationValues.CloStartChan; channelNumber < (int)CloMultiChannelValidationValues.CloMaxChannels; channelNumber++)
            {
                // Each channel schedule gets its own scene instance, so channels are edited
                // independently.
                model.ChannelOneSchedule.Parameters.Add(CreateScene(model.StepValue, maxDimLevel, channelNumber));
                model.ChannelTwoSchedule.Parameters.Add(CreateScene(model.StepValue, maxDimLevel, channelNumber));
                model.ChannelThreeSchedule.Parameters.Add(CreateScene(model.StepValue, maxDimLevel, channelNumber));
                model.ChannelFourSchedule.Parameters.Add(CreateScene(model.StepValue, maxDimLevel, channelNumber));
                model.ChannelFiveSchedule.Parameters.Add(CreateScene(model.StepValue, maxDimLevel, channelNumber));
                model.ChannelSixSchedule.Parameters.Add(CreateScene(model.StepValue, maxDimLevel, channelNumber));
            }
        }

        /// <summary>
        /// Working hours step by channel index: with a step of 4, indices 0..5 give 0, 4, 8, 12, 16
        /// and 20. DimLevel is always MaxFade, whatever maxDimLevel is.
        /// </summary>
        private static CLOScene CreateScene(int stepValue, int maxDimLevel, int channelNumber)
        {
            var scene = new CLOScene(stepValue,
                (int)FeatureClo.Constants.IGNORE_END_TIME,
                maxDimLevel);

            scene.WorkingHours.Value = stepValue * channelNumber;
            scene.DimLevel.Value = (int)FadeLevels.MaxFade;
            return scene;
        }
    }
}
