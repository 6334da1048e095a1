/*
 * Validates and normalizes a schedule of timed scenes held in a DynadimmerViewModelData.
 * SortAndClipScenes trims the scene list to the allowed maximum, moves each scene time onto a
 * fixed two-day calendar, clips related parameters and sorts the scenes by time. ApplySceneRules
 * flags out-of-order scenes, a misplaced first scene and schedule-level problems as warnings with
 * messages, and does not throw for them. Both methods take a general FeatureViewModel and throw
 * ArgumentException for any other model type. Scene times share one fixed date, and the day part
 * (1 or 2) decides the order when times are compared across midnight.
 */
using System;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using System.Linq;
using FeatureGenerics;
using FeatureDynadimmer;

internal static class DynadimmerScheduleRules
{
    internal static void ApplySceneRules(FeatureViewModel viewModel)
    {
        var modelAsScheduleEffectModel = viewModel as DynadimmerViewModelData;
        if (modelAsScheduleEffectModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, StringTableLoader.LookupString(6708)));
        }

        // The walk starts at StartHour on day 1, so a first scene earlier than that is flagged as
        // well.
        DateTime lastTime = new DateTime(2020, 1, 1, modelAsScheduleEffectModel.StartHour, 0, 0);

        foreach (var dynadimScene in modelAsScheduleEffectModel.Schedule.Parameters)
        {
            // Each scene is compared with the one before it. lastTime still moves to a flagged
            // scene, so only the step backwards is marked, not every scene after it.
            if (lastTime > dynadimScene.Time.Value)
            {
                dynadimScene.Time.Status = ParameterStatus.Warning;
                dynadimScene.Time.StatusMessage = Strings.LocalizedString15;
            }

            lastTime = dynadimScene.Time.Value;
        }

        // These branches exclude each other, so only the first matching schedule-level problem is
        // reported.
        if (modelAsScheduleEffectModel.NumberOfScenes > modelAsScheduleEffectModel.MaxNumberOfScenes)
        {
            modelAsScheduleEffectModel.Schedule.Status = ParameterStatus.Warning;
            modelAsScheduleEffectModel.Schedule.StatusMessage = Strings.LocalizedString13;
        }
        else if(modelAsScheduleEffectModel.Schedule.Parameters.Count == 0)
        {
            // An empty schedule gets its warning from ValidateAdditionalScenes.
            ValidateAdditionalScenes(modelAsScheduleEffectModel);
        }
        else if(modelAsScheduleEffectModel.Schedule.Parameters.Count > modelAsScheduleEffectModel.MaxNumberOfScenes)
        {
            modelAsScheduleEffectModel.Schedule.Status = ParameterStatus.Warning;
            modelAsScheduleEffectModel.Schedule.StatusMessage = Strings.LocalizedString16;
        }
        else
        {
            // When FillStartOfGraph is off, the first scene must sit exactly at StartHour with
            // zero minutes.
            if (!modelAsScheduleEffectModel.FillStartOfGraph)
            {
                // The check works on a new DynadimScene built from the first scene, and its
                // warning reaches the stored scene only through Copy.
                var firstScene = new DynadimScene(modelAsScheduleEffectModel.Schedule.Parameters[0], DynadimTwBased.Absolute);
                if (firstScene.Time.Value.Hour != modelAsScheduleEffectModel.StartHour || firstScene.Time.Value.Minute != 0)
                {
                    firstScene.Time.Status = ParameterStatus.Warning;
                    firstScene.Time.StatusMessage = Strings.LocalizedString14;
                    modelAsScheduleEffectModel.Schedule.Parameters[0].Copy(firstScene);
                    modelAsScheduleEffectModel.Schedule.Status = ParameterStatus.Warning;
                    // The schedule reuses the scene's message, so the problem shows at both
                    // levels.
                    modelAsScheduleEffectModel.Schedule.StatusMessage = firstScene.Time.StatusMessage;
                }
            }
        }

    }

    internal static void SortAndClipScenes(FeatureViewModel viewModel)
    {
        var modelAsScheduleEffectModel = viewModel as DynadimmerViewModelData;
        if (modelAsScheduleEffectModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, StringTableLoader.LookupString(6700)));
        }

        // Excess scenes are dropped from the end of the list before sorting, so the ones removed
        // are the last in the list, not the latest in time.
        while (modelAsScheduleEffectModel.Schedule.Parameters.Count > modelAsScheduleEffectModel.MaxNumberOfScenes)
        {
            var lastScene = modelAsScheduleEffectModel.Schedule.Parameters.Last();
            modelAsScheduleEffectModel.Schedule.Parameters.Remove(lastScene);
        }

        ClipSchedule(modelAsScheduleEffectModel);

        modelAsScheduleEffectModel.MidnightOffset.Clip();
        modelAsScheduleEffectModel.MinDimLevel.Clip();
        modelAsScheduleEffectModel.TimeBased.Clip();
        modelAsScheduleEffectModel.Schedule.Clip();
        // Sorting runs after clipping, so it uses the adjusted day 1 and day 2 dates. The list is
        // replaced by a new ParameterList rather than reordered in place.
        var sortedModels = modelAsScheduleEffectModel.Schedule.Parameters.OrderBy(x => x.Time.Value).ToList();
        modelAsScheduleEffectModel.Schedule.Parameters = new ParameterList<DynadimScene>(sortedModels);

        if(modelAsScheduleEffectModel.Schedule.Parameters.Count == 0)
        {
            modelAsScheduleEffectModel.Schedule.Status = ParameterStatus.Warning;
            modelAsScheduleEffectModel.Schedule.StatusMessage = Strings.LocalizedString17;
        }
        else
        {
            if (!modelAsScheduleEffectModel.FillStartOfGraph)
            {
                var firstScene = modelAsScheduleEffectModel.Schedule.Parameters[0];
                var timeValue = firstScene.Time.Value;
                // With FillStartOfGraph off, the earliest scene is moved to StartHour on day 1,
                // and Validate refreshes its status.
                if (timeValue.Hour != modelAsScheduleEffectModel.StartHour || timeValue.Minute != 0)
                {
                    firstScene.Time.Value = new DateTime(2020, 1, 1, modelAsScheduleEffectModel.StartHour, 0, 0);
                    firstScene.Validate();
                }
            }
        }
    }

    private static void ValidateAdditionalScenes(DynadimmerViewModelData modelAsScheduleEffectModel)
    {
        // CopyFlag only chooses which message is shown for an empty schedule; both paths set a
        // warning.
        if (modelAsScheduleEffectModel.CopyFlag)
        {
            modelAsScheduleEffectModel.Schedule.Status = ParameterStatus.Warning;
            modelAsScheduleEffectModel.Schedule.StatusMessage = Strings.LocalizedString12;
            return;
        }

        modelAsScheduleEffectModel.Schedule.Status = ParameterStatus.Warning;
        modelAsScheduleEffectModel.Schedule.StatusMessage = Strings.LocalizedString17;
    }

    private static void ClipSchedule(DynadimmerViewModelData model)
    {
        // Scenes are edited on a clone and written back to Schedule with a single Copy at the end.
        var modelClone = (ContainerParameter<DynadimScene>)model.Schedule.Clone();
        foreach (var scene in modelClone.Parameters)
        {
            // For time-based schedules only the date is reset to day 1, and hour and minute are
            // kept.
            if (model.TimeBased.Value)
            {
                var time = scene.Time.Value;
                if (time.Day != 1)
                {
                    scene.Time.Value = new DateTime(2020, 1, 1, time.Hour, time.Minute, 0);
                }

                continue;
            }

            var hours = scene.Time.Value.Hour;
            // Hours from EndHour-1 up to just before StartHour snap to the nearer boundary. With
            // EndHour 8 and StartHour 18, hour 10 is 8 from the start and 3 from 7, so it becomes
            // 07:00 on day 2. Hour 15 (3 versus 8) becomes 18:00 on day 1.
            if (hours >= model.EndHour - 1 && hours < model.StartHour)
            {
                if (model.StartHour - hours >= hours - (model.EndHour - 1))
                {
                    hours = model.EndHour - 1;
                    scene.Time.Value = new DateTime(2020, 1, 2, hours, 0, 0);
                }
                else
                {
                    hours = model.StartHour;
                    scene.Time.Value = new DateTime(2020, 1, 1, hours, 0, 0);
                }
            }

            var newtime = scene.Time.Value;
            // Unless the value equals Time.Max, hour 0 or any hour from EndHour-1 onward is placed
            // on day 1.
            if ((newtime.Hour < 1 || newtime.Hour >= model.EndHour - 1) && scene.Time.Value != scene.Time.Max)
            {
                scene.Time.Value = new DateTime(2020, 1, 1, newtime.Hour, newtime.Minute, 0);
                continue;
            }

            var checkTime = scene.Time.Value;
            // Hour 0 reaches this check only when the value equaled Time.Max.
            if (checkTime.Hour < 1 || checkTime.Hour > 23)
            {
                scene.Time.Value = new DateTime(2020, 1, 1, checkTime.Hour, checkTime.Minute, 0);
                continue;
            }

            // All remaining times go on day 2, so they sort after every time on day 1.
            scene.Time.Value = new DateTime(2020, 1, 2, checkTime.Hour, checkTime.Minute, 0);
        }

        model.Schedule.Copy(modelClone);
    }
}
