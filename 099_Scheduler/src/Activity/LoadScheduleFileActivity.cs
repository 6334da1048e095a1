using System;
using System.Collections.Generic;
using ActivitiesInterface;
using FileHandler;


namespace Scheduler.Activity
{

    /// <summary>
    /// Loads the workflow's schedule file into the storage's schedules; a workflow without a
    /// schedule file gets an empty set.
    /// </summary>
    public class LoadScheduleFileActivity : ActivitiesInterface.Activity
    {
        private readonly ILoadScheduleFileActivityContent _activityContent;

        public LoadScheduleFileActivity(ILoadScheduleFileActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {

            _activityContent = activityContent;
        }


        public override string Name
        {
            get { return SchedulerResources.Scheduler_Activity_LoadScheduleFileActivity_Name; }
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.Start));
        }

        /// <summary>
        /// The file is loaded as the Initialize schedule; command names are kept as saved.
        /// </summary>
        protected override void RunActivity()
        {
            var schedules = new Dictionary<ScheduleFileTypes, Schedule>();

            try
            {
                if (!string.IsNullOrEmpty(_activityContent.SchedulerFileLocation))
                {
                    var fileHandler = new ScheduleFileHandler(new NonStaticFileAccessor());
                    schedules.Add(ScheduleFileTypes.Initialize, fileHandler.Load(_activityContent.SchedulerFileLocation, false, new Dictionary<int, string>()));
                }
            }
            catch (Exception e)
            {
                string message = Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Scheduler_Activity_LoadScheduleActivity_InvalidSchedulerFile);
                InvokeLoggableEvent(message + " " + e.Message, LoggableEventArgs.Levels.Error);
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.Stop), message);
                _activityContent.LastExitCode = ExitCode.VSERR_FILE_OPEN_ERROR;
                FinishAsUnsuccessful();
                return;
            }

            _activityContent.Schedules = schedules;
            InvokeDone(new SuccessPurpose());
        }
    }
}
