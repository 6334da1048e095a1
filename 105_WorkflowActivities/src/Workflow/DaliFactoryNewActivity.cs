using ActivitiesInterface;
using CommLayerInterface;
using Languages.Resources;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// When the workflow asks for it (dalifactorynew), sends the DALI reset command to the configured
	/// device, returning it to its factory settings.
	/// </summary>
	public class DaliFactoryNewActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public DaliFactoryNewActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (!Storage.DaliFactoryNew)
			{
				Succeed();
				return;
			}

			var commands = Storage.CommunicationManager.GetCommunicationHandler(CommType.DALI).GetCommands() as DaliCommands;
			if (commands == null)
			{
				Fail(ExitCode.Failure, ComponentStrings.WorkflowCore_Activity_DaliFactoryNewActivity_ResetFailure);
				return;
			}

			Storage.CommunicationManager.CmdWrite(Storage.ReadDevice.Node, new[] { commands.Reset }, new byte[] { 0 }, OnResetAnswered);
		}

		private void OnResetAnswered(CommunicationMessage message)
		{
			if (message.Result != Result.OK)
			{
				Fail(ExitCode.Failure, ComponentStrings.WorkflowCore_Activity_DaliFactoryNewActivity_ResetFailure);
				return;
			}

			Succeed();
		}
	}
}
