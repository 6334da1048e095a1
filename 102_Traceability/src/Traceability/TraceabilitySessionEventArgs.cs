/*
 * Carries the outcome of a session start, meaning its mode and whether it succeeded. Both values
 * are set only by the constructor.
 */
namespace Traceability
{
    using System;

    public class TraceabilitySessionEventArgs : EventArgs
    {
        public TraceabilitySessionEventArgs(TraceabilitySessionMode sessionMode, bool success)
        {
            this.SessionMode = sessionMode;
            this.Success = success;
        }

        public TraceabilitySessionMode SessionMode { get; private set; }
        public bool Success { get; private set; }
    }
}
