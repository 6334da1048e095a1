/*
 * Base workflow executor bound to a state machine. It leaves the done reason unset, and derived
 * executors supply one.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using CommLayerInterface;
using DeviceLayer;
using FeaturesHandler;
using FeaturesHandler.Activity;
using Utility;
using Utility.Extensions;
using WorkflowActivities.Storage;

namespace StateMachineHandler {
	public class WorkflowExecutor : Executor {
		public WorkflowExecutor(StateMachine stateMachine) : base(stateMachine) {
		}

		/// <summary>
		/// Left empty, so ExecutionDone keeps whatever value it already has.
		/// </summary>
		protected override void SetExecutionDoneReason() {
		}
	}
}
