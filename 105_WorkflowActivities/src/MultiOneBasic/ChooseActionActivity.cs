using WorkflowActivities.Storage;

namespace WorkflowActivities.MultiOneBasic
{
	/// <summary>
	/// Waits for the operator to choose the action (write or read); the front end then runs that
	/// action's workflow. Cancelling the choice ends the preparation as a failure.
	/// </summary>
	public class ChooseActionActivity : WorkflowActivityBase<StorageBase>
	{
		public ChooseActionActivity(StorageBase workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (WaitForUserInput)
			{
				WaitForUserToCompleteInteraction();
				if (Terminating)
				{
					InvokeDone(new ActivitiesInterface.TerminatedPurpose());
					return;
				}

				if (Storage.UserAction == ActivitiesInterface.UserAction.Cancel)
				{
					InvokeDone(new ActivitiesInterface.FailurePurpose());
					return;
				}
			}

			Succeed();
		}
	}
}
