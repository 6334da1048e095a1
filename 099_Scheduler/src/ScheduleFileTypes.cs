namespace Scheduler
{
    /// <summary>
    /// The role of a schedule file in a workflow run.
    /// </summary>
    public enum ScheduleFileTypes
    {
        Initialize
    }
}
