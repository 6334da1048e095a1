using DevLayer.Activity;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Only the success path of a device reaches this step, so the device passed.
	/// </summary>
	public class AssignConfigurationResultActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public AssignConfigurationResultActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			Storage.ConfigurationResult = ConfigurationResult.Passed;
			Succeed();
		}
	}
}
