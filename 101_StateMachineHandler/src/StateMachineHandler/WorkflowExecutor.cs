using ActivitiesExecutor;
using ActivitiesInterface;
using ActivitiesInterface.Activities;
using ActivitiesInterface.Collections;
using ActivitiesInterface.Extensions;
using CommLayerInterface;
using DeviceLayer;
using FeaturesHandler;
using FeaturesHandler.Activity;
using FeaturesHandler.Extensions;
using StateMachineHandler.Handlers;
using Utility;
using Utility.Converters.Extensions;
using Utility.Extensions;
using Utility.Tools.Extensions;
using WorkflowActivities.Storage;
using WorkflowActivities.Storage.FeaturesSelection;
using WorkflowActivities.Storage.Init.Single;
using WorkflowActivities.Storage.Network;
using WorkflowActivities.Storage.Network.ProtocolConfiguration;
using WorkflowActivities.Storage.Other;
using WorkflowActivities.Storage.Wifi.Access;
using WorkflowActivities.Storage.Wifi.Security;

namespace StateMachineHandler {
	/// <summary>
	/// Executor for workflow state machines that sets no completion reason, so ExecutionDone keeps
	/// whatever value the base Executor gives it. Subclasses override SetExecutionDoneReason to tag
	/// the kind of run.
	/// </summary>
	public class WorkflowExecutor : Executor {
		public WorkflowExecutor(StateMachine stateMachine) : base(stateMachine) {
		}

		/// <summary>
		/// Left empty on purpose for a plain run; overriding here changes the reason for every
		/// subclass that does not override it again.
		/// </summary>
		protected override void SetExecutionDoneReason() {
		}
	}
}
