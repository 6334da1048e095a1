/*
 * Checks and adjusts the two scene schedules of a dual-channel dimmer model. ValidateSchedules
 * reports problems by setting scenes and schedules to Invalid with a status message, and stops at
 * the first schedule-level fault it finds. SortAndTrimSchedules changes the data: it drops surplus
 * scenes, gives each scene a day through UpdateEachScene, clips the graph values and sorts both
 * lists by time. When the start of the graph is not filled, it also pins the first scene to the
 * start hour. Both methods throw ArgumentException for any other view model type and handle the
 * first schedule before the second.
 */
using System;
using System.Linq;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Validation and updating of the two schedules held by a <see cref="DynadimmerDualChannelViewModelData"/>.
/// </summary>
internal static partial class ScheduleRules
{
    internal static void ValidateSchedules(FeatureViewModel viewModel)
    {
        var model = viewModel as DynadimmerDualChannelViewModelData;
        if (model == null)
        {
            // Thrown both for null and for a FeatureViewModel of another subtype, since the as
            // cast yields null in both cases.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                nameof(DynadimmerDualChannelViewModelData)));
        }

        // Each list must run in time order from StartHour on the start date. A scene earlier than
        // the one before it is marked, but lastDate still moves on to that scene. So for 20:00,
        // 19:00, 19:30 on one day only 19:00 is flagged, because 19:30 is compared with 19:00 and
        // not with 20:00.
        var lastDate = new DateTime(StartYear, StartMonth, StartDay, model.StartHour, StartMinute, StartSecond);
        foreach (DynadimmerDualChannelScene scene in model.Schedule.Parameters)
        {
            if (lastDate > scene.Time.Value)
            {
                scene.Time.Status = ParameterStatus.Invalid;
                scene.Time.StatusMessage = Strings.LocalizedText14;
            }
            lastDate = scene.Time.Value;
        }

        // The second list restarts from the same start point and is not compared with the first
        // list.
        lastDate = new DateTime(StartYear, StartMonth, StartDay, model.StartHour, StartMinute, StartSecond);
        foreach (DynadimmerDualChannelScene scene in model.ScheduleTwo.Parameters)
        {
            if (lastDate > scene.Time.Value)
            {
                scene.Time.Status = ParameterStatus.Invalid;
                scene.Time.StatusMessage = Strings.LocalizedText14;
            }
            lastDate = scene.Time.Value;
        }

        // This runs after the ordering pass, so scene marks made above remain even when this check
        // returns early. Exceeding the total limit marks both schedules and skips every later
        // check.
        if (model.NumberOfScenes > model.MaxNumberOfScenes)
        {
            model.Schedule.Status = ParameterStatus.Invalid;
            model.Schedule.StatusMessage = Strings.LocalizedText12;
            model.ScheduleTwo.Status = ParameterStatus.Invalid;
            model.ScheduleTwo.StatusMessage = Strings.LocalizedText12;
            return;
        }

        #region Validation & Correction for empty Scene List

        // Only one empty list is reported per call: when the first list is empty, the second is
        // not checked for emptiness, size or start.
        if (model.Schedule.Parameters.Count == 0)
        {
            EmptySceneListValidationAndCorrection(model);
            return;
        }

        if (model.ScheduleTwo.Parameters.Count == 0)
        {
            EmptySceneListValidationAndCorrectionTwo(model);
            return;
        }

        #endregion

        #region Validation for too many scenes in Lists

        // Each list is also held to the limit on its own. The first list returns before the second
        // is looked at.
        if (model.Schedule.Parameters.Count > model.MaxNumberOfScenes)
        {
            model.Schedule.Status = ParameterStatus.Invalid;
            model.Schedule.StatusMessage = Strings.LocalizedText15;
            return;
        }

        if (model.ScheduleTwo.Parameters.Count > model.MaxNumberOfScenes)
        {
            model.ScheduleTwo.Status = ParameterStatus.Invalid;
            model.ScheduleTwo.StatusMessage = Strings.LocalizedText15;
            return;
        }

        #endregion

        #region Validation & Correction for start of graph lists

        // When the graph start is not filled, the scene at SceneToValidate in each list must sit
        // exactly on StartHour with zero minutes. Both lists are checked here, unlike the checks
        // above that return after the first fault.
        if (model.FillStartOfGraph == false)
        {
            // The mark is set on a scene built from the listed one and written back with Copy. The
            // schedule takes over the scene's message, so the fault shows at both levels.
            var scene = new DynadimmerDualChannelScene(model.Schedule.Parameters[SceneToValidate]);
            if (scene.Time.Value.Hour != model.StartHour || scene.Time.Value.Minute != 0)
            {
                scene.Time.Status = ParameterStatus.Invalid;
                scene.Time.StatusMessage = Strings.LocalizedText13;
                model.Schedule.Parameters[SceneToValidate].Copy(scene);
                model.Schedule.Status = ParameterStatus.Invalid;
                model.Schedule.StatusMessage = scene.Time.StatusMessage;
            }

            var scene2 = new DynadimmerDualChannelScene(model.ScheduleTwo.Parameters[SceneToValidate]);
            if (scene2.Time.Value.Hour != model.StartHour || scene2.Time.Value.Minute != 0)
            {
                scene2.Time.Status = ParameterStatus.Invalid;
                scene2.Time.StatusMessage = Strings.LocalizedText13;
                model.ScheduleTwo.Parameters[SceneToValidate].Copy(scene2);
                model.ScheduleTwo.Status = ParameterStatus.Invalid;
                model.ScheduleTwo.StatusMessage = scene2.Time.StatusMessage;
            }
        }
        
        #endregion
    }

    internal static void SortAndTrimSchedules(FeatureViewModel viewModel)
    {
        var model = viewModel as DynadimmerDualChannelViewModelData;
        if (model == null)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                nameof(DynadimmerDualChannelViewModelData)));

        // Trimming removes from the end of the list as it stands, before sorting, so the dropped
        // scenes are the last entered rather than the latest in time. With a limit of 2, the list
        // 22:00, 01:00, 18:00 loses 18:00.
        while (model.Schedule.Parameters.Count > model.MaxNumberOfScenes)
        {
            model.Schedule.Parameters.Remove(model.Schedule.Parameters.Last());
        }

        while (model.ScheduleTwo.Parameters.Count > model.MaxNumberOfScenes)
        {
            model.ScheduleTwo.Parameters.Remove(model.ScheduleTwo.Parameters.Last());
        }

        // Days are set before clipping and sorting, so the sort below orders by full date and
        // time, not by hour alone.
        UpdateEachScene(model);

        // Clip the graph values
        model.MidnightOffset.Clip();
        model.MinDimLevel.Clip();
        model.TimeBased.Clip();
        model.Schedule.Clip();
        model.ScheduleTwo.Clip();

        // The sorted result replaces the list object instead of reordering it in place. Because
        // sorting happens after Clip, the order reflects clipped times.
        model.Schedule.Parameters = new ParameterList<DynadimmerDualChannelScene>(
            model.Schedule.Parameters.OrderBy(n => n.Time.Value).ToList());

        // Ensure not empty after Clip()
        if (model.Schedule.Parameters.Count == 0)
        {
            model.Schedule.Status = ParameterStatus.Invalid;
            model.Schedule.StatusMessage = Strings.LocalizedText16;
        }
        else if (model.FillStartOfGraph == false)
        {
            // Ensure start of graph condition met
            var scene = model.Schedule.Parameters[SceneToValidate];
            // Unlike ValidateSchedules, which only marks a wrong first scene, this moves it to
            // StartHour on the start date. It then validates the scene again so its status matches
            // the new time.
            if (scene.Time.Value.Hour != model.StartHour 
                || scene.Time.Value.Minute != 0)
            {
                scene.Time.Value = new DateTime(StartYear, StartMonth, StartDay, model.StartHour, StartSecond, StartSecond);
                scene.Validate();
            }
        }

        // The second schedule gets the same sort, empty check and start fix, whatever the first
        // schedule's result.
        model.ScheduleTwo.Parameters = new ParameterList<DynadimmerDualChannelScene>(
            model.ScheduleTwo.Parameters.OrderBy(n => n.Time.Value).ToList());

        if (model.ScheduleTwo.Parameters.Count == 0)
        {
            model.ScheduleTwo.Status = ParameterStatus.Invalid;
            model.ScheduleTwo.StatusMessage = Strings.LocalizedText16;
        }
        else if (model.FillStartOfGraph == false)
        {
            // Ensure start of graph condition met
            var scene2 = model.ScheduleTwo.Parameters[SceneToValidate];
            if (scene2.Time.Value.Hour != model.StartHour
                || scene2.Time.Value.Minute != 0)
            {
                scene2.Time.Value = new DateTime(StartYear, StartMonth, StartDay, model.StartHour, StartSecond, StartSecond);
                scene2.Validate();
            }
        }
    }

    /// <summary>
    /// Works on a clone of each schedule and copies the result back.
    /// If the schedule is time based then resets the date of each scene to the start day.
    /// Otherwise moves scenes lying between the end hour and the start hour to the nearer of the two
    /// and sets the day of each scene.
    /// </summary>
    /// <param name="model">The <see cref="DynadimmerDualChannelViewModelData"/></param>
    private static void UpdateEachScene(DynadimmerDualChannelViewModelData model)
    {
        var orderedScenes = (ContainerParameter<DynadimmerDualChannelScene>)model.Schedule.Clone();

        foreach (var scene in orderedScenes.Parameters)
        {
            // With TimeBased set, only the date changes. A scene on any other day keeps its hour
            // and minute and moves to StartDay, so all scenes share one day.
            if (model.TimeBased.Value)
            {
                if (scene.Time.Value.Day != StartDay)
                {
                    scene.Time.Value = new DateTime(StartYear, StartMonth, StartDay, scene.Time.Value.Hour,
                        scene.Time.Value.Minute, StartSecond);
                }
            }
            else
            {
                // Hours from EndHour - HourOffsetFromEndOfDay up to, but not including, StartHour
                // form a gap no scene may stay in. Each scene there moves to the closer edge, and
                // ties go to the lower edge. With a lower edge of 6 and a StartHour of 18, 15:00
                // moves to 18:00 (3 < 9), while 10:00 and 12:00 move to 06:00.
                if (scene.Time.Value.Hour >= model.EndHour - HourOffsetFromEndOfDay && scene.Time.Value.Hour < model.StartHour)
                {
                    var x = scene.Time.Value;
                    if (model.StartHour - x.Hour < x.Hour - (model.EndHour - HourOffsetFromEndOfDay))
                    {
                        scene.Time.Value = new DateTime(StartYear, StartMonth, StartDay, model.StartHour, StartSecond, StartSecond);
                    }
                    else
                    {
                        // This holds the lower edge as an hour. The DateTime constructor throws if
                        // that hour falls outside 0 to 23.
                        var timeBasedDate = model.EndHour - HourOffsetFromEndOfDay;
                        scene.Time.Value = new DateTime(StartYear, StartMonth, HourForTimeBased,
                            timeBasedDate, StartSecond, StartSecond);
                    }
                }
                
                // The day is then chosen from the hour alone. Hours below StartSecond, or at or
                // above the lower edge, get StartDay; all other hours get the HourForTimeBased
                // day. This means the day set in the gap branch above is decided again here. A
                // scene equal to Time.Max keeps its hour and minute but takes the HourForTimeBased
                // day.
                if (scene.Time.Value.Hour < StartSecond || scene.Time.Value.Hour >= model.EndHour - HourOffsetFromEndOfDay)
                {
                    if (scene.Time.Value == scene.Time.Max)
                        scene.Time.Value = new DateTime(StartYear, StartMonth, HourForTimeBased,
                            scene.Time.Value.Hour, scene.Time.Value.Minute, StartSecond);
                    else
                        scene.Time.Value = new DateTime(StartYear, StartMonth, StartDay,
                            scene.Time.Value.Hour, scene.Time.Value.Minute, StartSecond);

                }
                else
                {
                    scene.Time.Value = new DateTime(StartYear, StartMonth, HourForTimeBased,
                        scene.Time.Value.Hour, scene.Time.Value.Minute, StartSecond);
                }
            }
        }

        model.Schedule.Copy(orderedScenes);

        
        // The second schedule gets the same treatment on its own clone. The two loops share no
        // state, so any change to these rules must be made in both.
        var orderedScenes2 = (ContainerParameter<DynadimmerDualChannelScene>)model.ScheduleTwo.Clone();

        foreach (var scene in orderedScenes2.Parameters)
        {
            if (model.TimeBased.Value)
            {
                if (scene.Time.Value.Day != StartDay)
                {
                    scene.Time.Value = new DateTime(StartYear, StartMonth, StartDay, scene.Time.Value.Hour,
                        scene.Time.Value.Minute, StartSecond);
                }
            }
            else
            {
                if (scene.Time.Value.Hour >= model.EndHour - HourOffsetFromEndOfDay && scene.Time.Value.Hour < model.StartHour)
                {
                    var x = scene.Time.Value;
                    if (model.StartHour - x.Hour < x.Hour - (model.EndHour - HourOffsetFromEndOfDay))
                    {
                        scene.Time.Value = new DateTime(StartYear, StartMonth, StartDay, model.StartHour, StartSecond, StartSecond);
                    }
                    else
                    {
                        var timeBasedDate = model.EndHour - HourOffsetFromEndOfDay;
                        scene.Time.Value = new DateTime(StartYear, StartMonth, HourForTimeBased,
                            timeBasedDate, StartSecond, StartSecond);
                    }
                }

                if (scene.Time.Value.Hour < StartSecond || scene.Time.Value.Hour >= model.EndHour - HourOffsetFromEndOfDay)
                {
                    if (scene.Time.Value == scene.Time.Max)
                        scene.Time.Value = new DateTime(StartYear, StartMonth, HourForTimeBased,
                            scene.Time.Value.Hour, scene.Time.Value.Minute, StartSecond);
                    else
                        scene.Time.Value = new DateTime(StartYear, StartMonth, StartDay,
                            scene.Time.Value.Hour, scene.Time.Value.Minute, StartSecond);

                }
                else
                {
                    scene.Time.Value = new DateTime(StartYear, StartMonth, HourForTimeBased,
                        scene.Time.Value.Hour, scene.Time.Value.Minute, StartSecond);
                }
            }
        }
        model.ScheduleTwo.Copy(orderedScenes2);
    }

    /// <summary>
    /// Marks the first schedule as invalid because it holds no scenes.
    /// </summary>
    /// <param name="concreteViewModel"></param>
    private static void EmptySceneListValidationAndCorrection(DynadimmerDualChannelViewModelData concreteViewModel)
    {
        // With channel one active, the empty first schedule gets LocalizedText11, otherwise
        // LocalizedText16. Either way it is left Invalid and no scene is added.
        if (concreteViewModel.ChannelOneActive)
        {
            concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
            concreteViewModel.Schedule.StatusMessage = Strings.LocalizedText11;
            return;
        }

        concreteViewModel.Schedule.Status = ParameterStatus.Invalid;
        concreteViewModel.Schedule.StatusMessage = Strings.LocalizedText16;

    }

    /// <summary>
    /// Marks the second schedule as invalid because it holds no scenes.
    /// </summary>
    /// <param name="concreteViewModel"></param>
    private static void EmptySceneListValidationAndCorrectionTwo(DynadimmerDualChannelViewModelData concreteViewModel)
    {
        // The second schedule gets LocalizedText12 whatever the channel state. This is the same
        // message set when NumberOfScenes exceeds the limit.
        concreteViewModel.ScheduleTwo.Status = ParameterStatus.Invalid;
        concreteViewModel.ScheduleTwo.StatusMessage = Strings.LocalizedText12;

    }
}
