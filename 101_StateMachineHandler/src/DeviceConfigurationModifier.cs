/*
 * Rewrites a workflow state machine for device configuration after the base factory has built it.
 * The changes apply only when the storage's configuration mode is LoginRequired. For the
 * OperationMode type it drops one activity and redirects three Return transitions. For the
 * AccessPoint type it removes fifteen activities and rewires the remaining steps into a shorter
 * chain. Any other mode or type leaves the base machine as it is.
 */
using ActivitiesExecutor;
using ActivitiesInterface.Collections;
using CommLayerInterface;
using DeviceLayer.Models.Configuration.DevicesCapabilities;
using FeaturesHandler;
using FeaturesHandler.Activity;
using StateMachineHandler.Helpers;
using WorkflowActivities.Storage;
using WorkflowActivities.Storage.WorkflowMetadata;

internal class DeviceConfigurationModifier : WorkflowStateMachineFactory {
	/// <summary>
	/// The cancel activity id is looked up in the shared string table, like every other activity id
	/// in this file.
	/// </summary>
	protected override string CancelActivityId => StringTable.kq(24896);

	/// <summary>
	/// The base call runs first, so every removal and rewiring below works on the machine the base
	/// has already set up.
	/// </summary>
	public override void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput) {
		base.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);
		// The switch has no default case, so other modes fall through and keep the base machine
		// unchanged.
		switch (workflowStorage.ConfigurationMode) {
			case DeviceConfigurationMode.LoginRequired:
				switch (workflowStorage.ConfigurationType) {
					// Here the Return target of the first redirected step is the activity keyed
					// 24996, which the AccessPoint branch removes.
					case DeviceConfigurationType.OperationMode:
						stateMachine.RemoveActivity(StringTable.kq(24907));
						stateMachine.ModifyTransition(StringTable.kq(24914), TransitionType.Return, StringTable.kq(24996));
						stateMachine.ModifyTransition(StringTable.kq(25059), TransitionType.Return, StringTable.kq(25077));
						stateMachine.ModifyTransition(StringTable.kq(24961), TransitionType.Return, StringTable.kq(24984));
						break;
					// All removals come before the rewiring, so every transition set below points
					// at an activity that is still present.
					case DeviceConfigurationType.AccessPoint:
						stateMachine.RemoveActivity(StringTable.kq(24907));
						stateMachine.RemoveActivity(StringTable.kq(24996));
						stateMachine.RemoveActivity(StringTable.kq(24592));
						stateMachine.RemoveActivity(StringTable.kq(24620));
						stateMachine.RemoveActivity(StringTable.kq(24579));
						stateMachine.RemoveActivity(StringTable.kq(24822));
						stateMachine.RemoveActivity(StringTable.kq(24781));
						stateMachine.RemoveActivity(StringTable.kq(25345));
						stateMachine.RemoveActivity(StringTable.kq(25360));
						stateMachine.RemoveActivity(StringTable.kq(24745));
						stateMachine.RemoveActivity(StringTable.kq(24761));
						stateMachine.RemoveActivity(StringTable.kq(25454));
						stateMachine.RemoveActivity(StringTable.kq(25411));
						stateMachine.RemoveActivity(StringTable.kq(24798));
						stateMachine.RemoveActivity(StringTable.kq(25402));
						// For example, Retry on 25038 reruns it, while Retry on 24692 goes to
						// 24727, whose Return leads back to 25038. Cancel from 25038, 24692 and
						// 24741 all go to 24654. 24961 then returns to 24984, which is also the
						// Fail target of 25038.
						stateMachine.ModifyTransition(StringTable.kq(24914), TransitionType.Return, StringTable.kq(24673));
						stateMachine.ModifyTransition(StringTable.kq(25059), TransitionType.Return, StringTable.kq(25077));
						stateMachine.ModifyTransition(StringTable.kq(25038), TransitionType.Return, StringTable.kq(24692));
						stateMachine.ModifyTransition(StringTable.kq(25038), TransitionType.Cancel, StringTable.kq(24654));
						stateMachine.ModifyTransition(StringTable.kq(25038), TransitionType.Pass, StringTable.kq(25054));
						stateMachine.ModifyTransition(StringTable.kq(25038), TransitionType.Fail, StringTable.kq(24984));
						stateMachine.ModifyTransition(StringTable.kq(25038), TransitionType.Retry, StringTable.kq(25038));
						stateMachine.ModifyTransition(StringTable.kq(24727), TransitionType.Return, StringTable.kq(25038));
						stateMachine.ModifyTransition(StringTable.kq(24692), TransitionType.Return, StringTable.kq(24741));
						stateMachine.ModifyTransition(StringTable.kq(24692), TransitionType.Cancel, StringTable.kq(24654));
						stateMachine.ModifyTransition(StringTable.kq(24692), TransitionType.Retry, StringTable.kq(24727));
						stateMachine.ModifyTransition(StringTable.kq(24741), TransitionType.Return, StringTable.kq(24961));
						stateMachine.ModifyTransition(StringTable.kq(24741), TransitionType.Cancel, StringTable.kq(24654));
						stateMachine.ModifyTransition(StringTable.kq(24741), TransitionType.Retry, StringTable.kq(24741));
						stateMachine.ModifyTransition(StringTable.kq(24961), TransitionType.Return, StringTable.kq(24984));
						break;
				}
				break;
		}
	}
}
