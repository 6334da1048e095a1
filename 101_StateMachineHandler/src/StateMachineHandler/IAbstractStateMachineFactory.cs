using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
	/// <summary>
	/// Builds one kind of workflow state machine over a <see cref="WorkflowStorage"/>; the machine is
	/// built first and then changed to fit the storage's settings.
	/// </summary>
	public interface IAbstractStateMachineFactory
	{
		StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings);

		void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput);
	}
}
