using System;
using System.IO;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// When the workflow names an ECO factorylink output folder, exports the configured device's
	/// data there as one XML file named after the device, the input of the ECO factorylink.
	/// </summary>
	public class EcoFactorylinkInputExporterActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public EcoFactorylinkInputExporterActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (!Storage.EcoFactoryLinkEnabled)
			{
				Succeed();
				return;
			}

			var device = Storage.WriteDevice ?? Storage.ReadDevice;
			string file = Path.Combine(Storage.WorkflowConfiguration.EcoFactoryLinkOutputLocation, DeviceData.Identifier(device) + ".xml");
			try
			{
				new SerializedFeatureItemDataXmlExporter().Export(DeviceData.Serialize(device, Storage.FeatureInfos), file);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				Fail(ExitCode.Failure, ComponentStrings.WorkflowCore_Activity_EcoFactorylinkInputExporterActivity_ErrorCreatingExportFile);
				return;
			}

			Succeed();
		}
	}
}
