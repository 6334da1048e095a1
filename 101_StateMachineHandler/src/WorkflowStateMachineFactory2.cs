/*
 * Builds a two-state workflow in which a system-preparation activity moves to a stop activity
 * whether it succeeds or fails. The stop activity is both the only final state and the shutdown
 * state. ModifyStateMachine only sets the machine's culture from the stored language.
 */
using System.Collections.Generic;
using System.Globalization;
using ActivitiesExecutor;
using StateMachineHandler;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;

#region CreateStateMachine

internal class WorkflowStateMachineFactory2 : IAbstractStateMachineFactory {
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();

        //adding activities in state machine

        #region Prepare System
        
        {
            // Success and failure both lead to STOP, so a failed preparation still ends through
            // the stop activity.
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = STOP,
                OnFailure = STOP
            });
        }
        #endregion

        {
            // STOP is given no onward targets, so the machine ends here.
            stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
        }
        #region Setting StateMachine properties

        {
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string>() { STOP };
            stateMachine.ShutdownActivityId = STOP;
        }
        #endregion

        return stateMachine;
    }

    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string STOP = "Stop";

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // A null or empty language falls back to the invariant culture; otherwise a name such as
        // "de-DE" builds that specific culture.
        stateMachine.CurrentCultureInfo = string.IsNullOrEmpty(workflowStorage.SelectedLanguage) ? CultureInfo.InvariantCulture : CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage);
    }

}

#endregion CreateStateMachine
