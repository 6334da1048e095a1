using Scheduler;

namespace Scheduler.Activity
{
    public enum SchedulerActivityStep
    {
        /// <summary>
        /// First member, so default(SchedulerActivityStep) is RunSchedule.
        /// </summary>
        RunSchedule,
        ErrorWhileExecutingSchedule,
    }
}
