using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using DevLayer;
using DevLayer.Activity.Content;
using FeatureGenerics.DataHandler;
using FeaturesHandler;
using FeaturesHandler.Activity;
using FeaturesHandler.MasterFeatureHandler;
using Security.Activity;
using Traceability.Activity;
using Utility;

namespace WorkflowActivities.Storage
{
	/// <summary>
	/// What every storage holds: the state of the run its activities share (step, exit code,
	/// messages, the user's choice), the communication and device services they work with, and the
	/// features of the device being written.
	/// </summary>
	public abstract class StorageBase : IIdentifyDeviceActivityContent, IInitializeFinalizeCommunicationActivityContent,
		IWaitForDeviceActivityBaseContent, IAccessLevelActivityContent, IHandleWelvilorActivityContent, ITraceabilityActivityContent,
		ISetFeatureWriteFlagsActivityContent, IWriteFeatureDataActivityContent, IVerifyFeatureDataActivityContent
	{
		private UserAction _userAction;

		public event EventHandler StorageChangedEvent;

		/// <summary>
		/// Setting it tells an activity that waits for the user that a choice was made.
		/// </summary>
		public UserAction UserAction
		{
			get => _userAction;
			set
			{
				_userAction = value;
				StorageChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool EarlierActivityFailed { get; set; }

		public ExitCode LastExitCode { get; set; }

		public Tuple<string, string> StepAndGuiMessage { get; set; }

		public Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }

		/// <summary>
		/// The step the running activity is at, as it last set it.
		/// </summary>
		public string CurrentStep { get; private set; }

		/// <summary>
		/// Results the activities recorded, by step name.
		/// </summary>
		public IDictionary<string, object> StepResults { get; } = new Dictionary<string, object>();

		public ICommunicationManager CommunicationManager { get; set; }

		public CommType CommunicationType { get; set; }

		public byte? CommunicationAddress { get; set; }

		public IDeviceLayer DevLayer { get; set; }

		public virtual bool CommissionAll => false;

		public virtual bool MultipleDeviceConfiguring => false;

		public SupportedDevicesCollection SupportedDevicesCollection { get; set; }

		public IDictionary<string, string> UnsupportedDevices { get; } = new Dictionary<string, string>();

		public IDevice ReadDevice { get; set; }

		public IDevice WriteDevice { get; set; }

		public ReadWriteStatus ReadWriteStatus { get; set; }

		public bool EnableDeviceSideAuthentication { get; set; }

		public List<ushort> InvalidDirtyBitsMemoryBanks { get; set; }

		public List<string> UniqueDeviceIds { get; } = new List<string>();

		public uint BatchProgress { get; set; }

		public IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; } = new FeaturesHandlerInitializers();

		/// <summary>
		/// The feature handlers of each device, as the conversion or creation of the features to
		/// write left them.
		/// </summary>
		public Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }

		/// <summary>
		/// The features of every device in <see cref="DeviceFeatures"/>.
		/// </summary>
		public List<IFeatureInfo> FeatureInfos => DeviceFeatures == null
			? new List<IFeatureInfo>()
			: DeviceFeatures.Values.SelectMany(handlers => handlers).SelectMany(handler => handler.FeatureInfos).ToList();

		public OemWriteProtection OemWriteProtection { get; set; }

		public List<IFeatureSettings> ConvertedFeatureConfigFileData { get; set; }

		public void SetCurrentStep(string step) => CurrentStep = step;

		public void SetStepResult(string step, object result) => StepResults[step] = result;
	}
}
