/*
 * Builds a two-step printer setup workflow: the default printer is selected first, then the direct
 * printer is validated, and either outcome of validation ends in the shared stop state. A retry
 * from validation returns to selection, so the pair can repeat. All activities share the one
 * storage object passed in.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using System.Collections.Generic;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class InitializeStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        private const string SELECT_DEFAULT_PRINTER = "SelectDefaultPrinter";
        private const string VALIDATE_DIRECT_PRINTER = "ValidateDirectPrinter";
        private const string STOP = "Stop";

        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var workflow = new StateMachine();

            // A failed selection skips validation and goes straight to the stop state.
            workflow.AddTransition(SELECT_DEFAULT_PRINTER,
                    new Transition(new SelectDefaultPrinterActivity(workflowStorage, waitForUserInput))
                    {
                        OnSuccess = VALIDATE_DIRECT_PRINTER,
                        OnFailure = STOP
                    });

            workflow.StartActivityId = SELECT_DEFAULT_PRINTER;
            workflow.AddTransition(VALIDATE_DIRECT_PRINTER,
                new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = STOP,
                    OnFailure = STOP,
                    OnRetry = SELECT_DEFAULT_PRINTER
                });

            // The stop activity is always built with false rather than the caller's
            // waitForUserInput flag.
            workflow.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, false)));

            workflow.FinalActivitiesIds = new List<string>() { STOP };
            workflow.ShutdownActivityId = STOP;

            return workflow;
        }

        /// <summary>
        /// The body is empty, so calling this leaves the given state machine unchanged.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
        { }
    }
}
