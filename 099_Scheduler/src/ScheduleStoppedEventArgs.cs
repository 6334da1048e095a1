/*
 * Event data holding one message, fixed at construction, for a stopped schedule.
 */
namespace Scheduler
{
    using System;

    public class ScheduleStoppedEventArgs : EventArgs
    {
        public ScheduleStoppedEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
