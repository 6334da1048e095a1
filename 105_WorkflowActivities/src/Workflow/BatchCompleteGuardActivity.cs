using ActivitiesInterface;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Ends the batch once as many devices are done as it holds (batch success); otherwise the next
	/// device follows (success). A batch of size 0 has no end.
	/// </summary>
	public class BatchCompleteGuardActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public BatchCompleteGuardActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (Storage.BatchSize > 0 && Storage.BatchProgress >= Storage.BatchSize)
			{
				InvokeDone(new BatchSuccessPurpose());
				return;
			}

			Succeed();
		}
	}
}
