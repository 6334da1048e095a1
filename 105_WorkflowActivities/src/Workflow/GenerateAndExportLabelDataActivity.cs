using System;
using System.IO;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Generates the label data of the configured device (its identity and feature settings) and,
	/// when a label data folder is set, exports it there as one file in the chosen format.
	/// </summary>
	public class GenerateAndExportLabelDataActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public GenerateAndExportLabelDataActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			var device = Storage.WriteDevice ?? Storage.ReadDevice;
			Storage.LabelData = DeviceData.Serialize(device, Storage.FeatureInfos);
			if (string.IsNullOrEmpty(Storage.LabelDataLocation))
			{
				Succeed();
				return;
			}

			if (!Directory.Exists(Storage.LabelDataLocation))
			{
				Fail(ExitCode.Failure, ComponentStrings.WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToGenerateLabelData);
				return;
			}

			string file = Path.Combine(Storage.LabelDataLocation, string.Format("{0}_{1:yyyyMMdd_HHmmss_fff}", DeviceData.Identifier(device), DateTime.Now));
			try
			{
				SerializedFeatureItemDataExporterFactory.CreateExporter(Storage.LabelDataFileFormat).Export(Storage.LabelData, file);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				Fail(ExitCode.Failure, ComponentStrings.WorkflowCore_Activity_GenerateAndExportLabelDataActivity_UnableToExportLabelData);
				return;
			}

			Succeed();
		}
	}
}
