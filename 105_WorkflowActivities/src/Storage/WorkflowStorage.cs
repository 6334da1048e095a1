using System.Collections.Generic;
using System.Drawing;
using DevLayer.Activity;
using DevLayer.Activity.Content;
using FeatureGenerics.FileHandler;
using FeaturesHandler;
using FeaturesHandler.Activity;
using Scheduler;
using Scheduler.Activity;
using Utility;
using WorkflowDataHandler;

namespace WorkflowActivities.Storage
{
	/// <summary>
	/// The storage of the command line and batch line workflows: the settings of the run (filled by
	/// the program's start) and what its activities hand on to each other.
	/// </summary>
	public class WorkflowStorage : StorageBase, IIdenticalDeviceComparisonActivityContent, ILogDevicePropertiesActivityContent,
		ICheckIfDevicePresentActivityContent, IResetShortAddressActivityContent, IPrinterActivityContent, IOpenFileActivityContent,
		IConvertFeatureDataActivityContent, IFeatureCompletenessValidationActivityContent, ICheckIfDeviceMatchesFileActivityContent,
		IReadFeatureDataActivityContent, ILoadScheduleFileActivityContent, ICheckScheduleFileActivityContent, IExecuteScheduleActivityContent
	{
		#region Settings of the run

		/// <summary>
		/// The workflow file's settings; the flags below read it.
		/// </summary>
		public WorkflowConfiguration WorkflowConfiguration { get; set; } = new WorkflowConfiguration();

		public override bool CommissionAll => WorkflowConfiguration.CommissionAll;

		public override bool MultipleDeviceConfiguring => WorkflowConfiguration.MultipleDeviceConfiguring;

		public bool WriteAndVerify => WorkflowConfiguration.WriteAndVerify;

		public bool DaliFactoryNew => WorkflowConfiguration.DaliFactoryNew;

		public bool EcoFactoryLinkEnabled => WorkflowConfiguration.EcoFactoryLinkEnabled;

		public bool CheckDeviceModel => WorkflowConfiguration.CheckDeviceModel;

		public bool CheckDeviceNameOnly => WorkflowConfiguration.CheckDeviceNameOnly;

		/// <summary>
		/// Only identify the devices and log their properties.
		/// </summary>
		public bool IdentifyOnly { get; set; }

		public ApplicationProfile ApplicationProfile { get; set; }

		public DeviceConfigurationMode ConfigurationMode { get; set; }

		/// <summary>
		/// Whether <see cref="FileLocation"/> is a feature file or a project file.
		/// </summary>
		public ConfigurationTypes ConfigurationType { get; set; }

		/// <summary>
		/// The feature file to write.
		/// </summary>
		public string FileLocation { get; set; }

		public bool SkipReloadingFile { get; set; }

		public List<string> UnsupportedFeatures { get; } = new List<string>();

		public string SchedulerFileLocation { get; set; }

		public string SingleShotSchedulerFileLocation { get; set; }

		public bool ScheduleOutputEnabled { get; set; }

		/// <summary>
		/// Culture name of the run's texts; empty for the invariant culture.
		/// </summary>
		public string SelectedLanguage { get; set; }

		public bool DataLoggingEnabled { get; set; }

		public bool DataLoggingReadDevicePropertiesEnabled { get; set; }

		/// <summary>
		/// Whether the operator adds the two custom fields to each device's log.
		/// </summary>
		public bool DataLoggingUseCustomFields { get; set; }

		/// <summary>
		/// Folder the data log of each device is written to.
		/// </summary>
		public string DataLoggingLocation { get; set; }

		/// <summary>
		/// Folder the label data of each device is exported to; empty exports none.
		/// </summary>
		public string LabelDataLocation { get; set; }

		public FileFormat LabelDataFileFormat { get; set; }

		public bool LabelDataPrinterEnable { get; set; }

		public string LabelDataPrinter { get; set; }

		/// <summary>
		/// Number of devices of a batch; 0 for a batch without end.
		/// </summary>
		public uint BatchSize { get; set; }

		#endregion

		#region Handed on between the activities

		public bool FirstTimeOrBatchCanceled { get; set; } = true;

		public SaveData FeatureConfigFileData { get; set; }

		public List<IFeatureSettings> UnknownFeatures { get; set; }

		public List<IFeatureInfo> UnmappedFeatures { get; set; }

		public IDictionary<ScheduleFileTypes, Schedule> Schedules { get; set; }

		/// <summary>
		/// The device specific data the operator adds to the log (and label) of each device.
		/// </summary>
		public string CustomField1 { get; set; }

		public string CustomField2 { get; set; }

		public ConfigurationResult ConfigurationResult { get; set; }

		/// <summary>
		/// The label data of the current device, as generated and exported.
		/// </summary>
		public List<FeatureGenerics.ViewModel.SerializedFeatureItemData> LabelData { get; set; }

		public Bitmap LabelImage { get; set; }

		/// <summary>
		/// The feature view models of the configured device, serialized for the CityTouch client.
		/// </summary>
		public string SerializedViewModels { get; set; }

		#endregion
	}
}
