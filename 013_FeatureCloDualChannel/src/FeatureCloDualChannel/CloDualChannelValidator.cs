/*
 * Checks and repairs the two channel schedules of a dual-channel view model, each a
 * ContainerParameter of CLOScene steps. ValidateSchedules only reports: it flags a first step
 * whose working hours aren't 0, and it gathers messages about steps whose hours drop or repeat
 * with a different dim level into the channel's status. ValidateScheduleSettings applies the same
 * rules by rewriting values instead, then handles an empty list and sorts the steps. Both public
 * entry points reject any view model that is not CloDualChannelViewModelData with an
 * ArgumentException.
 */
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Text;

namespace FeatureCloDualChannel
{
    internal static class CloDualChannelValidator
    {
        internal static void ValidateSchedules(FeatureViewModel viewModel)
        {
            if (!(viewModel is CloDualChannelViewModelData cloStatsViewModel))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CloDualChannelViewModelData)));
            }

            ValidateSchedules(cloStatsViewModel.ChannelOneSchedule);
            ValidateSchedules(cloStatsViewModel.ChannelTwoSchedule);
        }

        internal static void ValidateScheduleSettings(FeatureViewModel viewModel)
        {
            if (!(viewModel is CloDualChannelViewModelData cloStatsViewModel))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CloDualChannelViewModelData)));
            }

            ValidateScheduleSettings(cloStatsViewModel.ChannelOneSchedule);
            ValidateScheduleSettings(cloStatsViewModel.ChannelTwoSchedule);
        }

        #region Private Methods

        private static void ValidateSchedules(ContainerParameter<CLOScene> channel)
        {
            // Only channels already marked valid are checked; an invalid channel keeps its
            // existing status and message.
            if (channel.IsValid)
            {
                int lastWorkingHours = 0;
                int lastDimLevel = 0;
                StringBuilder validationbuilder = new StringBuilder();
                int index = 1;

                foreach (var cloSchedule in channel.Parameters)
                {
                    // The first step gets its own field-level status, while later errors are
                    // gathered into one message on the whole channel.
                    if (index == 1)
                    {
                        if (cloSchedule.WorkingHours.Value != 0)
                        {
                            cloSchedule.WorkingHours.StatusMessage = String.Format(Strings.CLOIncorrectWorkingHours0, index);
                            cloSchedule.WorkingHours.Status = ParameterStatus.Invalid;
                        }
                    }
                    else
                    {
                        // Each step is compared with the one before as entered, not with the
                        // largest hours seen: hours 0, 10, 5, 5 flag step 3 as lower, then step 4
                        // equals step 3's 5 and is flagged only if its dim level differs.
                        if (cloSchedule.WorkingHours.Value < lastWorkingHours)
                        {
                            validationbuilder.Append(String.Format(Strings.CLOIncorrectWorkingHoursHigher, index));
                        }
                        else if (cloSchedule.WorkingHours.Value == lastWorkingHours && cloSchedule.DimLevel.Value != lastDimLevel)
                        {
                            validationbuilder.Append(String.Format(Strings.CLOIncorrectWorkingHoursSame, index));
                        }
                    }

                    lastWorkingHours = cloSchedule.WorkingHours.Value;
                    lastDimLevel = cloSchedule.DimLevel.Value;
                    index++;
                }

                if (validationbuilder.Length > 0)
                {
                    channel.StatusMessage = validationbuilder.ToString();
                    channel.Status = ParameterStatus.Invalid;
                }
            }
        }

        /// <summary>
        /// Unlike ValidateSchedules this runs whatever the channel's status, and it never resets
        /// the channel status to valid.
        /// </summary>
        private static void ValidateScheduleSettings(ContainerParameter<CLOScene> channel)
        {
            int lastWorkingHours = 0, lastDimLevel = 0;
            int index = 1;

            foreach (var cloSchedule in channel.Parameters)
            {
                if (index == 1)
                {
                    if (cloSchedule.WorkingHours.Value != 0)
                    {
                        channel.Parameters[0].WorkingHours.Value = 0;
                        channel.Parameters[0].WorkingHours.Status = ParameterStatus.Valid;
                    }
                }
                else
                {
                    // After the fix, lastWorkingHours is read back from the corrected step, so a
                    // run such as 0, 10, 5, 3 raises both later steps to 10 with the second step's
                    // dim level.
                    if (cloSchedule.WorkingHours.Value < lastWorkingHours)
                    {
                        // index - 1 is the position of cloSchedule, so the current step is raised
                        // to the previous hours and takes the previous dim level.
                        channel.Parameters[index - 1].WorkingHours.Value = lastWorkingHours;
                        channel.Parameters[index - 1].WorkingHours.Status = ParameterStatus.Valid;
                        channel.Parameters[index - 1].DimLevel.Value = lastDimLevel;
                        channel.Parameters[index - 1].DimLevel.Status = ParameterStatus.Valid;
                    }
                    else if (cloSchedule.WorkingHours.Value == lastWorkingHours && cloSchedule.DimLevel.Value != lastDimLevel)
                    {
                        channel.Parameters[index - 1].DimLevel.Value = lastDimLevel;
                        channel.Parameters[index - 1].DimLevel.Status = ParameterStatus.Valid;
                    }
                }

                lastWorkingHours = cloSchedule.WorkingHours.Value;
                lastDimLevel = cloSchedule.DimLevel.Value;
                index++;
            }

            // An empty list has nothing to repair and is marked invalid; otherwise the first step
            // is forced to 0 hours and marked valid even when the loop already did so.
            if (channel.Parameters.Count == 0)
            {
                channel.Status = ParameterStatus.Invalid;
                channel.StatusMessage = Strings.CLOIncorrectScene;
            }
            else if (channel.Parameters.Count > 0)
            {
                //First scene starts at 0 working hours
                channel.Parameters[0].WorkingHours.Value = 0;
                channel.Parameters[0].WorkingHours.Status = ParameterStatus.Valid;
            }

            // Sorting uses List.Sort with CLOScene's default comparison and comes after all
            // index-based fixes, so those fixes see the original order.
            channel.Parameters.Sort();
        }

        #endregion Private Methods
    }
}
