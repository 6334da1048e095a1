/*
 * Builds the preparation workflow: the system is prepared first, then the user's next action is
 * chosen. A success ends in a normal stop, and any failure ends in a separate failure stop.
 * Preparation may retry itself by looping on the PrepareSystem state. Each outcome uses its own
 * stop activity, and only the normal stop is marked final and used for shutdown.
 */
using ActivitiesExecutor;
using System.Collections.Generic;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class PreparationStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string CHOOSE_ACTION = "ChooseAction";
        protected const string FAIL_STOP = "FailStop";
        protected const string STOP = "Stop";

        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var workflow = new StateMachine();

            // StartActivityId below names PrepareSystem as the start, so this state is reached
            // only through PrepareSystem's success.
            workflow.AddTransition(CHOOSE_ACTION,
                new Transition(new ChooseActionActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = STOP,
                    OnFailure = FAIL_STOP
                });

            workflow.AddTransition(PREPARE_SYSTEM,
                new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = CHOOSE_ACTION,
                    OnFailure = FAIL_STOP,
                    OnRetry = PREPARE_SYSTEM
                });

            // Failures from either step land here, and unlike STOP this state is not listed in
            // FinalActivitiesIds.
            workflow.AddTransition(FAIL_STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));

            workflow.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));

            workflow.StartActivityId = PREPARE_SYSTEM;
            workflow.FinalActivitiesIds = new List<string>() { STOP };
            workflow.ShutdownActivityId = STOP;

            return workflow;
        }

        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
        { }
    }
}
