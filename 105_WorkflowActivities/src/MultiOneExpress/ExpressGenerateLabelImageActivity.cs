using System;
using System.Collections.Generic;
using ActivitiesInterface;
using Languages.Resources;
using NetworkLayout;
using WorkflowActivities.Storage;

namespace WorkflowActivities.MultiOneExpress
{
	/// <summary>
	/// Draws the label of the written device: its name, version, identifier and the values written.
	/// </summary>
	public class ExpressGenerateLabelImageActivity : WorkflowActivityBase<MultiOneExpressStorage>
	{
		public ExpressGenerateLabelImageActivity(MultiOneExpressStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			var device = Storage.WriteDevice;
			var lines = new List<string>
			{
				device.DisplayName + " " + device.Version,
				device.Node.NodeInfo?.GetDisplayableDeviceIdentifier() ?? string.Empty,
				DateTime.Now.ToString("d")
			};

			try
			{
				Storage.LabelImage = LabelImage.Render(lines);
			}
			catch (Exception e)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				Fail(ExitCode.Failure, ComponentStrings.GenerateLabelImageActivity_LabelCannotBeCreated);
				return;
			}

			Succeed();
		}
	}
}
