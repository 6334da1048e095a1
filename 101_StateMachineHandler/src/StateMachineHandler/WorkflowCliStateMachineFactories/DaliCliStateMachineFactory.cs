/*
 * Builds the DALI command-line workflow as a state machine using string state ids, each registered
 * with one activity and the ids to follow on success or failure, and all activities share one
 * WorkflowStorage. The transitions are added out of run order. The actual path is: PrepareSystem,
 * open file, communication setup, identification, property read and log, identical-device
 * comparison, file checks and conversion, write protection and access level, traceability, write,
 * verify, read back, short-address reset, DaliFactoryNew, access reset, finalize, label export,
 * result assignment, logging, view-model serialization, then Stop. Failures before Traceability
 * stop directly, and later failures pass through DataLoggingFail.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

namespace StateMachineHandler.WorkflowCliStateMachineFactories
{
    /// <summary>
    /// ModifyStateMachine does nothing, so the machine from GetStateMachine is used exactly as
    /// built.
    /// </summary>
    public class DaliCliStateMachineFactory : StateMachineHandler.IAbstractStateMachineFactory
    {
        private const string PREPARE_SYSTEM = "PrepareSystem";
        private const string OPEN_FILE = "OpenFile";
        private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        private const string IDENTIFY_DEVICE = "IdentifyDevice";
        private const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
        /// <summary>
        /// As with every constant here, the value is the state id: "CheckIfFeaturesMatchFile" for
        /// this one and "HandleOemWriteProtection" for the next. Any link to these states must use
        /// those strings.
        /// </summary>
        private const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
        private const string HANDLE_WELVILOR = "HandleOemWriteProtection";
        private const string SET_ACCESS_LEVEL = "SetAccessLevel";
        private const string TRACEABILITY = "Traceability";
        private const string WRITE_FEATURE_DATA = "WriteFeatureData";
        private const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
        private const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
        private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        private const string STOP = "Stop";
        private const string RESET_SHORTADDRESS = "ResetShortAddress";
        private const string DALI_FACTORY_NEW = "DaliFactoryNew";
        private const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
        private const string READ_FEATURE_DATA = "ReadFeatureData";
        /// <summary>
        /// This state is reached only as DataLogging's success target. It therefore runs after a
        /// successful log and never on the DataLoggingFail path.
        /// </summary>
        private const string CTC_SERIALIZE_VIEWMODELS_ACTIVITY = "CityTouchClientSerializeViewModelData";
        private const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";
        private const string DATA_LOGGING = "DataLogging";
        private const string DATA_LOGGING_FAIL = "DataLoggingFail";
        private const string IDENTICAL_DEVICE_COMPARISON = "IdenticalDeviceComparison";
        private const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";
        private const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";

        /// <summary>
        /// Creates a new machine on each call. The ignoreWarnings flag goes only to IdentifyDevice,
        /// and GetDeviceProperties and LogDeviceProperties get a fixed true instead of
        /// waitForUserInput.
        /// </summary>
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput,
            bool ignoreWarnings)
        {
            var stateMachine = new StateMachine();

            // Activities from namespaces that this file does not import are written with their
            // full namespace. The unqualified ones resolve through the using directives above.
            stateMachine.AddTransition(PREPARE_SYSTEM,
                new Transition(new WorkflowActivities.PrepareSystemActivity(workflowStorage, waitForUserInput))
                {OnSuccess = OPEN_FILE, OnFailure = STOP});


            stateMachine.AddTransition(OPEN_FILE, new Transition(
                new FeaturesHandler.Activity.OpenFileActivity(workflowStorage, waitForUserInput))
            {OnSuccess = INITIALIZE_COMMUNICATION, OnFailure = STOP });


            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(
                new DevLayer.Activity.InitializeCommunicationActivity(workflowStorage, waitForUserInput))
            { OnSuccess = IDENTIFY_DEVICE, OnFailure = STOP });

            // The success target GetDeviceProperties is registered further down. Ids are plain
            // strings, so a target may be added before or after the state that names it.
            stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(
                new DevLayer.Activity.IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, workflowStorage.ApplicationProfile))
            { OnSuccess = GET_DEVICE_PROPERTIES, OnFailure = STOP });

            // ResetShortAddress and then DaliFactoryNew run after the feature data is read back
            // and before ResetAccessLevel. They are entered from READ_FEATURE_DATA, which is
            // registered below, and both fail to DataLoggingFail.
            stateMachine.AddTransition(RESET_SHORTADDRESS, new Transition(
                new DevLayer.Activity.ResetShortAddressActivity(workflowStorage, waitForUserInput))
            { OnSuccess = DALI_FACTORY_NEW, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(DALI_FACTORY_NEW, new Transition(
                new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
            { OnSuccess = RESET_ACCESS_LEVEL, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(
                new DevLayer.Activity.ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            { OnSuccess = FINALIZE_COMMUNICATION, OnFailure = DATA_LOGGING_FAIL });

            // After communication is finalized the run goes to label export, which is registered
            // at the end, then to AssignConfigResult and DataLogging.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(
                new DevLayer.Activity.FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
            { OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA, OnFailure = DATA_LOGGING_FAIL });

            // A successful log moves on to serialization, while a failed log goes straight to Stop
            // and skips serialization.
            stateMachine.AddTransition(DATA_LOGGING, new Transition(
                new DataLoggingActivity(workflowStorage, waitForUserInput))
            { OnSuccess = CTC_SERIALIZE_VIEWMODELS_ACTIVITY, OnFailure = STOP });

            // Only a success target is assigned for this state.
            stateMachine.AddTransition(ASSIGN_CONFIG_RESULT, new Transition(
                new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
            { OnSuccess = DATA_LOGGING });

            stateMachine.AddTransition(CTC_SERIALIZE_VIEWMODELS_ACTIVITY, new Transition(
                new CityTouchClientSerializeViewmodelsActivity(workflowStorage, waitForUserInput))
            { OnSuccess = STOP, OnFailure = STOP });

            stateMachine.AddTransition(STOP, new Transition(
                new StopActivity(workflowStorage, waitForUserInput)));

            // This state ends at Stop directly, so failed runs do not reach the serialization
            // step.
            stateMachine.AddTransition(DATA_LOGGING_FAIL, new Transition(
                new DataLoggingActivity(workflowStorage, waitForUserInput))
            { OnSuccess = STOP, OnFailure = STOP });

            // Entered from VALIDATE_FEATURE_COMPLETENESS, whose transition is registered below.
            stateMachine.AddTransition(HANDLE_WELVILOR, new Transition(
                new Security.Activity.HandleWelvilorActivity(workflowStorage, waitForUserInput))
            { OnSuccess = SET_ACCESS_LEVEL, OnFailure = STOP });

            // SetAccessLevel fails straight to Stop, like the states before it.
            stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(
                new DevLayer.Activity.SetAccessLevelActivity(workflowStorage, waitForUserInput))
            { OnSuccess = TRACEABILITY, OnFailure = STOP });

            // The start and final ids are assigned partway through registration. The states added
            // after this point still belong to the machine that is returned.
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string>() { STOP };
            
            // The identical-device comparison sits between LogDeviceProperties and the file check.
            // If it fails, the run stops without logging.
            stateMachine.AddTransition(IDENTICAL_DEVICE_COMPARISON, new Transition(
                new DevLayer.Activity.IdenticalDeviceComparisonActivity(workflowStorage, waitForUserInput))
            { OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE, OnFailure = STOP });

            stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE, new Transition(
                new FeaturesHandler.Activity.CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
            { OnSuccess = CONVERT_FEATURE_DATA, OnFailure = STOP });

            stateMachine.AddTransition(CONVERT_FEATURE_DATA, new Transition(
                new FeaturesHandler.Activity.ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
            { OnSuccess = VALIDATE_FEATURE_COMPLETENESS, OnFailure = STOP });

            stateMachine.AddTransition(VALIDATE_FEATURE_COMPLETENESS, new Transition(
                new FeaturesHandler.Activity.FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
            { OnSuccess = HANDLE_WELVILOR, OnFailure = STOP });

            // The second argument is fixed to true here and for LogDeviceProperties, whatever the
            // caller passed as waitForUserInput.
            stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(
                new GetDevicePropertiesActivity(workflowStorage, true))
            { OnSuccess = LOG_DEVICE_PROPERTIES, OnFailure = STOP });

            stateMachine.AddTransition(LOG_DEVICE_PROPERTIES, new Transition(
                new DevLayer.Activity.LogDevicePropertiesActivity(workflowStorage, true))
            { OnSuccess = IDENTICAL_DEVICE_COMPARISON, OnFailure = STOP });

            // The read-back leads to ResetShortAddress, not straight to ResetAccessLevel, so the
            // two DALI reset steps come first.
            stateMachine.AddTransition(READ_FEATURE_DATA,
                new Transition(new FeaturesHandler.Activity.ReadFeatureDataActivity(workflowStorage, waitForUserInput))
                { OnSuccess = RESET_SHORTADDRESS, OnFailure = DATA_LOGGING_FAIL });

            // Traceability goes directly to WriteFeatureData, and this chain has no step in
            // between.
            stateMachine.AddTransition(TRACEABILITY, new Transition(
                new Traceability.Activity.TraceabilityActivity(workflowStorage, waitForUserInput))
            { OnSuccess = WRITE_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(WRITE_FEATURE_DATA,
                new Transition(new FeaturesHandler.Activity.WriteFeatureDataActivity(workflowStorage, waitForUserInput))
                { OnSuccess = VERIFY_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(
                new FeaturesHandler.Activity.VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
            { OnSuccess = READ_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

            // Label export leads to AssignConfigResult, which then goes to DataLogging and
            // serialization before Stop.
            stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA, new Transition(
                new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
            { OnSuccess = ASSIGN_CONFIG_RESULT, OnFailure = DATA_LOGGING_FAIL });

            return stateMachine;
        }

        /// <summary>
        /// The body is empty, so the machine passed in is left unchanged.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage,
                                       bool waitForUserInput)
        {
        }
    }
}
