/*
 * Builds the state machine for a run that only identifies a device: prepare the system, initialize
 * communication, identify the device, log its properties, finalize communication, then stop. Each
 * step is a Transition keyed by an id from Strings. It wraps one activity that shares the caller's
 * WorkflowStorage, and names its next id through OnSuccess and, for most steps, OnFailure.
 * ModifyStateMachine adds nothing, so the machine runs as GetStateMachine returns it.
 */
using ActivitiesExecutor;
using DevLayer.Activity;
using StateMachineHandler;
using System.Collections.Generic;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

internal class IdentifyOnlyStateMachineFactory : IAbstractStateMachineFactory
{
    private const string STOP = "Stop";
    private const string IDENTIFY = "Identify";
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";

    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings) 
    {
        StateMachine stateMachine = new StateMachine();
        // Transitions are added out of run order, because the path is set by the ids, starting
        // from StartActivityId. This step gets a fixed false instead of waitForUserInput, and its
        // failure jumps straight to the stop id, skipping FinalizeCommunication.
        stateMachine.AddTransition(Strings.vw,
                        new Transition(
                            new LogDevicePropertiesActivity(workflowStorage, false))
                        {
                            OnSuccess = Strings.vi,
                            OnFailure = Strings.vij
                        });
        // No OnFailure is set here, unlike the other non-final steps; success leads to the stop
        // step.
        stateMachine.AddTransition(Strings.vi,
                        new Transition(
                            new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
                        {
                            OnSuccess = Strings.vij
                        });
        stateMachine.AddTransition(Strings.vij,
                        new Transition(
                            new StopActivity(workflowStorage, waitForUserInput)));
        stateMachine.AddTransition(Strings.vwh,
            new Transition(
                new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vb,
                OnFailure = Strings.vij
            });
        stateMachine.AddTransition(Strings.vb,
            new Transition(
                new InitializeCommunicationActivity(workflowStorage, waitForUserInput)
                )
            {
                OnSuccess = Strings.vcr,
                OnFailure = Strings.vij
            });
        // Only this activity receives ignoreWarnings, together with ApplicationProfile.Gui;
        // success moves on to property logging under Strings.vw.
        stateMachine.AddTransition(Strings.vcr,
             new Transition(
                 new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings,
                 ApplicationProfile.Gui))
             {
                 OnSuccess = Strings.vw,
                 OnFailure = Strings.vij
             });
        // Strings.vij, the stop step, is the only final id, and every OnFailure set in this
        // machine leads to it.
        stateMachine.FinalActivitiesIds = new List<string>() { Strings.vij };
        stateMachine.StartActivityId = Strings.vwh;
        return stateMachine;
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    { /* no operation */}


}
