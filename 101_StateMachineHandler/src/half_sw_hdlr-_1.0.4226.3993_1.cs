/*
 * Adjusts the state machine from WorkflowStateMachineFactory3 for configuration mode. The default
 * cancel target becomes the cartridge configuration XML state. In ID card mode, two cancel
 * transitions are rerouted and the feed-start wait is removed.
 */
using ActivitiesExecutor;
using StateMachineHandler;
using WorkflowActivities;
using WorkflowActivities.Common;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

#region CreateStateMachine

internal class ConfigurationModeModifier : WorkflowStateMachineFactory3
{
    protected override string DefaultCancelTarget { get { return CARTRIDGE_E_CONFIGURATION_XML;} }

    public override void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // The base changes run first, so the ID card edits below override anything they set for
        // the same transitions.
        base.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);

        if (workflowStorage.ConfigurationMode == ConfigurationModeType.IDCard)
        {
            stateMachine.ModifyTransition(FLOW_TYPES.PRE_COPY, TransitionType.OnCancel, FLOW_TYPES.COPY_SCAN_TO_COPY);
            stateMachine.ModifyTransition(FLOW_TYPES.DENY_FAX, TransitionType.OnCancel, FLOW_TYPES.CANCEL_K_TX);
            stateMachine.RemoveActivity(FLOW_TYPES.WAIT_FEED_START);
        }

    }

}

#endregion CreateStateMachine
