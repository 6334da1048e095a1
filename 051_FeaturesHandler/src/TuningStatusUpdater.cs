/*
 * Checks the ordering of three tuning levels kept by sibling view models inside a master view
 * model: background light level should not exceed eco level, and eco level should not exceed the
 * field task tuning value. ValidateTuningStatus only flags broken pairs with warning statuses and
 * messages. ApplyTuningLimits resets all three levels to defaults when either pair is broken, then
 * runs the same validation.
 */
using FeatureOccupancyDaylight;
using FeatureFieldTaskTuning;
using FeaturesHandler.Validator;
using FeaturesHandler.ViewModel;
using System.Linq;
using System;
using FeatureGenerics.ViewModel;

internal static class TuningStatusUpdater
{
    /// <summary>
    /// Throws unless given a master view model holding both an occupancy-daylight child and a
    /// field-task-tuning child. It only ever sets Warning, so a status already set elsewhere is
    /// never cleared here.
    /// </summary>
    internal static void ValidateTuningStatus(FeatureViewModel viewModel)
    {
        if (!(viewModel is MasterViewModel masterViewModel))
        {
            throw new ArgumentException(string.Format(StringsValidator.TypeNameMessage, nameof(FttOsDhViewModel)));
        }

        // The children are found by type, and the first match of each type is used.
        if (!(masterViewModel.ViewModels.FirstOrDefault(f => f is OccupancyDaylightViewModel) is OccupancyDaylightViewModel occModel))
        {
            throw new InvalidCastException(string.Format(StringsValidator.TypeNameMessage, "View model OccupancyDaylight is null"));
        }

        if (!(masterViewModel.ViewModels.FirstOrDefault(f => f is FieldTaskTuningViewModel) is FieldTaskTuningViewModel ftModel))
        {
            throw new InvalidCastException(string.Format(StringsValidator.TypeNameMessage, "View model OccupancyDaylight is null"));
        }

        // When the feature is disabled, no warnings are raised, although ApplyTuningLimits still
        // resets the values.
        if (occModel.FeatureEnabled)
        {
            // Both sides of the broken pair are warned, and each message quotes the other
            // parameter's value.
            if (occModel.BackgroundLightLevel.Value > occModel.EcoLevel.Value)
            {
                occModel.BackgroundLightLevel.Status = ParameterStatus.Warning;
                occModel.BackgroundLightLevel.StatusMessage = string.Format(StringsValidator.EcoLevelMessage, occModel.EcoLevel.Value);
                occModel.EcoLevel.Status = ParameterStatus.Warning; 
                occModel.EcoLevel.StatusMessage = string.Format(StringsValidator.BackgroundLevelMessage, occModel.BackgroundLightLevel.Value);
            }

            if (occModel.EcoLevel.Value > ftModel.FieldTaskTuningValue.Value)
            {
                // If eco level was already warned by the background check, its message is replaced
                // with one that cites both the field task value and the background level.
                if(occModel.EcoLevel.Status == ParameterStatus.Warning)
                {
                    occModel.EcoLevel.StatusMessage = string.Format(StringsValidator.TuningComparisonMessage, ftModel.FieldTaskTuningValue.Value, occModel.BackgroundLightLevel.Value);
                }
                else
                {
                    occModel.EcoLevel.Status = ParameterStatus.Warning;
                    occModel.EcoLevel.StatusMessage = string.Format(StringsValidator.FieldTaskValueMessage, ftModel.FieldTaskTuningValue.Value);
                }

                ftModel.FieldTaskTuningValue.Status = ParameterStatus.Warning;
                ftModel.FieldTaskTuningValue.StatusMessage = string.Format(StringsValidator.FieldTaskStatusMessage, occModel.EcoLevel.Value);
            }
        }
    }

    /// <summary>
    /// The Min background level has to be used when changing eco level
    /// </summary>
    internal static void ApplyTuningLimits(FeatureViewModel viewModel)
    {
        if (!(viewModel is MasterViewModel masterViewModel))
        {
            throw new ArgumentException(string.Format(StringsValidator.TypeNameMessage, nameof(FttOsDhViewModel)), nameof(FttOsDhViewModel));
        }

        if (!(masterViewModel.ViewModels.FirstOrDefault(f => f is OccupancyDaylightViewModel) is OccupancyDaylightViewModel occModel))
        {
            throw new InvalidCastException(string.Format(StringsValidator.TypeNameMessage, "View model OccupancyDaylight is null"));
        }

        if (!(masterViewModel.ViewModels.FirstOrDefault(f => f is FieldTaskTuningViewModel) is FieldTaskTuningViewModel ftModel))
        {
            throw new InvalidCastException(string.Format(StringsValidator.TypeNameMessage, "View model OccupancyDaylight is null"));
        }
        // A reset happens when either ordering is broken, even if the other one holds.
        if (occModel.BackgroundLightLevel.Value > occModel.EcoLevel.Value || occModel.EcoLevel.Value > ftModel.FieldTaskTuningValue.Value)
        {
            ftModel.FieldTaskTuningValue.Value = ftModel.FieldTaskTuningValue.Max;
            occModel.BackgroundLightLevel.Value = occModel.BackgroundLightLevel.Min;
            // Eco level is placed one third of the way up its range using integer division, so Min
            // 0 and Max 255 give 0 + 255 / 3 = 85.
            occModel.EcoLevel.Value = (byte)(occModel.EcoLevel.Min + (occModel.EcoLevel.Max - occModel.EcoLevel.Min) / 3);
        }
        // Validation runs whether or not a reset happened, so any ordering the defaults still
        // break is flagged.
        ValidateTuningStatus(masterViewModel);
    }
}
