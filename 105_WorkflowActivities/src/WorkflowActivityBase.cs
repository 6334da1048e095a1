using System;
using ActivitiesInterface;

namespace WorkflowActivities
{
	/// <summary>
	/// Base of the workflow activities: the storage they work on, the step they are at (their own
	/// name), and the failure report each of them makes the same way.
	/// </summary>
	public abstract class WorkflowActivityBase<TStorage> : ActivitiesInterface.Activity where TStorage : IActivityContent
	{
		protected WorkflowActivityBase(TStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
			Storage = workflowStorage;
		}

		/// <summary>
		/// The class name without its Activity suffix, e.g. "DataLogging".
		/// </summary>
		public override string Name => GetType().Name.Replace("Activity", string.Empty);

		protected TStorage Storage { get; }

		protected override void ResetActivity() => Storage.SetCurrentStep(Name);

		protected void Succeed() => InvokeDone(new SuccessPurpose());

		/// <summary>
		/// Records why the step failed and logs it, then ends as the user chooses (a plain failure
		/// when nobody is asked). The message goes without the catalogue's error number, whose codes
		/// are hidden (Languages.Languages cannot start here).
		/// </summary>
		protected void Fail(ExitCode exitCode, string message)
		{
			Storage.LastExitCode = exitCode;
			Storage.StepAndGuiMessage = new Tuple<string, string>(Name, message);
			InvokeLoggableEvent(message, LoggableEventArgs.Levels.Error);
			FinishAsUnsuccessful();
		}

		/// <summary>
		/// When the step waits for input, waits until the user has chosen. False when the step has
		/// ended here (terminated or cancelled); true when it may go on.
		/// </summary>
		protected bool UserConfirmed()
		{
			if (!WaitForUserInput)
			{
				return true;
			}

			WaitForUserToCompleteInteraction();
			if (Terminating)
			{
				InvokeDone(new TerminatedPurpose());
				return false;
			}

			if (Storage.UserAction == UserAction.Cancel)
			{
				InvokeDone(new CancelPurpose());
				return false;
			}

			return true;
		}
	}
}
