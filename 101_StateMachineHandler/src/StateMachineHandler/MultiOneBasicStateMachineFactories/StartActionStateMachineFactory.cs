/*
 * Builds the workflow that runs a start action on one device after another, as a chain of
 * activities that all share the same storage object and the same waitForUserInput flag. Control
 * moves from system preparation through device wait, NFC communication setup, identification,
 * feature setup, access level, traceability, writing and verification, access reset and
 * communication shutdown. The done state then loops back to waiting for the next device. Every
 * state except Stop sends failure to Stop, and every state except PrepareSystem and Stop sends
 * cancel to the cancel target, which is also Stop. Building the machine also sets the storage's
 * step marker.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Security.Activity;
using System;
using System.Collections.Generic;
using Traceability.Activity;
using Utility;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    /// <summary>
    /// A new StateMachine is built on each call, so no state is shared between callers except the
    /// storage object they pass in.
    /// </summary>
    public class StartActionStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        /// <summary>
        /// These strings are the state ids, used both as AddTransition keys and as OnSuccess,
        /// OnFailure, OnCancel and OnRetry targets, so a key and its targets must use the same
        /// value. They are protected so derived factories can reuse them.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_START = "WaitForDeviceToStart";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string INITIALIZE_FEATURES_TO_WRITE = "InitializeFeaturesToWrite";
        protected const string CREATE_AOC_FEATURE = "CreateAocFeature";
        /// <summary>
        /// The id used at run time is the string value here, not the constant's name.
        /// </summary>
        protected const string HANDLE_WELVILOR = "HandleOemWriteProtection";
        protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
        protected const string TRACEABILITY = "Traceability";
        protected const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
        protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
        protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
        protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string DONE_AND_WAIT_FOR_DEVICE_TO_START = "DoneAndWaitForDeviceToStart";
        protected const string STOP = "Stop";

        /// <summary>
        /// Every OnCancel goes through this property, so changing what it returns redirects the
        /// cancel route of all states except PrepareSystem. As written, cancel and failure both end
        /// in Stop.
        /// </summary>
        private static string handleRecoverableStopActivityId
        {
            get { return STOP; }
        }

        /// <summary>
        /// ignoreWarnings reaches only IdentifyDeviceActivity. The other two inputs are passed to
        /// every activity.
        /// </summary>
        public StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var workflow = new StateMachine();

            // This is the only state with OnRetry, and its target is itself, so a retry runs the
            // preparation again. It sets no OnCancel.
            workflow.AddTransition(PREPARE_SYSTEM, new Transition(
                new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnFailure = STOP,
                OnRetry = PREPARE_SYSTEM,
            });

            // This state is entered both from preparation and from the done state at the end of
            // each cycle.
            workflow.AddTransition(WAIT_FOR_DEVICE_TO_START, new Transition(
                new WaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(INITIALIZE_COMMUNICATION, new Transition(
                new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY_DEVICE,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            // This step alone also gets ignoreWarnings and the Manufacturing profile.
            workflow.AddTransition(IDENTIFY_DEVICE, new Transition(
                new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.Manufacturing))
            {
                OnSuccess = INITIALIZE_FEATURES_TO_WRITE,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(INITIALIZE_FEATURES_TO_WRITE, new Transition(
                new InitializeFeaturesToWriteActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CREATE_AOC_FEATURE,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(CREATE_AOC_FEATURE, new Transition(
                new CreateAocFeatureActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = HANDLE_WELVILOR,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(HANDLE_WELVILOR, new Transition(
                new HandleWelvilorSimplifiedWorkflowActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_ACCESS_LEVEL,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            // The access level set here is reset only at ResetAccessLevel. A failure or cancel in
            // any step in between goes straight to Stop, and the reset step does not run on that
            // path.
            workflow.AddTransition(SET_ACCESS_LEVEL, new Transition(
                new SetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = TRACEABILITY,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(TRACEABILITY, new Transition(
                new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_FEATURE_WRITE_FLAGS,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            // The properties are listed in a different order, but the routing is the same as in
            // the neighbouring states.
            workflow.AddTransition(SET_FEATURE_WRITE_FLAGS, new Transition(
                new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WRITE_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = handleRecoverableStopActivityId,
            });

            // Verification follows writing directly, so VerifyFeatureData always runs after a
            // successful write.
            workflow.AddTransition(WRITE_FEATURE_DATA, new Transition(
                new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VERIFY_FEATURE_DATA,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(VERIFY_FEATURE_DATA, new Transition(
                new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_ACCESS_LEVEL,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(RESET_ACCESS_LEVEL, new Transition(
                new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            workflow.AddTransition(FINALIZE_COMMUNICATION, new Transition(
                new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_WAIT_FOR_DEVICE_TO_START,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            // Success returns to WAIT_FOR_DEVICE_TO_START, not PREPARE_SYSTEM, so preparation runs
            // once per machine. Only failure or cancel leave the device cycle.
            workflow.AddTransition(DONE_AND_WAIT_FOR_DEVICE_TO_START, new Transition(
                new DoneAndWaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnCancel = handleRecoverableStopActivityId,
                OnFailure = STOP,
            });

            // Stop sets no outcomes. It is both the only final state and the shutdown state below.
            workflow.AddTransition(STOP, new Transition(
                new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));

            workflow.StartActivityId = PREPARE_SYSTEM;

            workflow.FinalActivitiesIds = new List<string>()
            {
                STOP
            };

            workflow.ShutdownActivityId = STOP;

            // Enum.GetName gives the member name, "StartAction", which is paired with an empty
            // message. It is written while the machine is built, before any activity runs.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), Step.StartAction), string.Empty);

            return workflow;
        }

        /// <summary>
        /// The interface requires this member. This factory applies no changes to an existing
        /// machine.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput)
        {
            // nothing to modify
        }
    }
}
