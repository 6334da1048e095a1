/*
 * Builds a looping production workflow for a series of devices. After one system preparation it
 * waits for a device, opens NFC communication, identifies the device and prepares the AOC and
 * minimum dim level features. It then runs the HandleWelvilor step, sets the access level, records
 * traceability, sets write flags, writes and verifies the feature data, resets the access level
 * and finalizes communication. Next it generates a label image, selects and validates a printer
 * and prints. The last step's success leads back to waiting for the next device, so the cycle
 * repeats until a failure or cancel sends control to Stop. Every activity shares workflowStorage
 * and receives the caller's waitForUserInput unchanged.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.MultiOneExpress;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class StartActionStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        #region State Machine States
        /// <summary>
        /// PrepareSystem runs only at the start of the machine; the device loop returns to
        /// WaitForDeviceToStart, not to this state.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";

        protected const string WAIT_FOR_DEVICE_TO_START = "WaitForDeviceToStart";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string INITIALIZE_FEATURES_TO_WRITE = "InitializeFeaturesToWrite";
        
        protected const string CREATE_AOC_FEATURE = "CreateAocFeature";
        protected const string CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE = "CreateMinDimLevel1ToTenVFeature";

        /// <summary>
        /// The constant's name and its string value differ. Every transition in this method refers
        /// to this state through the constant, never through the string.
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
        /// These printing states are declared after STOP, but in the flow they run between
        /// FinalizeCommunication and DoneAndWaitForDeviceToStart.
        /// </summary>
        protected const string GENERATE_LABEL_IMAGE = "GenerateLabelImage";
        protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
        protected const string PRINTING = "Printing";
        protected const string SELECT_DEFAULT_PRINTER = "SelectDefaultPrinter";

        /// <summary>
        /// This static field starts as STOP, and every OnCancel in this machine points to it. A
        /// cancel therefore ends at the same state as a failure.
        /// </summary>
        private static string stopActivityId = STOP;

        /// <summary>
        /// This constant is fixed to Basic and is passed only to IdentifyDeviceActivity as
        /// applicationType. Unlike the read workflow, the activities here get the caller's
        /// waitForUserInput, not a value derived from this profile.
        /// </summary>
        private const Utility.ApplicationProfile ApplicationProfile = Utility.ApplicationProfile.Basic;
        #endregion

        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();

            #region AddTransition
            // This is the one state without an OnCancel mapping. Retry reruns the preparation
            // itself, and failure goes to Stop.
            stateMachine.AddTransition(
                activityId: PREPARE_SYSTEM,
                transition: new Transition(
                    activity: new WorkflowActivities.MultiOneBasic.PrepareBasicSystemActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_DEVICE_TO_START,
                    OnFailure = STOP,
                    OnRetry = PREPARE_SYSTEM,
                });

            // This state opens each device cycle. It is entered first after PrepareSystem succeeds
            // and again each time DoneAndWaitForDeviceToStart succeeds.
            stateMachine.AddTransition(
                activityId: WAIT_FOR_DEVICE_TO_START,
                transition: new Transition(
                    activity: new DevLayer.Activity.WaitForDeviceToStartActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = INITIALIZE_COMMUNICATION,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: INITIALIZE_COMMUNICATION,
                transition: new Transition(
                    activity: new DevLayer.Activity.InitializeNfcCommunicationActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = IDENTIFY_DEVICE,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // IdentifyDevice is the only use of ignoreWarnings in this method, and it also
            // receives the fixed Basic profile.
            stateMachine.AddTransition(
                activityId: IDENTIFY_DEVICE,
                transition: new Transition(
                    activity: new DevLayer.Activity.IdentifyDeviceActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput, ignoreWarnings: ignoreWarnings, applicationType: ApplicationProfile))
                {
                    OnSuccess = INITIALIZE_FEATURES_TO_WRITE,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // Feature preparation runs in a fixed chain: initialize the features to write, then
            // create the AOC feature, then create the minimum dim level feature. Only after that
            // does the HandleWelvilor step run.
            stateMachine.AddTransition(
                activityId: INITIALIZE_FEATURES_TO_WRITE,
                transition: new Transition(
                    activity: new FeaturesHandler.Activity.InitializeFeaturesToWriteActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = CREATE_AOC_FEATURE,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: CREATE_AOC_FEATURE,
                transition: new Transition(
                    activity: new FeaturesHandler.Activity.CreateAocFeatureActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE,
                transition: new Transition(
                    activity: new FeaturesHandler.Activity.CreateMinDimLevel1To10VFeatureActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = HANDLE_WELVILOR,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // This message is set once while the machine is built, before any step runs, not each
            // time the handle-WELVILOR state is entered.
            workflowStorage.StepAndGuiMessage = new System.Tuple<string, string>(System.Enum.GetName(typeof(WorkflowDataHandler.Step), WorkflowDataHandler.Step.ScanStart), string.Empty);
            stateMachine.AddTransition( 
                activityId: HANDLE_WELVILOR,
                transition: new Transition(
                    activity: new Security.Activity.HandleWelvilorSimplifiedWorkflowActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = SET_ACCESS_LEVEL,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // SetAccessLevel and ResetAccessLevel bracket traceability, flag setting, writing and
            // verification. A failure or cancel in any of those steps goes to Stop without passing
            // through ResetAccessLevel.
            stateMachine.AddTransition(
                activityId: SET_ACCESS_LEVEL,
                transition: new Transition(
                    activity: new DevLayer.Activity.SetAccessLevelActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = TRACEABILITY,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: TRACEABILITY,
                transition: new Transition(
                    activity: new Traceability.Activity.TraceabilityActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = SET_FEATURE_WRITE_FLAGS,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // Initializer order does not matter here, because OnFailure and OnCancel are separate
            // properties; this transition maps the same targets as its neighbours.
            stateMachine.AddTransition(
                activityId: SET_FEATURE_WRITE_FLAGS,
                transition: new Transition(
                    activity: new FeaturesHandler.Activity.SetFeatureWriteFlagsActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = WRITE_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = stopActivityId
                });

            // Writing runs only after SetFeatureWriteFlags succeeds, and verification runs only
            // after writing succeeds. Both steps work on the same storage that the create steps
            // filled.
            stateMachine.AddTransition(
                activityId: WRITE_FEATURE_DATA,
                transition: new Transition(
                    activity: new FeaturesHandler.Activity.WriteFeatureDataActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = VERIFY_FEATURE_DATA,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });
            stateMachine.AddTransition(
                activityId: VERIFY_FEATURE_DATA,
                transition: new Transition(
                    activity: new FeaturesHandler.Activity.VerifyFeatureDataActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = RESET_ACCESS_LEVEL,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });
            stateMachine.AddTransition(
                activityId: RESET_ACCESS_LEVEL,
                transition: new Transition(
                    activity: new DevLayer.Activity.ResetAccessLevelActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = FINALIZE_COMMUNICATION,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // Communication is finalized before any label or printing step. A later failure in the
            // label or printing steps still goes to Stop, but only after finalization has already
            // run.
            stateMachine.AddTransition(
                activityId: FINALIZE_COMMUNICATION,
                transition: new Transition(
                    activity: new DevLayer.Activity.FinalizeNfcCommunicationActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = GENERATE_LABEL_IMAGE,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                }
                );

            // The label image is produced after the device session ends, so it is built from what
            // the earlier steps left in workflowStorage.
            stateMachine.AddTransition(
                activityId: GENERATE_LABEL_IMAGE,
                transition: new Transition(
                    activity: new ExpressGenerateLabelImageActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = SELECT_DEFAULT_PRINTER,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: SELECT_DEFAULT_PRINTER,
                transition: new Transition(
                    activity: new WorkflowActivities.SelectDefaultPrinterActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // Retry goes back to SelectDefaultPrinter instead of rerunning validation. For
            // example, a retry outcome here leads to SelectDefaultPrinter, then back to this
            // state, and only a success leads on to Printing.
            stateMachine.AddTransition(
                activityId: VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                transition: new Transition(
                    activity: new WorkflowActivities.ValidateDirectPrinterActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = PRINTING,
                    OnCancel = stopActivityId,
                    OnRetry = SELECT_DEFAULT_PRINTER,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: PRINTING,
                transition: new Transition(
                    activity: new WorkflowActivities.PrintingActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = DONE_AND_WAIT_FOR_DEVICE_TO_START,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // Success closes the loop by returning to WaitForDeviceToStart. For example, device
            // one runs from WaitForDeviceToStart through Printing to here, then device two starts
            // again at WaitForDeviceToStart without rerunning PrepareSystem.
            stateMachine.AddTransition(
                activityId: DONE_AND_WAIT_FOR_DEVICE_TO_START,
                transition: new Transition(
                    activity: new DevLayer.Activity.DoneAndWaitForDeviceToStartActivity(activityContent: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_DEVICE_TO_START,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            // Stop runs the MultiOneBasic stop activity and has no outgoing transitions. Every
            // failure and cancel in this machine routes here.
            stateMachine.AddTransition(
                activityId: STOP,
                transition: new Transition(
                    activity: new WorkflowActivities.MultiOneBasic.MultiOneBasicStopActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput)));


            // Stop is the only final state and the shutdown state. No OnSuccess in this machine
            // targets Stop, so it is reached only through failure or cancel.
            stateMachine.FinalActivitiesIds = new System.Collections.Generic.List<string> { STOP };
            stateMachine.ShutdownActivityId = STOP;
            stateMachine.StartActivityId = PREPARE_SYSTEM;

            #endregion

            return stateMachine;
        }

        /// <summary>
        /// The body is empty, so a call leaves the given machine and storage exactly as they were.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
        {

        }
    }
}
