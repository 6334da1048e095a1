using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
	/// <summary>
	/// Builds one of the MultiOne Express workflows over a <see cref="MultiOneExpressStorage"/>.
	/// </summary>
	public interface IMultiOneExpressStateMachineFactory
	{
		StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings);

		void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput);
	}
}
