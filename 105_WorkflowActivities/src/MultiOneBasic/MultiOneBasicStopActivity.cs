using ActivitiesInterface;
using WorkflowActivities.Generic;

namespace WorkflowActivities.MultiOneBasic
{
	/// <summary>
	/// Last step of the Basic and Express workflows (and the failure end of their preparation).
	/// </summary>
	public class MultiOneBasicStopActivity : StopActivity
	{
		public MultiOneBasicStopActivity(IActivityContent workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}
	}
}
