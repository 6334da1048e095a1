/*
 * Workflow executor whose done-reason override marks the run as ExecutionDone.Initialize.
 */
using ActivitiesExecutor;

namespace StateMachineHandler {
	public class WorkflowInitializeExecutor : WorkflowExecutor {
		public WorkflowInitializeExecutor(StateMachine stateMachine) : base(stateMachine) {
		}

		protected override void SetExecutionDoneReason() {
			ExecutionDone = ExecutionDone.Initialize;
		}
	}
}
