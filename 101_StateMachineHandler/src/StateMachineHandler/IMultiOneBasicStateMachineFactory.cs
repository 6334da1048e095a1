using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
	/// <summary>
	/// Builds one of the MultiOne Basic workflows over a <see cref="MultiOneBasicStorage"/>.
	/// </summary>
	public interface IMultiOneBasicStateMachineFactory
	{
		StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings);

		void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput);
	}
}
