using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// When data logging is on, writes the log of the current device (its identity and feature
	/// settings, the custom fields added to it, and how and with what result it was configured) as
	/// one XML file into the data logging folder.
	/// </summary>
	public class DataLoggingActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public DataLoggingActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (!Storage.DataLoggingEnabled)
			{
				Succeed();
				return;
			}

			if (string.IsNullOrEmpty(Storage.DataLoggingLocation))
			{
				Fail(ExitCode.Failure, WorkflowStrings.WorkflowConfigurator_DataLoggingFolderNotSet);
				return;
			}

			var log = CreateLog();
			string fileName = string.Format("{0}_{1:yyyyMMdd_HHmmss_fff}.xml", DeviceData.Identifier(Storage.WriteDevice ?? Storage.ReadDevice), DateTime.Now);
			try
			{
				using (var stream = File.Create(Path.Combine(Storage.DataLoggingLocation, fileName)))
				{
					new XmlSerializer(typeof(Datalogging)).Serialize(stream, log);
				}
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				Fail(ExitCode.Failure, WorkflowStrings.DataLoggingView_SavingFailed);
				return;
			}

			Succeed();
		}

		private Datalogging CreateLog()
		{
			var log = new Datalogging();
			var device = Storage.WriteDevice ?? Storage.ReadDevice;
			if (device != null)
			{
				var info = log.Device.DeviceInfo;
				var nodeInfo = device.Node.NodeInfo;
				info.DeviceName = device.DisplayName ?? string.Empty;
				info.DeviceVersion = device.Version ?? string.Empty;
				info.TwelveNc = device.TwelveNC ?? string.Empty;
				info.DeviceIdentifier = nodeInfo?.DeviceIdentifier ?? string.Empty;
				info.FirmwareRevision = nodeInfo?.FirmwareRevision?.ToString() ?? string.Empty;
				info.HardwareVersion = nodeInfo?.GetDisplayableHardwareVersion() ?? string.Empty;
			}

			var features = Storage.FeatureInfos;
			if (features.Count > 0)
			{
				log.Device.Features = new SerializedFeatureItemDataXmlExporter().Export(DeviceData.Serialize(null, features)).Cast<XmlNode>().ToArray();
			}

			var configuration = Storage.WorkflowConfiguration;
			log.Device.ConfigurationData = new DataloggingConfigurationData
			{
				DateTime = DateTime.Now.ToString("s"),
				SchedulerFile = Storage.SchedulerFileLocation,
				FeatureFileLocation = Storage.FileLocation,
				ConfigurationResult = Storage.ConfigurationResult,
				Protocol = Storage.CommunicationType,
				BatchInfo = new DataloggingBatchInfo { BatchSize = Storage.BatchSize, BatchProgress = Storage.BatchProgress },
				CustomFields = Storage.DataLoggingUseCustomFields ? new DataloggingCustomFields { CustomField1 = Storage.CustomField1 ?? string.Empty, CustomField2 = Storage.CustomField2 ?? string.Empty } : null,
				WorkflowConfiguration = new DataloggingWorkflowConfiguration
				{
					Verify = configuration.WriteAndVerify.ToString(),
					IdentifyAlways = configuration.IdentifyAlways.ToString(),
					MultiDevice = configuration.MultipleDeviceConfiguring.ToString(),
					CommissionAll = configuration.CommissionAll.ToString(),
					CheckDevicemodel = configuration.CheckDeviceModel.ToString(),
					DaliFactoryNew = configuration.DaliFactoryNew.ToString(),
					CheckDevicePresent = configuration.CheckDevicePresent.ToString(),
					CheckDeviceNameOnly = configuration.CheckDeviceNameOnly.ToString(),
					NoCheckDeviceNameAnd12NC = configuration.NoCheckDeviceNameAnd12NC.ToString()
				}
			};
			return log;
		}
	}
}
