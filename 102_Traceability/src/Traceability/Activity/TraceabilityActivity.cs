/*
 * Runs a traceability activity that opens a controller session and reports the outcome to the
 * activity framework. RunActivity builds a controller, subscribes to its session-started event and
 * then starts the session. The handler unsubscribes itself and then takes one of two paths. On
 * success it signals done with a success purpose. On failure it writes an exit code and a
 * step/message pair into the shared activity content and then finishes as unsuccessful.
 */
using ActivitiesInterface;
using System;

namespace Traceability.Activity
{
    public class TraceabilityActivity : ActivitiesInterface.Activity
    {
        private readonly ITraceabilityActivityContent _activityContent;
        private TraceabilityController _traceabilityController;

        public TraceabilityActivity(ITraceabilityActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => TraceabilityStrings.MessageTwo;

        /// <summary>
        /// Enum.GetName yields null if the configured value matches no defined step.
        /// </summary>
        protected override void ResetActivity() => _activityContent.SetCurrentStep(Enum.GetName(typeof(TraceabilityActivityStep), (TraceabilityActivityStep)ConfigValueLookup.lx(0)));

        /// <summary>
        /// Starts a write-only session on the storage's write device; the outcome arrives through
        /// SessionStarted.
        /// </summary>
        protected override void RunActivity()
        {
            // Each run replaces the field with a new controller, and the handler later reads it.
            _traceabilityController = new TraceabilityController(_activityContent.CommunicationManager);
            // The handler is subscribed before StartSession, so an outcome raised during that call
            // is not missed.
            _traceabilityController.SessionStarted += TraceabilityControllerSessionStarted;
            _traceabilityController.StartSession(_activityContent.WriteDevice, TraceabilityProgrammerType.Technologist, false);
        }

        private void TraceabilityControllerSessionStarted(object sender, TraceabilitySessionEventArgs args)
        {
            // Unsubscribing first means this subscription reacts to a single session outcome.
            _traceabilityController.SessionStarted -= TraceabilityControllerSessionStarted;

            if (args.Success)
            {
                InvokeDone(new SuccessPurpose());
            }
            else
            {
                LogdebugMessageAndUnsuccessful(
                    (TraceabilityActivityStep)ConfigValueLookup.lx(1),
                    (ExitCode)ConfigValueLookup.lx(14),
                    ConfigValueLookup.lx(15).ToString());
            }
        }

        private void LogdebugMessageAndUnsuccessful(TraceabilityActivityStep step, ActivitiesInterface.ExitCode code, string logMessage)
        {
            // The exit code and the step/message pair are stored before FinishAsUnsuccessful, so
            // anything reading the content on finish sees this run's failure.
            _activityContent.LastExitCode = code;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(TraceabilityActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }
    }
}
