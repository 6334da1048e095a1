/*
 * Builds the read workflow for one device. After the system is prepared and a device is presented,
 * NFC communication is opened, the device is identified, its properties are fetched and the
 * features to read are determined. The AOC value and then the 1-10V minimum dim level are read
 * before communication is finalized. Apart from the preparation retry, the chain is linear, and
 * every failure jumps straight to the single Stop state, so later reads are skipped once any step
 * fails. The shared storage is reset before the states are built, so results from a previous read
 * do not carry over.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using System;
using System.Collections.Generic;
using WorkflowActivities.Generic;
using Utility;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.MultiOneExpress;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class ReadActionStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_READ = "WaitForDeviceToRead";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        protected const string DETERMINE_FEATURE_TO_READ = "DetermineFeaturesToRead";
        protected const string READ_AOC_VALUE = "ReadAocValue";
        protected const string READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT = "ReadMinDimLevel1To10V";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string STOP = "Stop";

        private static string READING_LIGHT_LEVEL_GUI => Strings.GUI_MESSAGE_READING_LIGHT_LEVEL;

        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var workflow = new StateMachine();

            // Clears read results before wiring: the step becomes the name of Step.None, i.e.
            // "None", with an empty GUI message, the AOC value goes to 0 and the light level to
            // null, so a second call starts from blank values.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), Step.None), string.Empty);
            workflowStorage.ReadAocValue = 0;
            workflowStorage.ReadLightLevel = null;

            // Only preparation receives the caller's waitForUserInput and can retry itself, while
            // every later activity is built with false.
            workflow.AddTransition(PREPARE_SYSTEM,
                new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_DEVICE_TO_READ,
                    OnFailure = STOP,
                    OnRetry = PREPARE_SYSTEM
                });

            // A cancel while waiting ends the read.
            workflow.AddTransition(WAIT_FOR_DEVICE_TO_READ,
                new Transition(new WaitForDeviceToReadActivity(workflowStorage, false))
                {
                    OnSuccess = INITIALIZE_COMMUNICATION,
                    OnCancel = STOP,
                    OnFailure = STOP
                });

            workflow.AddTransition(INITIALIZE_COMMUNICATION, 
                new Transition(new InitializeNfcCommunicationActivity(workflowStorage, false))
                {
                    OnSuccess = IDENTIFY_DEVICE,
                    OnFailure = STOP
                });

            // ignoreWarnings is used only here, passed with the MultiOneExpress profile to device
            // identification.
            workflow.AddTransition(IDENTIFY_DEVICE,
                new Transition(new IdentifyDeviceActivity(workflowStorage, false, ignoreWarnings, ApplicationProfile.MultiOneExpress))
                {
                    OnSuccess = GET_DEVICE_PROPERTIES,
                    OnFailure = STOP
                });

            workflow.AddTransition(GET_DEVICE_PROPERTIES,
                new Transition(new GetDevicePropertiesActivity(workflowStorage, false))
                {
                    OnSuccess = DETERMINE_FEATURE_TO_READ,
                    OnFailure = STOP
                });

            workflow.AddTransition(DETERMINE_FEATURE_TO_READ,
                new Transition(new DetermineFeaturesToReadActivity(workflowStorage, false))
                {
                    OnSuccess = READ_AOC_VALUE,
                    OnFailure = STOP
                });

            // The AOC read always comes before the 1-10V dim level read, and a failed AOC read
            // skips the dim level read too.
            workflow.AddTransition(READ_AOC_VALUE,
                new Transition(new ReadAocValueActivity(workflowStorage, false))
                {
                    OnSuccess = READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT,
                    OnFailure = STOP
                });

            workflow.AddTransition(READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT, 
                new Transition(new ReadMinDimLevel1To10VActivity(workflowStorage, false))
                {
                    OnSuccess = FINALIZE_COMMUNICATION,
                    OnFailure = STOP
                });

            // Finalization is reached only when both reads succeed, because earlier failures jump
            // to Stop without passing here. Either outcome of finalizing ends in Stop.
            workflow.AddTransition(FINALIZE_COMMUNICATION,
                new Transition(new BasicReadFinalizeNfcCommunicationActivity(workflowStorage, false))
                {
                    OnSuccess = STOP,
                    OnFailure = STOP
                });

            // Stop is the sole final and shutdown state, and every transition above leads to it on
            // failure.
            workflow.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, false)));

            workflow.StartActivityId = PREPARE_SYSTEM;
            workflow.FinalActivitiesIds = new List<string>() { STOP };
            workflow.ShutdownActivityId = STOP;

            return workflow;
        }

        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
        { }
    }
}
