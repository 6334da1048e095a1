/*
 * Builds and then tailors the state machine behind a device configuration session. Each activity
 * is registered under a string id, and its Transition names the id to run next for each outcome:
 * success, failure, cancel, skip, retry or batch success. GetStateMachine wires the default chain.
 * It prepares the system, opens and validates the file and schedule, and asks for a batch size. It
 * then runs a per-device loop from waiting for a device through identification, conversion,
 * writing, verifying, reading, label output, printing and logging, and goes on to the next device
 * or to FINISH_BATCH and a new file. ModifyStateMachine then acts on that same machine: it rewires
 * or removes ids according to scheduler files, workflow configuration flags, data logging settings
 * and the configuration mode, and it sets the culture. Most failure targets are STOP; cancels in
 * the later device steps first pass through a cancel-logging step, and skips pass through a
 * logging step that returns to waiting for a device.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Scheduler.Activity;
using Security.Activity;
using StateMachineHandler;
using System.Collections.Generic;
using System.Globalization;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;
using ConfigurationMode = WorkflowActivities.Storage.DeviceConfigurationMode;

/// <summary>
/// Workflow state machine factory class generates a state machine object
/// </summary>
partial class WorkflowStateMachineFactory : IAbstractStateMachineFactory
{
    /// <summary>
    /// The prepare system activity
    /// </summary>
    protected const string PREPARE_SYSTEM = "PrepareSystem";
    /// <summary>
    /// The open file activity
    /// </summary>
    protected const string OPEN_FILE = "OpenFile";
    /// <summary>
    /// The enter batch size activity
    /// </summary>
    protected const string ENTER_BATCH_SIZE = "EnterBatchSize";
    /// <summary>
    /// The initialize first time communication activity
    /// </summary>
    protected const string INITIALIZE_FIRST_TIME_COMMUNICATION = "InitializeFirstTimeCommunication";
    /// <summary>
    /// The initialize communication activity
    /// </summary>
    protected const string INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME = "InitializeCommunicationAfterFirstTime";
    /// <summary>
    /// The wait for connected device activity
    /// </summary>
    protected const string WAIT_FOR_CONNECTED_DEVICE = "WaitForConnectedDevice";
    /// <summary>
    /// The identify device activity
    /// </summary>
    protected const string IDENTIFY_DEVICE = "IdentifyDevice";
    /// <summary>
    /// The convert feature data activity
    /// </summary>
    protected const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
    /// <summary>
    /// The device ID validation activity
    /// </summary>
    protected const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
    /// <summary>
    /// The handle WELVILOR activity
    /// </summary>
    protected const string HANDLE_WELVILOR = "HandleOemWriteProtection";
    /// <summary>
    /// The set access level activity
    /// </summary>
    protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
    /// <summary>
    /// The traceability activity
    /// </summary>
    protected const string TRACEABILITY = "Traceability";
    /// <summary>
    /// The write feature data activity
    /// </summary>
    protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
    /// <summary>
    /// The verify feature data activity
    /// </summary>
    protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
    /// <summary>
    /// The execute schedule activity
    /// </summary>
    protected const string EXECUTE_SCHEDULE = "ExecuteSchedule";
    /// <summary>
    /// The reset access level activity
    /// </summary>
    protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
    /// <summary>
    /// The finalize communication activity
    /// </summary>
    protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    /// <summary>
    /// The add specific label data activity
    /// </summary>
    protected const string ADD_SPECIFIC_LABEL_DATA = "AddSpecificLabelData";
    /// <summary>
    /// The done and connect next device activity
    /// </summary>
    protected const string DONE_AND_CONNECT_NEXT_DEVICE = "DoneAndConnectNextDevice";
    /// <summary>
    /// The stop activity
    /// </summary>
    protected const string STOP = "Stop";
    /// <summary>
    /// The reset short address activity
    /// </summary>
    protected const string RESET_SHORTADDRESS = "ResetShortAddress";
    /// <summary>
    /// The DALI factory new activity
    /// </summary>
    protected const string DALI_FACTORY_NEW = "DaliFactoryNew";
    /// <summary>
    /// The batch completed guard activity
    /// </summary>
    protected const string BATCH_COMPLETED_GUARD = "BatchCompletedGuard";
    /// <summary>
    /// The finish batch activity
    /// </summary>
    protected const string FINISH_BATCH = "FinishBatch";
    /// <summary>
    /// The generate and export label data activity
    /// </summary>
    protected const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
    /// <summary>
    /// The read feature data activity
    /// </summary>
    protected const string READ_FEATURE_DATA = "ReadFeatureData";
    /// <summary>
    /// The get device properties activity
    /// </summary>
    protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
    /// <summary>
    /// The check device present activity
    /// </summary>
    protected const string CHECK_DEVICE_PRESENT = "CheckDevicePresent";
    /// <summary>
    /// The data logging activity
    /// </summary>
    protected const string DATA_LOGGING = "DataLogging";
    /// <summary>
    /// The data logging activity
    /// </summary>
    protected const string DATA_LOGGING_WAIT_FOR_DEVICE = "DataLoggingWaitForDevice";
    /// <summary>
    /// The data logging activity
    /// </summary>
    protected const string DATA_LOGGING_ON_CANCEL = "DataLoggingCancel";
    /// <summary>
    /// The printing activity
    /// </summary>
    protected const string PRINTING = "Printing";
    /// <summary>
    /// The identical device comparison activity
    /// </summary>
    protected const string IDENTICAL_DEVICE_COMPARISON = "IdenticalDeviceComparison";
    /// <summary>
    /// The load schedule from the file actvity
    /// </summary>
    protected const string LOAD_SCHEDULE = "LoadSchedule";
    /// <summary>
    /// The check schedule with the current setup actvity
    /// </summary>
    protected const string CHECK_SCHEDULE = "CheckSchedule";
    /// <summary>
    /// The generate label image activity
    /// </summary>
    protected const string GENERATE_LABEL_IMAGE = "GenerateLabelData";
    /// <summary>
    /// The validate direct printer before printing
    /// </summary>
    protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
    /// <summary>
    /// The validate direct printer after open file
    /// </summary>
    protected const string VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE = "ValidateDirectPrinterAfterOpenFile";
    /// <summary>
    /// The assign configuration result activity
    /// </summary>
    protected const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";
    /// <summary>
    /// The validate feature completeness activity
    /// </summary>
    protected const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";

    /// <summary>
    /// Cancel activity id
    /// </summary>
    protected virtual string CancelActivityId
    {
        // Every cancel route in this class, including the one after cancel logging, goes to this
        // id; a derived class may override it.
        get { return STOP; }
    }

    #region IAbstractStateMachineFactory Members

    /// <summary>
    /// Gets the state machine.
    /// </summary>
    /// <param name="workflowStorage">The workflow storage.</param>
    /// <param name="waitForUserInput">if set to <c>true</c> [wait for user input].</param>
    /// <param name="ignoreWarnings">Should be warnings ignored</param>
    /// <returns>Workflow state machine</returns>
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        // A fresh machine is built on each call, and every activity below receives the same
        // workflowStorage object. Targets are named by id, so several ids are referenced before
        // they are registered further down.
        StateMachine stateMachine = new StateMachine();

        // Entry activity. It has no cancel route, so only success and failure are mapped, and a
        // failure stops the workflow before any file is opened.
        stateMachine.AddTransition(PREPARE_SYSTEM,
           new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
           {
               OnSuccess = OPEN_FILE,
               OnFailure = STOP
           });

        // Also re-entered from FINISH_BATCH, so once a batch completes the operator starts again
        // at file selection rather than at PREPARE_SYSTEM.
        stateMachine.AddTransition(OPEN_FILE,
             new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
             {
                 OnSuccess = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                 OnFailure = STOP,
                 OnCancel = CancelActivityId
             });

        // ValidateDirectPrinterActivity is registered twice, here and before printing, each time
        // with its own instance and routes. Here a skip jumps past schedule loading and batch
        // entry straight to the logging step that leads to WAIT_FOR_CONNECTED_DEVICE, and a retry
        // re-runs this validation.
        stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
              new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = LOAD_SCHEDULE,
                  OnFailure = STOP,
                  OnCancel = CancelActivityId,
                  OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                  OnRetry = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE
              });

        // Success leads to CHECK_SCHEDULE, so a loaded schedule is checked before the batch size
        // is asked for.
        stateMachine.AddTransition(LOAD_SCHEDULE,
              new Transition(new LoadScheduleFileActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = CHECK_SCHEDULE,
                  OnFailure = STOP,
                  OnCancel = CancelActivityId
              });

        // Last file-level step. A failure here stops the workflow before any device is contacted.
        stateMachine.AddTransition(CHECK_SCHEDULE,
            new Transition(new CheckSchedulerActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = ENTER_BATCH_SIZE,
                OnFailure = STOP,
                OnCancel = CancelActivityId
            });

        // Only success, cancel and retry are mapped, and a retry re-enters this same id. Success
        // starts the per-device loop at WAIT_FOR_CONNECTED_DEVICE.
        stateMachine.AddTransition(ENTER_BATCH_SIZE,
            new Transition(new ConfigureBatchActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_CONNECTED_DEVICE,
                OnCancel = CancelActivityId,
                OnRetry = ENTER_BATCH_SIZE
            });

        // Reached from CHECK_IF_DEVICE_MATCHES_FILE. A retry does not convert again; it restarts
        // the device cycle at WAIT_FOR_CONNECTED_DEVICE. A cancel is logged through
        // DATA_LOGGING_ON_CANCEL before CancelActivityId runs.
        stateMachine.AddTransition(CONVERT_FEATURE_DATA,
              new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = VALIDATE_FEATURE_COMPLETENESS,
                  OnCancel = DATA_LOGGING_ON_CANCEL,
                  OnFailure = STOP,
                  OnRetry = WAIT_FOR_CONNECTED_DEVICE
              });

        // Placed between conversion and HANDLE_WELVILOR, so feature completeness is checked before
        // write-protection handling or any access-level change.
        stateMachine.AddTransition(VALIDATE_FEATURE_COMPLETENESS,
             new Transition(new FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
             {
                 OnSuccess = HANDLE_WELVILOR,
                 OnCancel = DATA_LOGGING_ON_CANCEL,
                 OnFailure = STOP
             });

        // Runs after WRITE_FEATURE_DATA, or after EXECUTE_SCHEDULE when ModifyStateMachine inserts
        // it. A retry goes back to CONVERT_FEATURE_DATA, which repeats completeness validation,
        // protection handling, access level, traceability and writing before verifying again.
        stateMachine.AddTransition(VERIFY_FEATURE_DATA,
             new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
             {
                 OnSuccess = READ_FEATURE_DATA,
                 OnFailure = STOP,
                 OnCancel = DATA_LOGGING_ON_CANCEL,
                 OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                 OnRetry = CONVERT_FEATURE_DATA

             });

        // ModifyStateMachine usually redirects this success. It goes to ADD_SPECIFIC_LABEL_DATA
        // when device-specific logging settings are needed, or to GET_DEVICE_PROPERTIES in any
        // mode other than WRITE_ONLY. Only in WRITE_ONLY without those settings does it stay
        // RESET_SHORTADDRESS.
        stateMachine.AddTransition(READ_FEATURE_DATA,
            new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_SHORTADDRESS,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                OnRetry = READ_FEATURE_DATA
            });

        // A skip takes the device out of the chain after logging, and the loop then waits for the
        // next device.
        stateMachine.AddTransition(RESET_SHORTADDRESS,
            new Transition(new ResetShortAddressActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DALI_FACTORY_NEW,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                OnRetry = RESET_SHORTADDRESS
            });

        // Only success and failure are mapped for the DALI factory-new step.
        stateMachine.AddTransition(DALI_FACTORY_NEW,
            new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_ACCESS_LEVEL,
                OnFailure = STOP
            });

        // Only a success route is set, and it leads to FINALIZE_COMMUNICATION.
        stateMachine.AddTransition(RESET_ACCESS_LEVEL,
            new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
            });

        // No failure route is set. A retry reopens communication at
        // INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME, which ModifyStateMachine may change to
        // INITIALIZE_FIRST_TIME_COMMUNICATION or IDENTIFY_DEVICE depending on configuration flags.
        stateMachine.AddTransition(FINALIZE_COMMUNICATION,
            new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                OnRetry = INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME
            });

        // ModifyStateMachine removes this activity, together with GENERATE_LABEL_IMAGE and
        // PRINTING, whenever the configuration mode is not WRITE_ONLY.
        stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA,
            new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = GENERATE_LABEL_IMAGE,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                OnRetry = GENERATE_AND_EXPORT_LABEL_DATA
            });

        // Success passes through a second printer validation, so the printer is checked again
        // right before printing and not only after the file was opened.
        stateMachine.AddTransition(GENERATE_LABEL_IMAGE,
               new Transition(new WorkflowGenerateLabelImageActivity(workflowStorage, waitForUserInput))
               {
                   OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                   OnFailure = STOP,
                   OnCancel = DATA_LOGGING_ON_CANCEL,
                   OnRetry = GENERATE_LABEL_IMAGE
               });

        // This is the second ValidateDirectPrinterActivity instance. Unlike the first, its cancel
        // is logged via DATA_LOGGING_ON_CANCEL, and a skip returns to waiting for a device only
        // after logging.
        stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
              new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = PRINTING,
                  OnFailure = STOP,
                  OnCancel = DATA_LOGGING_ON_CANCEL,
                  OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                  OnRetry = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING
              });

        // Success goes to ASSIGN_CONFIG_RESULT, so the configuration result is assigned after the
        // label has been printed.
        stateMachine.AddTransition(PRINTING,
              new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = ASSIGN_CONFIG_RESULT,
                  OnFailure = STOP,
                  OnCancel = DATA_LOGGING_ON_CANCEL,
                  OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                  OnRetry = PRINTING
              });

        // Only success is routed, so the result is always assigned before DATA_LOGGING runs on
        // this path.
        stateMachine.AddTransition(ASSIGN_CONFIG_RESULT,
              new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = DATA_LOGGING
              });

        // This is one of three DataLoggingActivity instances, which differ only in routing. Here
        // success moves on to the batch guard, while a skip goes to DATA_LOGGING_WAIT_FOR_DEVICE,
        // which runs another logging instance before returning to WAIT_FOR_CONNECTED_DEVICE.
        stateMachine.AddTransition(DATA_LOGGING,
              new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = BATCH_COMPLETED_GUARD,
                  OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                  OnRetry = DATA_LOGGING
              });

        // The only transition that maps OnBatchSuccess. That outcome leads to FINISH_BATCH, while
        // plain success moves on to the next device.
        stateMachine.AddTransition(BATCH_COMPLETED_GUARD,
            new Transition(new BatchCompleteGuardActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_CONNECT_NEXT_DEVICE,
                OnBatchSuccess = FINISH_BATCH
            });

        // Closes one device iteration. ModifyStateMachine may rewrite this success target to
        // INITIALIZE_FIRST_TIME_COMMUNICATION, CHECK_DEVICE_PRESENT or IDENTIFY_DEVICE, and the
        // last matching rule there wins.
        stateMachine.AddTransition(DONE_AND_CONNECT_NEXT_DEVICE,
            new Transition(new DoneAndConnectNextDeviceActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME,
                OnCancel = CancelActivityId
            });

        // Only success is mapped; it leads back to file selection for a new batch.
        stateMachine.AddTransition(FINISH_BATCH,
              new Transition(new FinishBatchActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = OPEN_FILE
              });

        // Start of each device cycle in the default chain. Skips and several retries return here.
        stateMachine.AddTransition(WAIT_FOR_CONNECTED_DEVICE,
              new Transition(new WaitForConnectedDeviceActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME,
                  OnCancel = CancelActivityId
              });

        // Despite its name, this is also the first communication setup in the default chain,
        // because WAIT_FOR_CONNECTED_DEVICE leads here. The INITIALIZE_FIRST_TIME_COMMUNICATION id
        // exists only when ModifyStateMachine adds it.
        stateMachine.AddTransition(INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME,
              new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = IDENTIFY_DEVICE,
                  OnCancel = CancelActivityId,
                  OnFailure = STOP
              });

        // The only activity that is given ignoreWarnings and the application profile from storage.
        // A retry repeats identification, and a cancel still goes straight to CancelActivityId
        // without logging.
        stateMachine.AddTransition(IDENTIFY_DEVICE,
              new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, workflowStorage.ApplicationProfile))
              {
                  OnSuccess = GET_DEVICE_PROPERTIES,
                  OnFailure = STOP,
                  OnCancel = CancelActivityId,
                  OnRetry = IDENTIFY_DEVICE,
              });

        // Receives the IdentifyAlways flag in place of waitForUserInput. In run order, this is the
        // first step whose cancel goes through DATA_LOGGING_ON_CANCEL instead of straight to
        // CancelActivityId.
        stateMachine.AddTransition(GET_DEVICE_PROPERTIES,
            new Transition(new WorkflowActivities.Generic.GetDevicePropertiesActivity(workflowStorage, workflowStorage.WorkflowConfiguration.IdentifyAlways))
            {
                OnSuccess = IDENTICAL_DEVICE_COMPARISON,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnFailure = STOP
            });

        // Outside WRITE_ONLY mode, ModifyStateMachine sends this success straight to
        // DONE_AND_CONNECT_NEXT_DEVICE. A retry restarts the device cycle at
        // WAIT_FOR_CONNECTED_DEVICE.
        stateMachine.AddTransition(IDENTICAL_DEVICE_COMPARISON,
              new Transition(new IdenticalDeviceComparisonActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE,
                  OnCancel = DATA_LOGGING_ON_CANCEL,
                  OnFailure = STOP,
                  OnRetry = WAIT_FOR_CONNECTED_DEVICE
              });

        // Success leads to CONVERT_FEATURE_DATA. As with the other checks before writing, a retry
        // restarts at WAIT_FOR_CONNECTED_DEVICE instead of repeating this step.
        stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE,
            new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CONVERT_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnRetry = WAIT_FOR_CONNECTED_DEVICE
            });

        // Runs before SET_ACCESS_LEVEL. A retry goes back to WAIT_FOR_CONNECTED_DEVICE, so the
        // device is handled again from connection onward.
        stateMachine.AddTransition(HANDLE_WELVILOR,
            new Transition(new HandleWelvilorActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_ACCESS_LEVEL,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnFailure = STOP,
                OnRetry = WAIT_FOR_CONNECTED_DEVICE,
            });

        // Paired with RESET_ACCESS_LEVEL, which comes later in the success chain after reading,
        // short-address reset and the DALI factory-new step.
        stateMachine.AddTransition(SET_ACCESS_LEVEL,
            new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = TRACEABILITY,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnFailure = STOP
            });

        // Success leads to WRITE_FEATURE_DATA, so traceability runs before the features are
        // written.
        stateMachine.AddTransition(TRACEABILITY,
            new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WRITE_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                OnRetry = TRACEABILITY
            });

        // ModifyStateMachine redirects this success to EXECUTE_SCHEDULE when a scheduler file is
        // set, which places the schedule between writing and verification.
        stateMachine.AddTransition(WRITE_FEATURE_DATA,
          new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
          {
              OnSuccess = VERIFY_FEATURE_DATA,
              OnFailure = STOP,
              OnCancel = DATA_LOGGING_ON_CANCEL,
              OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
              OnRetry = WRITE_FEATURE_DATA
          });

        // STOP has no outgoing transitions. It is the final and shutdown activity set at the end
        // of GetStateMachine.
        stateMachine.AddTransition(STOP,
           new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        // Cancel-logging step. Success and skip both end at CancelActivityId, so a cancel from any
        // later device step reaches the same stop after one logging pass; a retry repeats the
        // logging.
        stateMachine.AddTransition(DATA_LOGGING_ON_CANCEL,
              new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = CancelActivityId,
                  OnSkip = CancelActivityId,
                  OnRetry = DATA_LOGGING_ON_CANCEL
              });

        // Skip-logging step. Success and skip both return to WAIT_FOR_CONNECTED_DEVICE, so a
        // skipped device ends its cycle here.
        stateMachine.AddTransition(DATA_LOGGING_WAIT_FOR_DEVICE,
              new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = WAIT_FOR_CONNECTED_DEVICE,
                  OnSkip = WAIT_FOR_CONNECTED_DEVICE,
                  OnRetry = DATA_LOGGING_WAIT_FOR_DEVICE
              });

        // PREPARE_SYSTEM runs first on every newly built machine.
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new List<string> { STOP };
        stateMachine.ShutdownActivityId = STOP;

        // The returned machine still holds every label and print step. ModifyStateMachine removes
        // them when the mode is not WRITE_ONLY.
        return stateMachine;
    }

    /// <summary>
    /// Modifies the state machine.
    /// </summary>
    /// <param name="stateMachine">The state machine.</param>
    /// <param name="workflowStorage">The workflow storage.</param>
    /// <param name="waitForUserInput">if set to <c>true</c> [wait for user input].</param>
    public virtual void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // Either scheduler location being non-empty enables the schedule step. For example, an
        // empty SchedulerFileLocation with a set SingleShotSchedulerFileLocation still enters this
        // branch.
        if (!string.IsNullOrEmpty(workflowStorage.SchedulerFileLocation) || !string.IsNullOrEmpty(workflowStorage.SingleShotSchedulerFileLocation))
        {
            // EXECUTE_SCHEDULE is registered only here. Its success goes to VERIFY_FEATURE_DATA,
            // so the chain becomes write, schedule, verify.
            stateMachine.AddTransition(EXECUTE_SCHEDULE,
              new Transition(new ExecuteScheduleActivity(workflowStorage, waitForUserInput))
              {
                  OnSuccess = VERIFY_FEATURE_DATA,
                  OnFailure = STOP,
                  OnCancel = DATA_LOGGING_ON_CANCEL,
                  OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                  OnRetry = EXECUTE_SCHEDULE
              });

            // WRITE_FEATURE_DATA is pointed at the new id. No other route targets
            // EXECUTE_SCHEDULE, so without this step the schedule activity would be registered but
            // never reached.
            stateMachine.ModifyTransition(WRITE_FEATURE_DATA, TransitionType.OnSuccess, EXECUTE_SCHEDULE);
        }

        // With IdentifyAlways set, neither first-time communication nor device-present polling is
        // added.
        if (!workflowStorage.WorkflowConfiguration.IdentifyAlways)
        {
            // When IdentifyAlways and CheckDevicePresent are both false,
            // INITIALIZE_FIRST_TIME_COMMUNICATION is added and placed before
            // WAIT_FOR_CONNECTED_DEVICE on the next-device and finalize-retry routes.
            if (!workflowStorage.WorkflowConfiguration.CheckDevicePresent)
            {
                // A second InitializeCommunicationActivity instance. Its success leads to waiting
                // for a device, so the resulting order is initialize, wait, initialize again,
                // identify.
                stateMachine.AddTransition(INITIALIZE_FIRST_TIME_COMMUNICATION,
                  new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
                  {
                      OnSuccess = WAIT_FOR_CONNECTED_DEVICE,
                      OnCancel = CancelActivityId,
                      OnFailure = STOP
                  });

                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.OnSuccess, INITIALIZE_FIRST_TIME_COMMUNICATION);
                // A finalize retry follows the same reinitialise-and-wait route as the next
                // device.
                stateMachine.ModifyTransition(FINALIZE_COMMUNICATION, TransitionType.OnRetry, INITIALIZE_FIRST_TIME_COMMUNICATION);
            }
        }

        // Polling is added only when IdentifyAlways and WriteAndVerify are both false. With
        // CheckDevicePresent and WriteAndVerify both true, nothing changes here, and the next
        // device still goes to INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME unless a later rule
        // rewrites it.
        if (workflowStorage.WorkflowConfiguration.CheckDevicePresent)
        {
            if (!workflowStorage.WorkflowConfiguration.IdentifyAlways && !workflowStorage.WorkflowConfiguration.WriteAndVerify)
            {
                // A failure does not stop the workflow: failure and retry both re-run this same
                // check.
                stateMachine.AddTransition(CHECK_DEVICE_PRESENT,
                  new Transition(new CheckIfDevicePresentActivity(workflowStorage, waitForUserInput))
                  {
                      OnSuccess = INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME,
                      OnCancel = CancelActivityId,
                      OnFailure = CHECK_DEVICE_PRESENT,
                      OnRetry = CHECK_DEVICE_PRESENT
                  });

                // The next device goes to the presence check, whose success joins the chain at
                // INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME and so bypasses
                // WAIT_FOR_CONNECTED_DEVICE.
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.OnSuccess, CHECK_DEVICE_PRESENT);
            }
        }

        // When DataLoggingHasToFillDeviceSpecificSettings returns true, ADD_SPECIFIC_LABEL_DATA is
        // inserted after READ_FEATURE_DATA.
        if (DataLoggingHasToFillDeviceSpecificSettings(workflowStorage))
        {
            // The success target depends on the mode. In WRITE_ONLY it goes to
            // GENERATE_AND_EXPORT_LABEL_DATA, which skips the short-address reset, DALI
            // factory-new, access-level reset and finalize steps. In other modes it goes to
            // GET_DEVICE_PROPERTIES, because the label steps are removed below. Only success and
            // cancel are routed.
            stateMachine.AddTransition(ADD_SPECIFIC_LABEL_DATA,
                new Transition(new AddSpecificLabelDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = workflowStorage.ConfigurationMode == ConfigurationMode.WRITE_ONLY ? GENERATE_AND_EXPORT_LABEL_DATA : GET_DEVICE_PROPERTIES,
                    OnCancel = DATA_LOGGING_ON_CANCEL
                });

            stateMachine.ModifyTransition(READ_FEATURE_DATA, TransitionType.OnSuccess, ADD_SPECIFIC_LABEL_DATA);
        }
        else if (workflowStorage.ConfigurationMode != ConfigurationMode.WRITE_ONLY)
        {
            // Without that step, modes other than WRITE_ONLY read device properties again right
            // after reading features, while WRITE_ONLY keeps RESET_SHORTADDRESS.
            stateMachine.ModifyTransition(READ_FEATURE_DATA, TransitionType.OnSuccess, GET_DEVICE_PROPERTIES);
        }

        // In every mode except WRITE_ONLY, the device cycle ends after the identical-device
        // comparison, and the label export, label image and print activities are removed.
        if (workflowStorage.ConfigurationMode != ConfigurationMode.WRITE_ONLY)
        {
            // The success path becomes identify, get properties, compare, then the next device.
            // Writing, verifying, DATA_LOGGING and BATCH_COMPLETED_GUARD are no longer on it.
            stateMachine.ModifyTransition(IDENTICAL_DEVICE_COMPARISON, TransitionType.OnSuccess, DONE_AND_CONNECT_NEXT_DEVICE);
            stateMachine.RemoveActivity(GENERATE_AND_EXPORT_LABEL_DATA);
            stateMachine.RemoveActivity(GENERATE_LABEL_IMAGE);
            stateMachine.RemoveActivity(PRINTING);

            // IdentifyAlways additionally sends the next device straight to IDENTIFY_DEVICE,
            // without waiting or reinitialising communication.
            if (workflowStorage.WorkflowConfiguration.IdentifyAlways)
            {
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.OnSuccess, IDENTIFY_DEVICE);
            }
        }

        // This block runs last, so its DONE_AND_CONNECT_NEXT_DEVICE target overrides those set
        // above. It needs data logging enabled, property reading for logging enabled, and
        // IdentifyAlways false.
        if (workflowStorage.DataLoggingEnabled && workflowStorage.DataLoggingReadDevicePropertiesEnabled && !workflowStorage.WorkflowConfiguration.IdentifyAlways)
        {
            if (workflowStorage.WorkflowConfiguration.CheckDevicePresent)
            {
                // The polling step is dropped, and the next device goes directly to
                // identification.
                stateMachine.RemoveActivity(CHECK_DEVICE_PRESENT);
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.OnSuccess, IDENTIFY_DEVICE);
            }
            else
            {
                // INITIALIZE_FIRST_TIME_COMMUNICATION was added above whenever IdentifyAlways and
                // CheckDevicePresent are both false. It is removed here, and both the next-device
                // and finalize-retry routes that pointed at it are redirected to IDENTIFY_DEVICE.
                stateMachine.RemoveActivity(INITIALIZE_FIRST_TIME_COMMUNICATION);
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.OnSuccess, IDENTIFY_DEVICE);
                stateMachine.ModifyTransition(FINALIZE_COMMUNICATION, TransitionType.OnRetry, IDENTIFY_DEVICE);
            }
        }

        // A null or empty SelectedLanguage gives the invariant culture. Otherwise
        // CreateSpecificCulture turns a neutral name into a specific one, so "de" becomes de-DE,
        // and an unknown name throws CultureNotFoundException.
        stateMachine.CurrentCultureInfo =  
            string.IsNullOrEmpty(workflowStorage.SelectedLanguage)? 
            CultureInfo.InvariantCulture : 
            CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage);
    }

    #endregion
}
