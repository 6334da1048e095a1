/*
 * Builds a three-state machine that prepares the system, lets the user pick a feature file and
 * then stops. A failed preparation goes straight to stop. A failed or cancelled file selection
 * re-enters the selection state, so the user is asked again until a file is chosen.
 * ModifyStateMachine leaves the machine unchanged.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;
using FeaturesHandler.Activity;
using StateMachineHandler;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;

internal class FeatureFileStateMachineFactory : IAbstractStateMachineFactory
{
    #region - Constants -
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string SELECT_FEATURE_FILE = "SelectFeatureFile";
    private const string STOP = "STOP";              
    #endregion

    #region - Public methods -
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        var stateMachine = new StateMachine();

        stateMachine.AddTransition(
            PREPARE_SYSTEM,
            new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SELECT_FEATURE_FILE,
                OnFailure = STOP
            });

        // Failure and cancel both point back at this state, so leaving it other than by success
        // means running the selection again.
        stateMachine.AddTransition(
            SELECT_FEATURE_FILE,
            new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = STOP,
                OnFailure = SELECT_FEATURE_FILE,
                OnCancel = SELECT_FEATURE_FILE
            });
        
        stateMachine.AddTransition(
            STOP,
            new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        // STOP is both the only final state and the shutdown state, and it defines no exits of its
        // own.
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new List<string> { STOP };

        stateMachine.ShutdownActivityId = STOP;

        return stateMachine;
    }

    /// <summary>
    /// Has an empty body, so a machine from GetStateMachine keeps its routes whatever storage or
    /// flag is passed here.
    /// </summary>
    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
    }
    #endregion
}
