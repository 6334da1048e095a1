/*
 * Builds the state machine that runs a schedule file: prepare the system, initialize
 * communication, record traceability, load the schedule file, check it, execute it, finalize
 * communication and stop. Every OnFailure set here jumps straight to the stop id Strings.vnh,
 * skipping FinalizeCommunication, which itself has no OnFailure. ModifyStateMachine works on a
 * machine already built by GetStateMachine. When the storage's DaliFactoryNew flag is set, it
 * splices in one more activity.
 */
using ActivitiesExecutor;
using DevLayer.Activity;
using Scheduler.Activity;
using StateMachineHandler;
using System.Collections.Generic;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;
using Traceability.Activity;

internal class ScheduleStateMachineFactory : IAbstractStateMachineFactory
{
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    private const string TRACEABILITY = "Traceability";
    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    private const string STOP = "Stop";
    private const string EXECUTE_SCHEDULE = "ExecuteSchedule";
    private const string DALI_FACTORY_NEW = "DaliFactoryNew";
    private const string LOAD_SCHEDULE = "LoadSchedule";
    private const string CHECK_SCHEDULE = "CheckSchedule";

    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();

        // Traceability runs after communication is initialized and before the schedule file is
        // loaded.
        stateMachine.AddTransition(Strings.vn,
            new Transition(
                new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vp,
                OnFailure = Strings.vnh
            });

        // Checking follows loading, since Strings.vp leads here, and only a passed check reaches
        // execution under Strings.vo.
        stateMachine.AddTransition(Strings.vl,
            new Transition(
                new CheckSchedulerActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vo,
                OnFailure = Strings.vnh
            });

        stateMachine.AddTransition(Strings.vm,
            new Transition(
                new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vn,
                OnFailure = Strings.vnh
            });

        stateMachine.AddTransition(Strings.vo,
            new Transition(new ExecuteScheduleActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vs,
                OnFailure = Strings.vnh
            });

        // No OnFailure is set; success leads to the stop step.
        stateMachine.AddTransition(Strings.vs,
            new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vnh
            });

        stateMachine.AddTransition(Strings.vnh,
            new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        stateMachine.AddTransition(Strings.vp,
            new Transition(
                new LoadScheduleFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vl,
                OnFailure = Strings.vnh
            });

        stateMachine.AddTransition(Strings.vt,
            new Transition(
                new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = Strings.vm,
                OnFailure = Strings.vnh
            });
        // The start and final ids must name transitions already added.
        stateMachine.FinalActivitiesIds = new List<string>()
        {
            Strings.vnh
        };
        stateMachine.StartActivityId = Strings.vt;
        return stateMachine; 
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // When the flag is false, the machine is left exactly as GetStateMachine built it.
        bool daliFactoryNew = (workflowStorage.DaliFactoryNew);
        if (daliFactoryNew)
        {
            // The new step continues to Strings.vt2d2e8aac2c7400cd on success and to the stop step
            // on failure.
            stateMachine.AddTransition(Strings.vq,
                new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = Strings.vt2d2e8aac2c7400cd,
                    OnFailure = Strings.vnh
                });
            // In the shown code, the added transition is reached only through this redirect of the
            // Strings.vr step's OnSuccess.
            stateMachine.ModifyTransition(Strings.vr, TransitionType.OnSuccess, Strings.vq);
        }
    }
}
