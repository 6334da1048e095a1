namespace Scheduler
{
    /// <summary>
    /// What a <see cref="ScheduleExecutor"/> is doing.
    /// </summary>
    public enum ScheduleExecutorState
    {
        Stop,
        Run,
        Paused
    }
}
