using System;
using System.Collections.Generic;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities.Storage;

namespace WorkflowActivities.MultiOneExpress
{
	/// <summary>
	/// Draws the label of the written device: its name and version, its identifier, the values
	/// written and the date.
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
				DeviceData.Identifier(device)
			};
			if (Storage.AocValueToWrite.HasValue)
			{
				lines.Add("AOC: " + Storage.AocValueToWrite);
			}

			if (Storage.LightLevelToWrite.HasValue)
			{
				lines.Add("Min dim level 1-10V: " + Storage.LightLevelToWrite);
			}

			lines.Add(DateTime.Now.ToString("d"));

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
