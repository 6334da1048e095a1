using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Refuses a device that was already configured in this run: its identifier is among the ones
	/// the finalized devices left in UniqueDeviceIds.
	/// </summary>
	public class UniqueIdCheckActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public UniqueIdCheckActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			string identifier = Storage.ReadDevice.Node.NodeInfo?.DeviceIdentifier;
			if (identifier != null && Storage.UniqueDeviceIds.Contains(identifier))
			{
				Fail(ExitCode.Failure, ComponentStrings.WorkflowCore_Activity_UniqueIdCheckActivity_DeviceAlreadyConfigured);
				return;
			}

			Succeed();
		}
	}
}
