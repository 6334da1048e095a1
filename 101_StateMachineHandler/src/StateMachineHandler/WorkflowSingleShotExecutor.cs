/*
 * Workflow executor whose done-reason override marks the run as ExecutionDone.SingleShot.
 */
using ActivitiesExecutor;

namespace StateMachineHandler {
	public class WorkflowSingleShotExecutor : WorkflowExecutor {
		public WorkflowSingleShotExecutor(StateMachine stateMachine) : base(stateMachine) {
		}

		protected override void SetExecutionDoneReason() {
			ExecutionDone = ExecutionDone.SingleShot;
		}
	}
}
