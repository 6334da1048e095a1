using System.Collections.Generic;
using System.Drawing;
using DevLayer.Activity;
using DevLayer.Activity.Content;
using FeatureGenerics.ViewModel;
using Utility;
using WorkflowDataHandler;

namespace WorkflowActivities.Storage
{
	/// <summary>
	/// The storage of the command line and batch line workflows: the settings of the run (filled by
	/// the program's start) and what its activities hand on to each other.
	/// </summary>
	public class WorkflowStorage : StorageBase, IIdenticalDeviceComparisonActivityContent, ILogDevicePropertiesActivityContent,
		ICheckIfDevicePresentActivityContent, IResetShortAddressActivityContent, IPrinterActivityContent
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

		/// <summary>
		/// Only identify the devices and log their properties.
		/// </summary>
		public bool IdentifyOnly { get; set; }

		public ApplicationProfile ApplicationProfile { get; set; }

		public DeviceConfigurationMode ConfigurationMode { get; set; }

		public string SchedulerFileLocation { get; set; }

		public string SingleShotSchedulerFileLocation { get; set; }

		/// <summary>
		/// Culture name of the run's texts; empty for the invariant culture.
		/// </summary>
		public string SelectedLanguage { get; set; }

		public bool DataLoggingEnabled { get; set; }

		public bool DataLoggingReadDevicePropertiesEnabled { get; set; }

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

		public ConfigurationResult ConfigurationResult { get; set; }

		/// <summary>
		/// Device-specific items added to the label data and the data log.
		/// </summary>
		public List<SerializedFeatureItemData> SpecificLabelData { get; } = new List<SerializedFeatureItemData>();

		/// <summary>
		/// The label data of the current device, as generated and exported.
		/// </summary>
		public List<SerializedFeatureItemData> LabelData { get; set; }

		public Bitmap LabelImage { get; set; }

		/// <summary>
		/// The feature view models of the configured device, serialized for the CityTouch client.
		/// </summary>
		public string SerializedViewModels { get; set; }

		#endregion
	}
}
