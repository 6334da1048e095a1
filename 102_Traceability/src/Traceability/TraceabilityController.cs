/*
 * Runs the two traceability operations against a device: starting a session and reading the log.
 * Each operation first checks device support. It then resolves the target node, creates a fresh
 * session through SessionFactory and subscribes to that session's completion event. Completions
 * come back through private handlers, which unsubscribe themselves and then raise this class's
 * public event, so each subscription fires at most once. TraceabilityData reads the most recently
 * created session, so it needs one of the two operations to have run first; otherwise the session
 * field is null.
 */
namespace Traceability
{
    using System;
    using DeviceLayerInterface;
    using CommLayer;
    using FeaturesHandler;
    using Utility;
    using NetworkLayout;
    using CommLayerInterface;

    public class TraceabilityController : ITraceabilityController
    {
        private readonly ICommunicationManager _commManager;

        private readonly IPrivilegesAdapter _privilegesAdapter;

        private TraceabilitySessionBase _traceabilityStrategy;

        public TraceabilityController(ICommunicationManager commManager)
        {
            this._commManager = commManager;
            this._privilegesAdapter = new PrivilegesLicense();
        }

        public event EventHandler<TraceabilitySessionEventArgs> SessionStarted;

        public event EventHandler<TraceabilityEventArgs> LogRead;

        public TraceabilityFormData TraceabilityData
        {
            get { return this._traceabilityStrategy.FormData; }
        }

        public void StartSession(IDevice device, TraceabilityProgrammerType programmerType, bool verifySessionData)
        {
            // An unsupported device skips the session entirely and raises SessionStarted at once
            // with success set to true, in the mode that matches verifySessionData.
            if (!ValidateDeviceTraceabilitySupport(device))
            {
                this.OnSessionStarted(
                    verifySessionData ? TraceabilitySessionMode.VerifySessionDataMode : TraceabilitySessionMode.SessionMode,
                    true);
                return;
            }

            NetworkNode node = this.GetSelectedNode(device);

            SimpleVersion version = AssemblyInfo.GetApplicationVersionSimple();

            // This throws ArgumentException for comm types with no mapping, before any session is
            // created or subscribed.
            TraceabilityInterfaceType interfaceType = this.MapInterfaceType(this._commManager.CurrentCommType);

            string fcid = string.Empty;

            // Each call replaces the previous session object, so TraceabilityData afterwards
            // reflects this new session.
            this._traceabilityStrategy = SessionFactory.CreateSession(this._commManager);
            this._traceabilityStrategy.SessionStartedEvent += this.OnSessionStarted;

            this._traceabilityStrategy.StartSession(this._commManager, node, programmerType, interfaceType, version, fcid, verifySessionData);
        }

        public void ReadTraceabilityLog(IDevice device)
        {
            if (!ValidateDeviceTraceabilitySupport(device))
            {
                // Here an unsupported device is reported as a failed log read.
                this.OnLogRead(new TraceabilityEventArgs(false));
                return;
            }

            NetworkNode node = this.GetSelectedNode(device);

            this._traceabilityStrategy = SessionFactory.CreateSession(this._commManager);

            this._traceabilityStrategy.LogReadEvent += this.OnLogRead;
            this._traceabilityStrategy.ReadTraceabilityLog(this._commManager, node);
        }

        private static bool ValidateDeviceTraceabilitySupport(IDevice device)
        {
            // A null device counts as supported, so menu-triggered calls go through; an unset
            // support flag is treated as false.
            return device == null || device.DeviceProperties.SupportsZentevikTraceability.GetValueOrDefault();
        }

        private NetworkNode GetSelectedNode(IDevice device)
        {
            // Device not required (only the target node), used when triggered by the system menu.
            return device == null
                ? this._commManager.GetNetworkLayout(this._commManager.CurrentCommType).SelectedNode
                : device.Node;
        }

        private void OnSessionStarted(object sender, TraceabilitySessionEventArgs eventArgs)
        {
            // Detaching before forwarding keeps this handler from firing again if the same session
            // raises the event a second time.
            this._traceabilityStrategy.SessionStartedEvent -= this.OnSessionStarted;
            this.OnSessionStarted(eventArgs.SessionMode, eventArgs.Success);
        }

        private void OnLogRead(object sender, TraceabilityEventArgs traceabilityEventArgs)
        {
            this._traceabilityStrategy.LogReadEvent -= this.OnLogRead;
            this.OnLogRead(traceabilityEventArgs);
        }

        private void OnSessionStarted(TraceabilitySessionMode sessionMode, bool success)
        {
            // With no subscribers the notification is dropped rather than invoked on a null
            // delegate.
            if (this.SessionStarted == null)
            {
                return;
            }

            this.SessionStarted(this, new TraceabilitySessionEventArgs(sessionMode, success));
        }

        private void OnLogRead(TraceabilityEventArgs traceabilityEventArgs)
        {
            if (this.LogRead == null)
            {
                return;
            }

            this.LogRead(this, traceabilityEventArgs);
        }

        private TraceabilityInterfaceType MapInterfaceType(CommType commType)
        {
            switch (commType)
            {
                case CommType.Certus: return TraceabilityInterfaceType.Certus;
                case CommType.Export: return TraceabilityInterfaceType.Export;
                case CommType.HDLink: return TraceabilityInterfaceType.HDLink;
                case CommType.P2LAN1: return TraceabilityInterfaceType.LAN;
                case CommType.SS1U: return TraceabilityInterfaceType.Service;
                case CommType.SP1D: return TraceabilityInterfaceType.SP1D;
                // The simulator reports the same interface type as a real SP1D connection.
                case CommType.Simulator: return TraceabilityInterfaceType.SP1D;
                case CommType.P1D: return TraceabilityInterfaceType.USB;
                // Any other comm type is rejected, which aborts StartSession.
                default: throw new ArgumentException();
            }
        }
    }
}
