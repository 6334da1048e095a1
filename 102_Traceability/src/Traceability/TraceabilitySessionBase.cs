namespace Traceability
{
    using System;
    using CommLayer;
    using FeaturesHandler;
    using NetworkLayout;
    using Utility;

    /// <summary>
    /// One way of writing and reading a device's traceability log; the controller gets it from
    /// <see cref="SessionFactory"/> and listens to its two events.
    /// </summary>
    internal abstract class TraceabilitySessionBase
    {
        internal event EventHandler<TraceabilitySessionEventArgs> SessionStartedEvent;

        internal event EventHandler<TraceabilityEventArgs> LogReadEvent;

        internal abstract TraceabilityFormData FormData { get; }

        internal abstract void StartSession(
            ICommunicationManager commManager,
            NetworkNode node,
            TraceabilityProgrammerType programmerType,
            TraceabilityInterfaceType interfaceType,
            SimpleVersion programmerVersion,
            string orderString,
            bool verifySessionData);

        internal abstract void ReadTraceabilityLog(ICommunicationManager commManager, NetworkNode node);

        protected void RaiseSessionStarted(TraceabilitySessionMode sessionMode, bool success)
        {
            this.SessionStartedEvent?.Invoke(this, new TraceabilitySessionEventArgs(sessionMode, success));
        }

        protected void RaiseLogRead(TraceabilityEventArgs traceabilityEventArgs)
        {
            this.LogReadEvent?.Invoke(this, traceabilityEventArgs);
        }
    }
}
