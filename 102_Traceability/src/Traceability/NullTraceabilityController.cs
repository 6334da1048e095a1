/*
 * Meets the traceability controller contract without any device work. StartSession and
 * ReadTraceabilityLog raise their events synchronously before returning, so handlers attached
 * after the call miss the notification. The device and programmer type arguments are ignored.
 */
namespace Traceability
{
    using System;
    using CommLayer;
    using DeviceLayerInterface;
    using NetworkLayout;
    using Utility;

    public class NullTraceabilityController : ITraceabilityController
    {
        /// <inheritdoc/>
        public event EventHandler<TraceabilitySessionEventArgs> SessionStarted;

        /// <inheritdoc/>
        public event EventHandler<FeaturesHandler.TraceabilityEventArgs> LogRead;

        /// <inheritdoc/>
        public TraceabilityFormData TraceabilityData
        {
            get
            {
                // Each read builds a fresh default instance, so changes made to one returned
                // object are not seen by the next get.
                return new TraceabilityFormData();
            }
        }

        /// <inheritdoc/>
        public void StartSession(IDevice device, TraceabilityProgrammerType programmerType, bool verifySessionData)
        {
            // The mode depends on verifySessionData alone: false maps to Write, true to
            // VerifyAndWrite.
            this.OnSessionStarted(
                verifySessionData == false
                ? TraceabilitySessionMode.Write
                : TraceabilitySessionMode.VerifyAndWrite);
        }

        /// <inheritdoc/>
        public void ReadTraceabilityLog(IDevice device)
        {
            this.OnLogRead(new FeaturesHandler.TraceabilityEventArgs(true));
        }

        private void OnSessionStarted(TraceabilitySessionMode mode)
        {
            // With no subscribers there is nothing to notify, and returning here avoids invoking a
            // null delegate.
            if (SessionStarted == null)
            {
                return;
            }

            this.SessionStarted(this, new TraceabilitySessionEventArgs(mode, true));
        }

        private void OnLogRead(FeaturesHandler.TraceabilityEventArgs traceabilityEventArgs)
        {
            if (this.LogRead == null)
            {
                return;
            }

            this.LogRead(this, traceabilityEventArgs);
        }
    }
}
