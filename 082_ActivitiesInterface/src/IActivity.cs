using System;

namespace ActivitiesInterface
{
    /// <summary>
    /// One step of a state machine: the executor runs it and waits for its outcome through Done.
    /// </summary>
    public interface IActivity
    {
        event EventHandler<StateEventArgs> Done;

        event EventHandler<LoggableEventArgs> LoggableEvent;

        string Name { get; }

        void Run();

        void Terminate();
    }
}
