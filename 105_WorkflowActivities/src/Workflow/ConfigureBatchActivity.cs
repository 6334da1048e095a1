using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Starts a batch: the operator confirms its size (BatchSize), and no device of it is done yet.
	/// </summary>
	public class ConfigureBatchActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public ConfigureBatchActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (!UserConfirmed())
			{
				return;
			}

			Storage.BatchProgress = 0;
			Succeed();
		}
	}
}
