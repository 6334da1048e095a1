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
        // The activities name the same steps Start and Stop.
        Start = RunSchedule,
        Stop = ErrorWhileExecutingSchedule,
        End,
    }
}
