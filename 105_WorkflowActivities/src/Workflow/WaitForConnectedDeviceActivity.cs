using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Waits until the operator has connected the next device of the batch.
	/// </summary>
	public class WaitForConnectedDeviceActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public WaitForConnectedDeviceActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (UserConfirmed())
			{
				Succeed();
			}
		}
	}
}
