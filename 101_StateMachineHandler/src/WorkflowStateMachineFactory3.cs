/*
 * Builds the production workflow as a state machine keyed by string ids. After preparing the
 * system, opening a file and entering a batch size, each device is detected, identified, checked
 * against the file, written, verified, read back, labelled, printed and logged. The loop then
 * waits for the device to leave before the next one. The batch guard either continues the device
 * loop or finishes the batch and reopens a file. Cancels after identification pass through a
 * logging state before leaving, and skips pass through a logging state that returns to the
 * device-leave wait. ModifyStateMachine rewires and removes states that GetStateMachine adds, so
 * it expects a machine built there.
 */
using System.Collections.Generic;
using System.Globalization;
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using Utility;
using FeaturesHandler.Activity;
using Security.Activity;
using StateMachineHandler;
using Traceability.Activity;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

internal partial class WorkflowStateMachineFactory3 : IAbstractStateMachineFactory
{
    #region - Constants -
    /// <summary>
    /// Target for cancel outcomes that go straight out of the device loop; an override must name a
    /// state the machine holds.
    /// </summary>
    protected virtual string DefaultCancelTarget => STOP;

    /// <summary>
    /// The string values, not the constant names, are the state ids, and every reference in this
    /// class goes through these constants. Two constants sharing a value would address the same
    /// state.
    /// </summary>
    protected const string PREPARE_SYSTEM = "PrepareSystem";
    protected const string OPEN_FILE = "OpenFile";
    protected const string ENTER_BATCH_SIZE = "EnterBatchSize";
    protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    protected const string WAIT_FOR_DEVICE_PRESENT = "WaitForDevicePresent";
    protected const string IDENTIFY_DEVICE = "IdentifyDevice";
    protected const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
    protected const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
    protected const string HANDLE_WELVILOR = "HandleOemWriteProtection";
    protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
    protected const string TRACEABILITY = "Traceability";
    protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
    protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
    protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
    protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    protected const string ADD_SPECIFIC_LABEL_DATA = "AddSpecificLabelData";
    protected const string DONE_AND_WAIT_FOR_DEVICE_LEAVE = "DoneAndWaitForDeviceLeave";
    protected const string STOP = "Stop";
    protected const string BATCH_COMPLETED_GUARD = "BatchCompletedGuard";
    protected const string FINISH_BATCH = "FinishBatch";
    protected const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
    protected const string READ_FEATURE_DATA = "ReadFeatureData";
    protected const string ECOFACTORYLINK = "ECOFactorylink";
    protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
    protected const string UNIQUE_ID_CHECK = "UniqueIdCheck";
    protected const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
    protected const string DATA_LOGGING = "DataLogging";
    protected const string DATA_LOGGING_FAIL_ON_CANCEL = "DataLoggingFailOnCancel";
    protected const string DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE = "DataLoggingFailWaitForDeviceLeave";
    protected const string PRINTING = "Printing";
    protected const string GENERATE_LABEL_IMAGE = "GenerateLabelData";

    /// <summary>
    /// The same activity type is used at two states, each with its own instance and its own exits.
    /// </summary>
    protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
    protected const string VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE = "ValidateDirectPrinterAfterOpenFile";

    /// <summary>
    /// ASSIGN_CONFIG_RESULT, ECOFACTORYLINK and GENERATE_AND_EXPORT_LABEL_DATA stay in the machine
    /// only in EcoRework mode, because ModifyStateMachine removes them otherwise.
    /// </summary>
    protected const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";
    protected const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";
    #endregion

    #region - Public methods -
    /// <summary>
    /// Every activity gets the same workflowStorage instance. Each state gets a fresh activity
    /// object, and ignoreWarnings reaches only the identification step.
    /// </summary>
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        var stateMachine = new StateMachine();

        stateMachine.AddTransition(
            PREPARE_SYSTEM,
            new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = OPEN_FILE, 
                OnFailure = STOP
            });

        stateMachine.AddTransition(
            OPEN_FILE,
            new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                OnFailure = STOP,
                OnCancel = DefaultCancelTarget,
            });

        // Success and skip both lead to batch entry, while retry reruns the printer check in
        // place.
        stateMachine.AddTransition(
            VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
            new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = ENTER_BATCH_SIZE,
                OnFailure = STOP,
                OnCancel = DefaultCancelTarget,
                OnSkip = ENTER_BATCH_SIZE,
                OnRetry = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE
            });

        // Only success, cancel and retry are routed from batch entry.
        stateMachine.AddTransition(
            ENTER_BATCH_SIZE,
            new Transition(new ConfigureBatchActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_PRESENT,
                OnCancel = DefaultCancelTarget,
                OnRetry = ENTER_BATCH_SIZE
            });

        // Head of the per-device loop; DONE_AND_WAIT_FOR_DEVICE_LEAVE and most device-level
        // retries come back here.
        stateMachine.AddTransition(
            WAIT_FOR_DEVICE_PRESENT,
            new Transition(new WaitForDeviceActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnCancel = DefaultCancelTarget,
            });

        // Retry goes back to waiting for a device rather than re-initializing in place.
        stateMachine.AddTransition(
            INITIALIZE_COMMUNICATION,
            new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY_DEVICE,
                OnCancel = DefaultCancelTarget,
                OnFailure = STOP,
                OnRetry = WAIT_FOR_DEVICE_PRESENT
            });

        // The only activity that receives ignoreWarnings and ApplicationProfile.Production.
        stateMachine.AddTransition(
            IDENTIFY_DEVICE,
            new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.Production))
            {
                OnSuccess = GET_DEVICE_PROPERTIES,
                OnFailure = STOP,
                OnCancel = DefaultCancelTarget,
                OnRetry = WAIT_FOR_DEVICE_PRESENT
            });

        // This activity is given the literal true instead of waitForUserInput. From here on,
        // cancels are routed to DATA_LOGGING_FAIL_ON_CANCEL instead of DefaultCancelTarget.
        stateMachine.AddTransition(
            GET_DEVICE_PROPERTIES,
            new Transition(new GetDevicePropertiesActivity(workflowStorage, true))
            {
                OnSuccess = UNIQUE_ID_CHECK,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnFailure = STOP
            });

        stateMachine.AddTransition(
            UNIQUE_ID_CHECK,
            new Transition(new UniqueIdCheckActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnRetry = WAIT_FOR_DEVICE_PRESENT,
                OnFailure = STOP
            });

        stateMachine.AddTransition(
            CHECK_IF_DEVICE_MATCHES_FILE,
            new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CONVERT_FEATURE_DATA,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnRetry = WAIT_FOR_DEVICE_PRESENT,
                OnFailure = STOP
            });

        stateMachine.AddTransition(
            CONVERT_FEATURE_DATA,
            new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VALIDATE_FEATURE_COMPLETENESS,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnFailure = STOP,
                OnRetry = WAIT_FOR_DEVICE_PRESENT
            });

        // No retry route is set here, unlike the neighbouring device checks.
        stateMachine.AddTransition(
            VALIDATE_FEATURE_COMPLETENESS,
            new Transition(new FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = HANDLE_WELVILOR,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnFailure = STOP
        });

        stateMachine.AddTransition(
            HANDLE_WELVILOR,
            new Transition(new HandleWelvilorActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_ACCESS_LEVEL,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnRetry = WAIT_FOR_DEVICE_PRESENT,
                OnFailure = STOP
            });

        stateMachine.AddTransition(
            SET_ACCESS_LEVEL,
            new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = TRACEABILITY,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnFailure = STOP
            });

        // From this state on, skip goes to DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE, ending the current
        // device without reaching the batch guard.
        stateMachine.AddTransition(
            TRACEABILITY,
            new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_FEATURE_WRITE_FLAGS,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = TRACEABILITY
            });

        stateMachine.AddTransition(
            SET_FEATURE_WRITE_FLAGS,
            new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WRITE_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = SET_FEATURE_WRITE_FLAGS
            });

        // Retry after writing, and after verifying below, returns to WAIT_FOR_DEVICE_PRESENT. The
        // whole device sequence, including identification and checks, therefore runs again.
        stateMachine.AddTransition(
            WRITE_FEATURE_DATA,
            new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VERIFY_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = WAIT_FOR_DEVICE_PRESENT
            });

        stateMachine.AddTransition(
            VERIFY_FEATURE_DATA,
            new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = READ_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = WAIT_FOR_DEVICE_PRESENT
            });

        // Reading back retries itself, unlike write and verify.
        stateMachine.AddTransition(
            READ_FEATURE_DATA,
            new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_ACCESS_LEVEL,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = READ_FEATURE_DATA
            });

        // Only success is routed from resetting the access level.
        stateMachine.AddTransition(
            RESET_ACCESS_LEVEL,
            new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION
            });

        // Retry reopens communication instead of waiting for a new device. The success target
        // ECOFACTORYLINK is replaced by GENERATE_LABEL_IMAGE outside EcoRework mode.
        stateMachine.AddTransition(
            FINALIZE_COMMUNICATION,
            new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = ECOFACTORYLINK,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = INITIALIZE_COMMUNICATION
            });

        // This state and the label export after it are reached only in EcoRework mode.
        stateMachine.AddTransition(
            ECOFACTORYLINK, 
            new Transition(new EcoFactorylinkInputExporterActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA,
                OnRetry = ECOFACTORYLINK,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE
            });

        stateMachine.AddTransition(
            GENERATE_AND_EXPORT_LABEL_DATA,
            new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = GENERATE_LABEL_IMAGE,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = GENERATE_AND_EXPORT_LABEL_DATA
            });

        // The state id here is "GenerateLabelData", which differs from the constant's name.
        stateMachine.AddTransition(
            GENERATE_LABEL_IMAGE,
            new Transition(new WorkflowGenerateLabelImageActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                OnFailure = STOP, 
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnRetry = GENERATE_LABEL_IMAGE
            });

        stateMachine.AddTransition(
            VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
            new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = PRINTING,
                OnFailure = STOP, 
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL, 
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING
            });

        // Success initially leads to ASSIGN_CONFIG_RESULT. ModifyStateMachine may redirect it to
        // ADD_SPECIFIC_LABEL_DATA or DATA_LOGGING.
        stateMachine.AddTransition(
               PRINTING,
               new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
               {
                   OnSuccess = ASSIGN_CONFIG_RESULT,
                   OnFailure = STOP,
                   OnCancel = DATA_LOGGING_FAIL_ON_CANCEL, 
                   OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                   OnRetry = PRINTING
               });

        stateMachine.AddTransition(
            ASSIGN_CONFIG_RESULT,
            new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DATA_LOGGING
            });

        // Normal logging routes only success, skip and retry. Success is the one path into the
        // batch guard.
        stateMachine.AddTransition(
            DATA_LOGGING,
            new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = BATCH_COMPLETED_GUARD,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = DATA_LOGGING,
            });

        // Ordinary success continues the device loop, while OnBatchSuccess leaves it to finish the
        // batch.
        stateMachine.AddTransition(
            BATCH_COMPLETED_GUARD,
            new Transition(new BatchCompleteGuardActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
                OnBatchSuccess = FINISH_BATCH
            });

        // Success loops back to detect the next device.
        stateMachine.AddTransition(
            DONE_AND_WAIT_FOR_DEVICE_LEAVE,
            new Transition(new DoneAndWaitForDeviceLeaveActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_PRESENT,
                OnCancel = DefaultCancelTarget,
            });

        // Finishing a batch reopens a file, starting a new batch instead of stopping the machine.
        stateMachine.AddTransition(
            FINISH_BATCH,
            new Transition(new FinishBatchActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = OPEN_FILE
            });

        stateMachine.AddTransition(
            STOP,
            new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        // A separate DataLoggingActivity instance used on the cancel path. Success and skip both
        // continue to DefaultCancelTarget, so the machine leaves whether or not logging runs.
        stateMachine.AddTransition(
            DATA_LOGGING_FAIL_ON_CANCEL,
            new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DefaultCancelTarget,
                OnSkip = DefaultCancelTarget,
                OnRetry = DATA_LOGGING_FAIL_ON_CANCEL
            });

        // A third logging instance used on the skip path. Both outcomes lead to the device-leave
        // wait, which then returns to WAIT_FOR_DEVICE_PRESENT.
        stateMachine.AddTransition(
            DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
                OnSkip = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE
            });

        // Start, final and shutdown ids are set last, after every state they name has been added.
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new List<string> { STOP };
        stateMachine.ShutdownActivityId = STOP;

        return stateMachine;
    }

    /// <summary>
    /// Adjusts a machine built by GetStateMachine using the storage's configuration mode and
    /// language. Derived classes may override it.
    /// </summary>
    public virtual void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        var isAddSpecificDataNeeded = IsAddingSpecificDataNeeded(workflowStorage);

        if (isAddSpecificDataNeeded)
        {
            // Success depends on mode. In EcoRework it goes to ASSIGN_CONFIG_RESULT; otherwise it
            // goes to DATA_LOGGING, because ASSIGN_CONFIG_RESULT is removed below in that case.
            stateMachine.AddTransition(
                ADD_SPECIFIC_LABEL_DATA,
                new Transition(new AddSpecificLabelDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = workflowStorage.ConfigurationMode == DeviceConfigurationMode.EcoRework ? ASSIGN_CONFIG_RESULT : DATA_LOGGING,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL
                });

            // Inserts the added state between PRINTING and what follows it. In EcoRework the path
            // becomes PRINTING, ADD_SPECIFIC_LABEL_DATA, ASSIGN_CONFIG_RESULT, DATA_LOGGING.
            stateMachine.ModifyTransition(PRINTING, TransitionType.OnSuccess, ADD_SPECIFIC_LABEL_DATA);
        }
        else if (workflowStorage.ConfigurationMode != DeviceConfigurationMode.EcoRework)
        {
            // Outside EcoRework, with no extra label data, PRINTING goes straight to DATA_LOGGING.
            // In EcoRework without extra data, PRINTING keeps ASSIGN_CONFIG_RESULT.
            stateMachine.ModifyTransition(PRINTING, TransitionType.OnSuccess, DATA_LOGGING);
        }

        if (workflowStorage.ConfigurationMode != DeviceConfigurationMode.EcoRework)
        {
            // Bypasses the EcoRework-only states before they are removed. Together with the
            // PRINTING rewiring above, no remaining transition names a removed state. Outside
            // EcoRework the path is FINALIZE_COMMUNICATION, GENERATE_LABEL_IMAGE, printer check,
            // PRINTING, then DATA_LOGGING or ADD_SPECIFIC_LABEL_DATA.
            stateMachine.ModifyTransition(FINALIZE_COMMUNICATION, TransitionType.OnSuccess, GENERATE_LABEL_IMAGE);
            stateMachine.RemoveActivity(ASSIGN_CONFIG_RESULT);
            stateMachine.RemoveActivity(ECOFACTORYLINK);
            stateMachine.RemoveActivity(GENERATE_AND_EXPORT_LABEL_DATA);
        }

        // A non-empty language name such as "de" yields a specific culture like de-DE, and an
        // unknown name makes CreateSpecificCulture throw. A null or empty language name falls back
        // to the invariant culture.
        stateMachine.CurrentCultureInfo = !string.IsNullOrEmpty(workflowStorage.SelectedLanguage)
            ? CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage)
            : CultureInfo.InvariantCulture;
    }
    #endregion
}
