/*
 * Builds a one-pass read workflow. After system preparation it waits for a device, opens NFC
 * communication, identifies the device, gets its properties, reads its AOC value, finalizes
 * communication and stops. A failure in any step goes straight to Stop, and so does a cancel while
 * waiting for the device. No state leads back to the wait step, so one built machine handles a
 * single device. All steps share the workflowStorage instance, and the method also writes two
 * values into that storage while it builds the machine.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    public class ReadActionStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        #region State Machine States
        protected const string PREPARE_SYSTEM = "PrepareSystem";

        protected const string WAIT_FOR_DEVICE_TO_READ = "WaitForDeviceToRead";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        protected const string READ_AOC_VALUE = "ReadAocValue";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";

        protected const string STOP = "Stop";

        /// <summary>
        /// This static field starts as STOP, so the cancel outcome of the wait step routes to the
        /// Stop state.
        /// </summary>
        private static string stopActivityId = STOP;

        /// <summary>
        /// This constant is fixed to Basic, so every "ApplicationProfile == Basic" below evaluates
        /// to true. Each activity after PrepareSystem therefore receives waitForUserInput = true
        /// whatever the caller passed; only PrepareSystem gets the parameter itself. IdentifyDevice
        /// also receives this profile as its applicationType.
        /// </summary>
        private const Utility.ApplicationProfile ApplicationProfile = Utility.ApplicationProfile.Basic;
        #endregion

        public StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();

            #region AddTransition
            // Seeds the storage message before any step runs. The first item is the enum member
            // name returned by Enum.GetName, "ScanStart", and the second item is an empty string.
            workflowStorage.StepAndGuiMessage = new System.Tuple<string, string>(System.Enum.GetName(typeof(WorkflowDataHandler.Step), WorkflowDataHandler.Step.ScanStart), string.Empty);

            stateMachine.AddTransition(
                activityId: PREPARE_SYSTEM,
                transition: new Transition(
                    activity: new WorkflowActivities.MultiOneBasic.PrepareBasicSystemActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_DEVICE_TO_READ,
                    OnFailure = STOP,
                    OnRetry = PREPARE_SYSTEM,
                });

            // This is the only step in this machine that maps OnCancel. Cancel and failure both
            // end at Stop.
            stateMachine.AddTransition(
                activityId: WAIT_FOR_DEVICE_TO_READ,
                transition: new Transition(
                    activity: new DevLayer.Activity.WaitForDeviceToReadActivity(activityContent: workflowStorage, waitForUserInput: ApplicationProfile == Utility.ApplicationProfile.Basic))
                {
                    OnSuccess = INITIALIZE_COMMUNICATION,
                    OnCancel = stopActivityId,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: INITIALIZE_COMMUNICATION,
                transition: new Transition(
                    activity: new DevLayer.Activity.InitializeNfcCommunicationActivity(activityContent: workflowStorage, waitForUserInput: ApplicationProfile == Utility.ApplicationProfile.Basic))
                {
                    OnSuccess = IDENTIFY_DEVICE,
                    OnFailure = STOP
                });

            // IdentifyDevice is the only step that receives ignoreWarnings, and it also gets the
            // fixed Basic profile as applicationType.
            stateMachine.AddTransition(
                activityId: IDENTIFY_DEVICE,
                transition: new Transition(
                    activity: new DevLayer.Activity.IdentifyDeviceActivity(activityContent: workflowStorage, waitForUserInput: ApplicationProfile == Utility.ApplicationProfile.Basic, ignoreWarnings: ignoreWarnings, applicationType: ApplicationProfile))
                {
                    OnSuccess = GET_DEVICE_PROPERTIES,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: GET_DEVICE_PROPERTIES,
                transition: new Transition(
                    activity: new WorkflowActivities.Generic.GetDevicePropertiesActivity(workflowStorage: workflowStorage, waitForUserInput: ApplicationProfile == Utility.ApplicationProfile.Basic))
                {
                    OnSuccess = READ_AOC_VALUE,
                    OnFailure = STOP
                });

            stateMachine.AddTransition(
                activityId: READ_AOC_VALUE,
                transition: new Transition(
                    activity: new FeaturesHandler.Activity.ReadAocValueActivity(activityContent: workflowStorage, waitForUserInput: ApplicationProfile == Utility.ApplicationProfile.Basic))
                {
                    OnSuccess = FINALIZE_COMMUNICATION,
                    OnFailure = STOP
                });

            // Both outcomes lead to Stop. A failure in any earlier step skips this state and goes
            // to Stop directly.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION,
                transition: new Transition(
                    activity: new DevLayer.Activity.BasicReadFinalizeNfcCommunicationActivity(activityContent: workflowStorage, waitForUserInput: ApplicationProfile == Utility.ApplicationProfile.Basic))
                {
                    OnSuccess = STOP,
                    OnFailure = STOP
                });

            // Stop runs the MultiOneBasic stop activity and has no outgoing transitions. It is set
            // below as the only final state and as the shutdown state.
            stateMachine.AddTransition(
                activityId: STOP,
                transition: new Transition(
                    activity: new WorkflowActivities.MultiOneBasic.MultiOneBasicStopActivity(workflowStorage: workflowStorage, waitForUserInput: ApplicationProfile == Utility.ApplicationProfile.Basic)));


            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new System.Collections.Generic.List<string> { STOP };
            stateMachine.ShutdownActivityId = STOP;

            // With the profile fixed to Basic, this comparison is false, so the ReadAocValue flag
            // in storage is false when the machine is returned. The flag is written after the
            // transitions but before the method returns, so it is already set when any step can
            // run.
            workflowStorage.ReadAocValue = ApplicationProfile != Utility.ApplicationProfile.Basic;

            #endregion

            return stateMachine;
        }        

        /// <summary>
        /// The body is empty, so a call leaves the given machine and storage exactly as they were.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput)
        {

        }

    }
}
