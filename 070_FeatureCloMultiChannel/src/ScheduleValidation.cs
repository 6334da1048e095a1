/*
 * Checks and repairs the scene schedules of all six channels in a multi-channel view model. Each
 * public entry point casts the model and runs the same per-channel routine on every channel
 * schedule, and throws ArgumentException for any other model type. Both routines enforce the same
 * rules: the first scene starts at zero, later scenes never start earlier than the one before, and
 * scenes sharing a start time share a dim level. Validation only flags breaches, while
 * normalization overwrites the offending values and then sorts each channel's scenes.
 */
using System;
using System.Text;
using FeatureClo;
using FeatureCloMultiChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class ScheduleValidation {
    internal static void ValidateSchedules(FeatureViewModel viewModel) {
        if (viewModel is CloMultiChannelViewModelData chOne) {
            ValidateSchedules(chOne.ChannelOneSchedule);
            ValidateSchedules(chOne.ChannelTwoSchedule);
            ValidateSchedules(chOne.ChannelThreeSchedule);
            ValidateSchedules(chOne.ChannelFourSchedule);
            ValidateSchedules(chOne.ChannelFiveSchedule);
            ValidateSchedules(chOne.ChannelSixSchedule);
        }
        else {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "CloMultiChannelViewModel"));
        }
    }
    internal static void NormalizeSchedules(FeatureViewModel viewModel) {
        if (viewModel is CloMultiChannelViewModelData chOne) {
            NormalizeSchedules(chOne.ChannelOneSchedule);
            NormalizeSchedules(chOne.ChannelTwoSchedule);
            NormalizeSchedules(chOne.ChannelThreeSchedule);
            NormalizeSchedules(chOne.ChannelFourSchedule);
            NormalizeSchedules(chOne.ChannelFiveSchedule);
            NormalizeSchedules(chOne.ChannelSixSchedule);
        }
        else {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "CloMultiChannelViewModel"));
        }
    }

    /// <summary>
    /// Channels already marked invalid are skipped. A non-zero start on the first scene is flagged
    /// on that scene's WorkingHours, while ordering breaches are gathered into one message set on
    /// the channel.
    /// </summary>
    private static void ValidateSchedules(ContainerParameter<CLOScene> channel) {
        if (channel.IsValid) {
            int index = 0;
            int sTime = 0;
            int dim = 0;
            StringBuilder cacheMessage = new StringBuilder();

            foreach (CLOScene scene in channel.Parameters) {
                if (index == 0) {
                    if (scene.WorkingHours.Value != 0) {
                        scene.WorkingHours.StatusMessage = string.Format(Strings.CLOIncorrectWorkingHours0, index + 1);
                        scene.WorkingHours.Status = ParameterStatus.Error;
                    }
                }
                else {
                    // Each scene is compared with the one just before it, and messages use 1-based
                    // positions; for hours 0, 5, 3 the third scene is reported.
                    if (scene.WorkingHours.Value < sTime) {
                        cacheMessage.Append(string.Format(Strings.CLOIncorrectWorkingHoursHigher, index + 1));
                    }
                    else if (scene.WorkingHours.Value == sTime && scene.DimLevel.Value != dim) {
                        cacheMessage.Append(string.Format(Strings.CLOIncorrectWorkingHoursSame, index + 1));
                    }
                }

                sTime = scene.WorkingHours.Value;
                dim = scene.DimLevel.Value;
                index += 1;
            }
            
            if (cacheMessage.Length > 0) {
                channel.StatusMessage = cacheMessage.ToString();
                channel.Status = ParameterStatus.Error;
            }
        }
    }

    /// <summary>
    /// Unlike validation, this runs whether or not the channel is valid, and it repairs values
    /// instead of reporting them, resetting each touched status to Normal.
    /// </summary>
    private static void NormalizeSchedules(ContainerParameter<CLOScene> channel) {
        int index = 0;
        int sTime = 0;
        int dim = 0;
        
        foreach (CLOScene scene in channel.Parameters) {
            if (index == 0) {
                if (scene.WorkingHours.Value != 0) {
                    channel.Parameters[0].WorkingHours.Value = 0;
                    channel.Parameters[0].WorkingHours.Status = ParameterStatus.Normal;
                }
            }
            else {
                // An early start is raised to the previous scene's start, and a clashing dim level
                // at the same start takes the previous level.
                if (scene.WorkingHours.Value < sTime) {
                    channel.Parameters[index].WorkingHours.Value = sTime;
                    channel.Parameters[index].WorkingHours.Status = ParameterStatus.Normal;
                }
                else if (scene.WorkingHours.Value == sTime && scene.DimLevel.Value != dim) {
                    channel.Parameters[index].DimLevel.Value = dim;
                    channel.Parameters[index].DimLevel.Status = ParameterStatus.Normal;
                }
            }

            sTime = scene.WorkingHours.Value;
            dim = scene.DimLevel.Value;
            index += 1;
        }

        // An empty channel cannot be repaired and gets an error, while a non-empty one has its
        // first scene's start forced to zero once more.
        if (channel.Parameters.Count <= 0) {
            channel.Status = ParameterStatus.Error;
            channel.StatusMessage = Strings.CLOIncorrectScene;
        }
        else {
            channel.Parameters[0].WorkingHours.Value = 0;
            channel.Parameters[0].WorkingHours.Status = ParameterStatus.Normal;
        }
        
        // Sorting happens last, after all values have been adjusted in their original order.
        channel.Parameters.Sort();
    }
}
