using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Lets the operator enter the device specific data of the current device (the two custom
	/// fields of its log and label) before it is logged.
	/// </summary>
	public class AddSpecificLabelDataActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public AddSpecificLabelDataActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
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
