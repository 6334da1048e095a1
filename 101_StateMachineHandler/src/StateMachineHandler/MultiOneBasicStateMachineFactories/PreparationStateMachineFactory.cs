/*
 * Builds a short setup workflow as a StateMachine of named states, where each state runs one
 * activity and each outcome of that activity names the next state. Control starts at
 * PrepareSystem, which reruns itself on retry and moves to ChooseAction on success. ChooseAction
 * success ends at Stop. A failure in either step goes to FailStop instead. All activities get the
 * same workflowStorage object, so values one step stores there are available to the later steps.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    public class PreparationStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        #region State Machine States
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string CHOOSE_ACTION = "ChooseAction";
        /// <summary>
        /// FailStop gets no outgoing transitions and is not listed in FinalActivitiesIds, unlike
        /// Stop. It runs the MultiOneBasic stop activity, while Stop runs the generic StopActivity.
        /// </summary>
        protected const string FAIL_STOP = "FailStop";

        protected const string STOP = "Stop";
        #endregion

        public StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();

            #region AddTransition


            stateMachine.AddTransition(
                activityId: PREPARE_SYSTEM,
                transition: new Transition(
                    activity: new WorkflowActivities.MultiOneBasic.PrepareBasicSystemActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = CHOOSE_ACTION,
                    OnRetry = PREPARE_SYSTEM,
                    OnFailure = FAIL_STOP
                });

            stateMachine.AddTransition(
                activityId: CHOOSE_ACTION,
                transition: new Transition(
                    activity: new WorkflowActivities.MultiOneBasic.ChooseActionActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput))
                {
                    OnSuccess = STOP,
                    OnFailure = FAIL_STOP
                });

            stateMachine.AddTransition(
                activityId: FAIL_STOP,
                transition: new Transition(
                    activity: new WorkflowActivities.MultiOneBasic.MultiOneBasicStopActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput)));

            stateMachine.AddTransition(
                activityId: STOP,
                transition: new Transition(
                    activity: new WorkflowActivities.Generic.StopActivity(workflowStorage: workflowStorage, waitForUserInput: waitForUserInput)));


            // Stop is the only final state and the shutdown state, and it is the success target of
            // ChooseAction. A normal run and a shutdown therefore both end in the generic
            // StopActivity, while failures end in FailStop.
            stateMachine.FinalActivitiesIds = new System.Collections.Generic.List<string> { STOP };
            stateMachine.ShutdownActivityId = STOP; 
            stateMachine.StartActivityId = PREPARE_SYSTEM; 

            #endregion

            return stateMachine;
        }
        
        /// <summary>
        /// The body is empty, so a call leaves the given machine and storage exactly as they were.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput)
        {

        }
    }
}
