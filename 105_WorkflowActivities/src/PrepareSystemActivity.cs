using System;
using ActivitiesInterface;
using DatabaseHandler;
using Languages.Resources;
using WorkflowActivities.Storage;

namespace WorkflowActivities
{
	/// <summary>
	/// First step of every workflow: the device database must open before any device can be
	/// identified.
	/// </summary>
	public class PrepareSystemActivity : WorkflowActivityBase<StorageBase>
	{
		public PrepareSystemActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected PrepareSystemActivity(StorageBase workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected virtual string DatabaseErrorMessage => ComponentStrings.WorkflowCore_Activity_PrepareSystemActivity_DatabaseErrorOccured;

		protected override void RunActivity()
		{
			try
			{
				SqliteDatabaseHandler.Instance.ValidateDatabaseConnection();
			}
			catch (Exception e)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				Fail(ExitCode.DatabaseError, DatabaseErrorMessage);
				return;
			}

			Succeed();
		}
	}
}
