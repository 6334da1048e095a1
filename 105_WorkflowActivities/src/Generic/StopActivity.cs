using ActivitiesInterface;

namespace WorkflowActivities.Generic
{
	/// <summary>
	/// Last step of a workflow: reports how the run ended (the failed step's message, if any step
	/// failed).
	/// </summary>
	public class StopActivity : WorkflowActivityBase<IActivityContent>
	{
		public StopActivity(IActivityContent workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (Storage.EarlierActivityFailed)
			{
				InvokeLoggableEvent(string.Format("Workflow ended after a failure ({0}): {1}", Storage.LastExitCode, Storage.StepAndGuiMessage?.Item2 ?? Storage.StepAndGuiMessageParams?.Item2), LoggableEventArgs.Levels.Error);
			}
			else
			{
				InvokeLoggableEvent("Workflow completed.", LoggableEventArgs.Levels.Info);
			}

			Succeed();
		}
	}
}
