namespace Scheduler
{
    using System;

    /// <summary>
    /// Event data for a change of a schedule's item list; the kind of change is fixed at
    /// construction.
    /// </summary>
    public class SchedulerChangedEventArgs : EventArgs
    {
        public SchedulerChangedEventArgs(ChangeAction schedulerChangeType)
        {
            SchedulerChangeType = schedulerChangeType;
        }

        public ChangeAction SchedulerChangeType { get; }

        public enum ChangeAction
        {
            Added,
            Removed,
            Lowered,
            Raised
        }
    }
}
