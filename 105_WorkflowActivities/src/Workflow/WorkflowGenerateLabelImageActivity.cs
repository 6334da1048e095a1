using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// When labels are printed, draws the label of the configured device: its name and version,
	/// its identifier, the custom fields and the date.
	/// </summary>
	public class WorkflowGenerateLabelImageActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public WorkflowGenerateLabelImageActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (!Storage.LabelDataPrinterEnable)
			{
				Succeed();
				return;
			}

			var device = Storage.WriteDevice ?? Storage.ReadDevice;
			var lines = new List<string> { device.DisplayName + " " + device.Version, DeviceData.Identifier(device) };
			lines.AddRange(new[] { Storage.CustomField1, Storage.CustomField2 }.Where(field => !string.IsNullOrEmpty(field)));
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
