/*
 * Builds the NFC command-line workflow as a state machine. Each string constant is a state id, and
 * GetStateMachine registers one activity per id together with the ids to go to on success or
 * failure. Every activity gets the same WorkflowStorage, which is what the steps share. On success
 * the run goes from PrepareSystem through device identification, feature checks and conversion,
 * the access-level change, writing, verifying and reading back, then export, result assignment and
 * logging, and finally Stop. Steps up to SetAccessLevel fail straight to Stop, while later steps
 * fail through DataLoggingFail first.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;
using Security.Activity;
using Traceability.Activity;
using FeaturesHandler.Activity;

using DevLayer.Activity;

/// <summary>
/// Only GetStateMachine does any work here. The flags it receives are passed on to the activities
/// and are not acted on in this class.
/// </summary>
internal class NfcCliStateMachineFactory : StateMachineHandler.IAbstractStateMachineFactory
{
    /// <summary>
    /// The string values, not the constant names, are the ids that are registered and linked. For
    /// example, CHECK_IF_DEVICE_MATCHES_FILE is "CheckIfFeaturesMatchFile" and HANDLE_WELVILOR is
    /// "HandleOemWriteProtection", so any new link to these states has to use those values.
    /// </summary>
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string OPEN_FILE = "OpenFile";
    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    private const string IDENTIFY_DEVICE = "IdentifyDevice";
    private const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
    private const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
    private const string HANDLE_WELVILOR = "HandleOemWriteProtection";
    private const string SET_ACCESS_LEVEL = "SetAccessLevel";
    private const string TRACEABILITY = "Traceability";
    private const string WRITE_FEATURE_DATA = "WriteFeatureData";
    private const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
    private const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    private const string STOP = "Stop";
    private const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
    private const string READ_FEATURE_DATA = "ReadFeatureData";
    private const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
    private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";
    private const string ECOFACTORYLINK = "ECOFactorylink";
    private const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
    /// <summary>
    /// DATA_LOGGING and DATA_LOGGING_FAIL are two separate states that run the same kind of
    /// activity. This lets the success path and the failure path each end in logging without
    /// sharing one node.
    /// </summary>
    private const string DATA_LOGGING = "DataLogging";
    private const string DATA_LOGGING_FAIL = "DataLoggingFail";
    private const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";
    private const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";

    /// <summary>
    /// Builds a new machine and new activities on every call, so two runs share nothing but the
    /// storage passed in. The waitForUserInput flag reaches every activity except
    /// GetDeviceProperties and LogDeviceProperties, and ignoreWarnings reaches only IdentifyDevice.
    /// </summary>
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput,
                                        bool ignoreWarnings)
    {
        var stateMachine = new StateMachine();

        // Each transition names its next states by id through OnSuccess and OnFailure, and those
        // names, not the order of these calls, set the path. To insert a step, repoint the
        // previous state's target.
        stateMachine.AddTransition(PREPARE_SYSTEM,
            new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
                {OnSuccess = OPEN_FILE, OnFailure = STOP});


        stateMachine.AddTransition(OPEN_FILE, new Transition(
                                       new OpenFileActivity(workflowStorage, waitForUserInput))
                                       {OnSuccess = INITIALIZE_COMMUNICATION, OnFailure = STOP });


        stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(
                                       new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = IDENTIFY_DEVICE, OnFailure = STOP });

        // IdentifyDevice is the only step that gets ignoreWarnings. It also gets the
        // ApplicationProfile value that workflowStorage holds at the moment this method runs.
        stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(
                                       new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, workflowStorage.ApplicationProfile))
                                       { OnSuccess = GET_DEVICE_PROPERTIES, OnFailure = STOP});

        // Here and for LogDeviceProperties the second argument is fixed to true, so these two
        // steps do not follow the caller's waitForUserInput.
        stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(
                                       new GetDevicePropertiesActivity(workflowStorage, true))
                                       { OnSuccess = LOG_DEVICE_PROPERTIES, OnFailure = STOP});
        
        stateMachine.AddTransition(LOG_DEVICE_PROPERTIES, new Transition(
                                       new LogDevicePropertiesActivity(workflowStorage, true))
                                       { OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE, OnFailure = STOP});

        // Once the device is known, the file's features are checked against it, converted, and
        // validated for completeness. A failure anywhere in this block ends at Stop without
        // passing through logging.
        stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE, new Transition(
                                       new FeaturesHandler.Activity.CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = CONVERT_FEATURE_DATA, OnFailure = STOP});
        stateMachine.AddTransition(CONVERT_FEATURE_DATA, new Transition(
                                       new FeaturesHandler.Activity.ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = VALIDATE_FEATURE_COMPLETENESS, OnFailure = STOP});

        stateMachine.AddTransition(VALIDATE_FEATURE_COMPLETENESS, new Transition(
                                       new FeaturesHandler.Activity.FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = HANDLE_WELVILOR, OnFailure = STOP});
        
        stateMachine.AddTransition(HANDLE_WELVILOR, new Transition(
                                       new HandleWelvilorActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = SET_ACCESS_LEVEL, OnFailure = STOP});

        // SetAccessLevel is the last step whose failure leads directly to Stop.
        stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(
                                       new SetAccessLevelActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = TRACEABILITY, OnFailure = STOP });

        // From Traceability onward, every failure target is DataLoggingFail. That state logs and
        // then stops, so runs that fail from here on still reach the logging activity.
        stateMachine.AddTransition(TRACEABILITY, new Transition(
                                       new TraceabilityActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = SET_FEATURE_WRITE_FLAGS, OnFailure = DATA_LOGGING_FAIL });
        
        stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS, new Transition(
                                       new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = WRITE_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

        // The sequence write, verify, read back, then ResetAccessLevel is fixed only by this
        // OnSuccess chain. For example, putting a step between verify and read means pointing
        // VerifyFeatureData's OnSuccess at the new id and the new step's OnSuccess at
        // READ_FEATURE_DATA.
        stateMachine.AddTransition(WRITE_FEATURE_DATA,
                                   new Transition(new FeaturesHandler.Activity.WriteFeatureDataActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = VERIFY_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL});
        
        stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(
                                       new FeaturesHandler.Activity.VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = READ_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL});
        
        stateMachine.AddTransition(READ_FEATURE_DATA,
                                   new Transition(new FeaturesHandler.Activity.ReadFeatureDataActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = RESET_ACCESS_LEVEL, OnFailure = DATA_LOGGING_FAIL});
        
        stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(
                                       new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = FINALIZE_COMMUNICATION, OnFailure = DATA_LOGGING_FAIL});

        // Communication is finalized before the ECOFactorylink step and the label export run.
        // Failures in those later steps still route to DataLoggingFail.
        stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(
                                       new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = ECOFACTORYLINK, OnFailure = DATA_LOGGING_FAIL});

        stateMachine.AddTransition(ECOFACTORYLINK, new Transition(
                                       new EcoFactorylinkInputExporterActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA, OnFailure = DATA_LOGGING_FAIL});
        
        stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA, new Transition(
                                       new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = ASSIGN_CONFIG_RESULT, OnFailure = DATA_LOGGING_FAIL});
        
        // Only a success target is assigned for AssignConfigResult. This is the one state that
        // leads into DataLogging.
        stateMachine.AddTransition( ASSIGN_CONFIG_RESULT, new Transition(
                                       new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
                                       { OnSuccess = DATA_LOGGING });

        // Both outcomes of DataLogging lead to Stop, so a failed log on the success path does not
        // reroute to DataLoggingFail.
        stateMachine.AddTransition( DATA_LOGGING, new Transition(
                                        new DataLoggingActivity(workflowStorage, waitForUserInput))
                                   { OnSuccess = STOP, OnFailure = STOP });

        // Stop is given no outgoing targets.
        stateMachine.AddTransition(STOP, new Transition(
                                       new StopActivity(workflowStorage, waitForUserInput)));

        // This state uses the same activity type and arguments as DataLogging. The separate id is
        // what marks the failure path, and it ends at Stop whether the logging succeeds or not.
        stateMachine.AddTransition( DATA_LOGGING_FAIL, new Transition(
                                       new DataLoggingActivity(workflowStorage, waitForUserInput))
                                   { OnSuccess = STOP, OnFailure = STOP});

        // Runs begin at PrepareSystem, and Stop is the only id listed as final.
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new List<string>() {STOP };

        return stateMachine;
    }

    /// <summary>
    /// Returns at once, so the machine passed in is left as it was and the storage and flag go
    /// unused.
    /// </summary>
    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage,
                                   bool waitForUserInput)
    {
        return;
    }
}
