namespace Traceability
{
    using System;
    using DeviceLayerInterface;

    /// <summary>
    /// Starts traceability sessions on a device and reads its traceability log; the outcome of
    /// each call is reported through the matching event.
    /// </summary>
    public interface ITraceabilityController
    {
        event EventHandler<TraceabilitySessionEventArgs> SessionStarted;

        event EventHandler<FeaturesHandler.TraceabilityEventArgs> LogRead;

        TraceabilityFormData TraceabilityData { get; }

        void StartSession(IDevice device, TraceabilityProgrammerType programmerType, bool verifySessionData);

        void ReadTraceabilityLog(IDevice device);
    }
}
