/*
 * Checks every loaded schedule before it runs and rejects any schedule that contains a for-loop
 * begin item whose maximum count is zero. RunActivity scans the schedules in order and stops at
 * the first one that fails. For that schedule it records an error step, an exit code and a GUI
 * message, logs the same text, and finishes unsuccessfully. A null or empty schedule collection,
 * or one with no such item, finishes with success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;


namespace Scheduler.Activity
{

    public class CheckSchedulerActivity : ActivitiesInterface.Activity
    {
        private readonly ICheckScheduleFileActivityContent _activityContent;

        public CheckSchedulerActivity(ICheckScheduleFileActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {

            _activityContent = activityContent;
        }


        public override string Name
        {
            get { return SchedulerResources.Scheduler_Activity_CheckSchedulerFileActivity_Name; }
        }

        /// <summary>
        /// Puts the displayed step back to Start so a rerun begins from a known step.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CheckScheduleFileActivityStep), CheckScheduleFileActivityStep.Start));
        }

        protected override void RunActivity()
        {
            // The step is set before the scan so that progress shows the max-count check even when
            // no schedules are present.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CheckScheduleFileActivityStep), CheckScheduleFileActivityStep.CheckMaxCount));

            // A null or empty collection skips the scan and reaches success directly.
            if (_activityContent.Schedules != null && _activityContent.Schedules.Any())
            {
                foreach (var typeSchedule in _activityContent.Schedules)
                {
                    // Returns on the first offending schedule, so later schedules are not checked
                    // or reported.
                    if (HasInfiniteLoop(typeSchedule.Value))
                    {
                        ErrorInDocument(typeSchedule);
                        ReachTheEnd(false);
                        return;
                    }
                }
            }
            ReachTheEnd(true);
        }

        private void ErrorInDocument(KeyValuePair<ScheduleFileTypes, Schedule> typeSchedule)
        {
            // Initialize schedules report the InitializeCheck step, and every other file type
            // reports CheckMaxCount.
            var step = typeSchedule.Key == ScheduleFileTypes.Initialize
                ? CheckScheduleFileActivityStep.InitializeCheck
                : CheckScheduleFileActivityStep.CheckMaxCount;

            // The same exit code is set whatever the file type of the offending schedule.
            _activityContent.LastExitCode = ExitCode.FailedInInitializeStep;
            // Pairs the step name with the error-number-prefixed message, and the identical text
            // is then logged at error level.
            _activityContent.StepAndGuiMessage =
                new Tuple<string, string>(Enum.GetName(typeof(CheckScheduleFileActivityStep), step), Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop));
            InvokeLoggableEvent(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Scheduler_Activity_CheckSchedulerFileActivity_InfiniteLoop), LoggableEventArgs.Levels.Error);
        }

        /// <summary>
        /// This is the single exit point: it raises Done with a SuccessPurpose on success and calls
        /// FinishAsUnsuccessful otherwise.
        /// </summary>
        private void ReachTheEnd(bool success)
        {
            if (success)
            {
                InvokeDone(new SuccessPurpose());
            }
            else
            {
                FinishAsUnsuccessful();
            }
        }

        private bool HasInfiniteLoop(Schedule schedule)
        {
            // Only BeginForItem entries are inspected, and a MaxCount of 0 counts as a loop
            // without a bound; for example, a loop with MaxCount 3 passes but MaxCount 0 fails.
            return schedule.ScheduleItems.Any(x => x is BeginForItem && (x as BeginForItem).MaxCount == 0);
        }
    }
}
