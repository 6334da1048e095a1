using ActivitiesInterface;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Closes a completed batch.
	/// </summary>
	public class FinishBatchActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public FinishBatchActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			InvokeLoggableEvent(string.Format("Batch of {0} devices finished.", Storage.BatchProgress), LoggableEventArgs.Levels.Info);
			Succeed();
		}
	}
}
