/*
 * Workflow executor whose done-reason override records ExecutionDone.PreSingleShot, which sets it
 * apart from the single-shot executor.
 */
using ActivitiesExecutor;

namespace StateMachineHandler {
	public class WorkflowPreSingleShotExecutor : WorkflowExecutor {
		public WorkflowPreSingleShotExecutor(StateMachine stateMachine) : base(stateMachine) {
		}

		protected override void SetExecutionDoneReason() {
			ExecutionDone = ExecutionDone.PreSingleShot;
		}
	}
}
