using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Tells the operator the device is done and waits until the next one is connected.
	/// </summary>
	public class DoneAndConnectNextDeviceActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public DoneAndConnectNextDeviceActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			InvokeLoggableEvent(string.Format("Device {0} of {1} done.", Storage.BatchProgress, Storage.BatchSize), ActivitiesInterface.LoggableEventArgs.Levels.Info);
			if (UserConfirmed())
			{
				Succeed();
			}
		}
	}
}
